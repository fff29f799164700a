/*
 * xUnit tests that drive the app through Host commands, as the console loop would, and then poll
 * the text that show returns. Each test builds its own Host from an app version and the site URL.
 * It may run a network command before start. It then waits up to about ten seconds for the
 * expected lines to appear.
 */
using Xunit;

namespace ALVETO;

public class AppTests
{
	const string Site = "https://renvavia.example";
	const string Alert = "label: Проверьте соединение с интернетом!";

	/// <summary>
	/// Show is polled up to 100 times at 100 ms, about ten seconds, so text from asynchronous page
	/// work has time to appear; the final Assert.Contains reports the last output if the text never
	/// shows.
	/// </summary>
	static void Shows(Host host, string text)
	{
		for (var i = 0; i < 100 && !host.Run("show").Contains(text); i++) Thread.Sleep(100);
		Assert.Contains(text, host.Run("show"));
	}

	static Host Started(string appVersion, string first = "")
	{
		var host = new Host(appVersion, Site);
		// With the default empty first, Run falls to its help text and changes nothing.
		host.Run(first);
		host.Run("start");
		return host;
	}

	[Fact]
	public void StartShowsStartupPage() =>
		Assert.StartsWith("page: Startup\nlabel: Загрузка...\n", Started("1.0").Run("show"));

	[Fact]
	public void CurrentVersionShowsSiteInWebView() =>
		Shows(Started("1.0"), "page: MainPage\ngrid height: 750\nwebview: " + Site);

	[Fact]
	public void OtherVersionPromptsUpdateAndOpensDownloadPage()
	{
		var host = Started("2.0");
		Shows(host, "label: Необходимо загрузить обновление!");
		// The download page is already opened once before any tap, so after the tap the Opened
		// queue lists it twice.
		Shows(host, $"button: Обновить приложение\nopened: {Site}/download");
		host.Run("tap");
		Shows(host, $"opened: {Site}/download\nopened: {Site}/download");
	}

	[Fact]
	public void NoInternetShowsAlertAndStartsWhenOnline()
	{
		var host = Started("1.0", "offline");
		Shows(host, "page: Startup\nlabel: Загрузка...\n" + Alert);
		host.Run("online");
		Shows(host, "webview: " + Site);
	}

	[Fact]
	public void LostNetworkPushesNewStartupPage()
	{
		var host = Started("1.0");
		Shows(host, "page: MainPage");
		// The online and the repeated offline check that one loss of network pushes a single
		// Startup page, taking the count from 2 to 3 and then to 4 once MainPage returns.
		host.Run("online");
		host.Run("offline");
		host.Run("offline");
		Shows(host, "page: Startup\nlabel: Загрузка...\n" + Alert);
		Assert.EndsWith("pages: 3\n", host.Run("show"));
		host.Run("online");
		Shows(host, $"webview: {Site}\npages: 4");
	}

	[Fact]
	public async Task FailedServerGoesOnToMainPage()
	{
		// Stopping the API server before start makes the version request fail, and the app is
		// still expected to reach MainPage.
		var host = new Host("2.0", Site);
		await host.Server.StopAsync();
		host.Run("start");
		Shows(host, "page: MainPage");
	}

	[Fact]
	public async Task WriteTextToFileLeavesOnlyTheLastText()
	{
		// The Device is created only for its constructor, which plugs in the Essentials hooks,
		// FileSystem among them, before Webhost is called.
		_ = new Device();
		// The first text is longer than the second, so a write that kept the old file length would
		// leave its tail after second.
		await Webhost.WriteTextToFile("first text, the longer one", "notes.txt");
		await Webhost.WriteTextToFile("second", "notes.txt");
		Assert.Equal("second", await Webhost.ReadTextFile("notes.txt"));
	}
}
