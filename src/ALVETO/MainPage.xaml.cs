/*
 * Shows the WebView that Webhost prepared, if there is one, inside a grid.
 */
namespace ALVETO;

public partial class MainPage : ContentPage
{
	
	public MainPage()
	{
		InitializeComponent();

		MainThread.BeginInvokeOnMainThread(async () =>
		{
			WebView? webView = await Webhost.getView();

			if (webView is not null)
			{
				// Dividing pixels by density gives device units, so 2400 / 3 = 800, and
				// subtracting 50 leaves 750.
				myGrid.HeightRequest = DeviceDisplay.Current.MainDisplayInfo.Height / DeviceDisplay.Current.MainDisplayInfo.Density;
				myGrid.HeightRequest -= 50;
				myGrid.Add(webView);
			}
		});
	}
}
