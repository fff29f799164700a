using Xunit;

namespace ALVETO;

public class AppTests
{
	const string Site = "https://renvavia.example";

	static string Until(Host host, string text)
	{
		for (var i = 0; i < 100 && !host.Run("show").Contains(text); i++) Thread.Sleep(100);
		return host.Run("show");
	}

	[Fact]
	public void StartShowsStartupPage()
	{
		var host = new Host("1.0", Site);
		host.Run("start");
		Assert.StartsWith("page: Startup\nlabel: Загрузка...\n", host.Run("show"));
	}

	[Fact]
	public void CurrentVersionShowsSiteInWebView() =>
		Assert.Contains("page: MainPage\ngrid height: 750\nwebview: " + Site, Until(Started("1.0"), "MainPage"));

	[Fact]
	public void OtherVersionPromptsUpdateAndOpensDownloadPage()
	{
		var host = Started("2.0");
		var shown = Until(host, "opened:");
		Assert.Contains("label: Необходимо загрузить обновление!", shown);
		Assert.Contains("button: Обновить приложение\nopened: " + Site + "/download", shown);
		host.Run("tap");
		Assert.Contains($"opened: {Site}/download\nopened: {Site}/download", Until(host, "download\nopened:"));
	}

	[Fact]
	public void NoInternetShowsAlertAndStartsWhenOnline()
	{
		var host = new Host("1.0", Site);
		host.Run("offline");
		host.Run("start");
		Assert.Contains("label: Проверьте соединение с интернетом!", Until(host, "Проверьте"));
		host.Run("online");
		Assert.Contains("webview: " + Site, Until(host, "MainPage"));
	}

	[Fact]
	public void LostNetworkPushesNewStartupPage()
	{
		var host = Started("1.0");
		Until(host, "MainPage");
		host.Run("offline");
		Assert.Contains("page: Startup\nlabel: Загрузка...\nlabel: Проверьте", Until(host, "Проверьте"));
	}

	[Fact]
	public async Task FailedServerGoesOnToMainPage()
	{
		var host = new Host("2.0", Site);
		await host.Server.StopAsync();
		host.Run("start");
		Assert.StartsWith("page: MainPage", Until(host, "MainPage"));
	}

	[Fact]
	public async Task WriteTextToFileLeavesOnlyTheLastText()
	{
		_ = new Device();
		await Webhost.WriteTextToFile("first text, the longer one", "notes.txt");
		await Webhost.WriteTextToFile("second", "notes.txt");
		Assert.Equal("second", await Webhost.ReadTextFile("notes.txt"));
	}

	static Host Started(string appVersion)
	{
		var host = new Host(appVersion, Site);
		host.Run("start");
		return host;
	}
}
