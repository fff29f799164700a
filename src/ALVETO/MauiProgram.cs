/*
 * Builds the MAUI app with App as its root and registers two fonts under short aliases. It also
 * turns on version tracking, which Startup reads when it compares versions.
 */
using Microsoft.Extensions.Hosting;

namespace ALVETO;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder
		    .UseMauiApp<App>()
			.ConfigureFonts(fonts =>
			{
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
			}) .ConfigureEssentials(essentials =>
			{
			    essentials.UseVersionTracking();
			}); ;

		return builder.Build();
	}
}
