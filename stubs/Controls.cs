// Stands in for MAUI's controls (Microsoft.Maui.Controls is not served here): the members the app calls, no rendering.
namespace Microsoft.Maui.Controls;

public class View : Element
{
	public bool IsVisible { get; set => field = OnMainThread(value); } = true;
	/// <summary>
	/// Margin is a double in this stub, while MAUI's View.Margin is a Thickness.
	/// </summary>
	public double Margin { get; set; }
	public double HeightRequest { get; set => field = OnMainThread(value); }
	public LayoutOptions HorizontalOptions { get; set; }
	public LayoutOptions VerticalOptions { get; set; }
	protected static T OnMainThread<T>(T value) => MainThread.IsMainThread ? value : throw new InvalidOperationException("Only the main thread may touch views");
}

/// <summary>
/// LayoutOptions is an enum here, whereas in MAUI it is a struct that exposes Center and Fill as
/// static fields.
/// </summary>
public enum LayoutOptions { Center, Fill }

public class Label : View
{
	public string Text { get; set; } = "";
}

public class Image : View;

public class Button : View
{
	public string Text { get; set; } = "";
	public Color? TextColor { get; set; }
	public event EventHandler? Clicked;
	public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
}

public class Layout : View
{
	public List<View> Children { get; } = [];
	public void Add(View view) => Children.Add(OnMainThread(view));
}

public class VerticalStackLayout : Layout;

public class StackLayout : Layout;

public class Grid : Layout;

public class UrlWebViewSource
{
	public string? Url { get; set; }
}

public class WebView : View
{
	public UrlWebViewSource? Source { get; set; }
}

public class Page : Element
{
	public Shell Navigation { get; internal set; } = null!;
	protected virtual void OnAppearing() { }
	internal void Appear() => OnAppearing();
}

public class ContentPage : Page
{
	public View? Content { get; set; }
}

public record DataTemplate(Type Type);

public class ShellContent
{
	public DataTemplate? ContentTemplate { get; set; }
}

public class Shell : Page
{
	public List<Page> Pages { get; } = [];

	public void Add(ShellContent content)
	{
		if (Pages.Count == 0) PushAsync((Page)Activator.CreateInstance(content.ContentTemplate!.Type)!);
	}

	public Task PushAsync(Page page)
	{
		page.Navigation = this;
		Pages.Add(page);
		MainThread.BeginInvokeOnMainThread(page.Appear);
		return Task.CompletedTask;
	}
}

public class Application : Element
{
	public Page? MainPage { get; set; }
}
