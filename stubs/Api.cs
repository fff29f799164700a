// Stands in for the app's API server: Kestrel on 127.0.0.1 answering GET with {"appVersion", "niceUrl"} as it was given them.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ALVETO;

public static class Api
{
	public static WebApplication Start(string appVersion, string siteUrl)
	{
		var builder = WebApplication.CreateSlimBuilder();
		builder.WebHost.UseUrls("http://127.0.0.1:0");
		builder.Logging.ClearProviders();
		var api = builder.Build();
		api.MapGet("/", () => new Dictionary<string, string> { ["appVersion"] = appVersion, ["niceUrl"] = siteUrl });
		api.Start();
		return api;
	}
}
