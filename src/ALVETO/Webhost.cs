/*
 * Holds one shared WebView and its URL in static fields. Startup calls create once it has a server
 * URL, and MainPage later gets the view through getView, which returns null until create has
 * stored one.
 */
namespace ALVETO;

public static class Webhost
{
	public static WebView mainView;
	public static string url;

	/// <summary>
	/// File.Create creates the file in the app data directory or overwrites it if it exists.
	/// </summary>
	public static async Task WriteTextToFile(string text, string targetFileName)
	{
		string outputFilename = Path.Combine(FileSystem.Current.AppDataDirectory, targetFileName);
		using (FileStream outputStream = System.IO.File.Create(outputFilename))
		using (StreamWriter streamWriter = new StreamWriter(outputStream))
		{
			await streamWriter.WriteAsync(text);
		}
	}

	/// <summary>
	/// Reads the whole file from the app data directory, and a missing file makes OpenRead throw.
	/// </summary>
	public static async Task<string> ReadTextFile(string targetFileName)
	{
		string inputFilename = Path.Combine(FileSystem.Current.AppDataDirectory, targetFileName);
		using (FileStream InputStream = System.IO.File.OpenRead(inputFilename))
		using (StreamReader reader = new StreamReader(InputStream))
		{
			return await reader.ReadToEndAsync();
		}
	}

	public static async Task<WebView?> getView()
	{
		return mainView;
	}

	public static async void create(string myUrl)
	{
		// An empty or null URL leaves the stored view and URL unchanged.
		if (myUrl != "" && myUrl != null)
		{
			WebView webView = new WebView
			{
				Source = new UrlWebViewSource
				{
					Url = myUrl,
				},
			};

			webView.VerticalOptions = LayoutOptions.Fill;
			webView.HorizontalOptions = LayoutOptions.Fill;

			mainView = webView;
			url = myUrl;

		}
	}




}
