// Stands in for MAUI's app builder: keeps the app to create, takes the fonts and tracks the version at start.
namespace Microsoft.Maui.Hosting;

public record MauiApp(Func<Application> CreateApplication)
{
	public static MauiAppBuilder CreateBuilder() => new();
}

public class MauiAppBuilder
{
	Func<Application>? app;
	bool trackVersion;

	public MauiAppBuilder UseMauiApp<TApp>() where TApp : Application, new()
	{
		app = () => new TApp();
		return this;
	}

	public MauiAppBuilder ConfigureFonts(Action<MauiAppBuilder> fonts)
	{
		fonts(this);
		return this;
	}

	/// <summary>
	/// Ignores the font, unlike MAUI, which registers it.
	/// </summary>
	public void AddFont(string filename, string alias) { }

	public MauiAppBuilder ConfigureEssentials(Action<MauiAppBuilder> essentials)
	{
		essentials(this);
		return this;
	}

	public void UseVersionTracking() => trackVersion = true;

	public MauiApp Build()
	{
		if (trackVersion) VersionTracking.Track();
		return new(app!);
	}
}
