// Stands in for Android's host: creates the device, starts the API stand-in and the app, and takes commands one a line.
using Microsoft.AspNetCore.Builder;

namespace ALVETO;

public class Host
{
	public static void Main(string[] args)
	{
		var host = new Host(args[0], args[1]);
		for (string? line; (line = Console.ReadLine()) != null;) Console.Write(host.Run(line));
	}

	readonly Device device = new();
	public readonly WebApplication Server;
	Shell? shell;

	public Host(string appVersion, string siteUrl)
	{
		Server = Api.Start(appVersion, siteUrl);
		Preferences.Default.Set("apiUrl", Server.Urls.First());
	}

	public string Run(string command)
	{
		var words = command.Split(' ');
		switch (words[0])
		{
			case "offline": device.Switch(NetworkAccess.None); break;
			case "online": device.Switch(NetworkAccess.Internet); break;
			case "start": MainThread.InvokeOnMainThreadAsync(() => shell = (Shell)MauiProgram.CreateMauiApp().CreateApplication().MainPage!).Wait(); break;
			// Every button on the top page is clicked in one go, hidden ones included, unlike a
			// device tap, which hits a single button.
			case "tap": MainThread.InvokeOnMainThreadAsync(() => Views(shell!.Pages[^1]).OfType<Button>().ToList().ForEach(button => button.SendClicked())).Wait(); break;
			case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1]))); break;
			case "show": return MainThread.InvokeOnMainThreadAsync(Show).Result;
			default: return "commands: offline, online, start, tap, wait SECONDS, show\n";
		}
		return "";
	}

	string Show()
	{
		var page = shell!.Pages[^1];
		var lines = Views(page).Where(view => view.IsVisible).Select(view => view switch
		{
			Label label => "label: " + label.Text,
			Button button => "button: " + button.Text,
			Grid grid => "grid height: " + grid.HeightRequest,
			WebView web => "webview: " + web.Source?.Url,
			_ => null,
		}).Concat(device.Opened.Select(uri => "opened: " + uri)).Append("pages: " + shell.Pages.Count).OfType<string>();
		return string.Join("\n", lines.Prepend("page: " + page.GetType().Name)) + "\n";
	}

	static IEnumerable<View> Views(object? item) => item switch
	{
		ContentPage page => Views(page.Content),
		Layout layout => layout.Children.SelectMany(Views).Prepend(layout),
		View view => [view],
		_ => [],
	};
}
