// Stand-in for the studio's web server (not the real one): serves the cross-promotion config and
// its images from www/, and a leaderboard that keeps what is submitted while it runs, ranked by
// score. It listens on this machine only; the game reaches it through HTTP_PROXY.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class WebServer
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "http://127.0.0.1:8077").WaitForShutdown();
	}

	public static WebApplication Start(string url)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder();
		builder.Logging.ClearProviders();
		WebApplication app = builder.Build();
		app.Urls.Add(url);
		string www = Path.Combine(AppContext.BaseDirectory, "www");
		List<(string name, int score)> scores = new List<(string, int)>();

		app.MapGet("/interchange/crosspromotion/xml/", () => Results.File(Path.Combine(www, "crosspromotion.xml"), "text/xml"));
		app.MapGet("/images/{file}", (string file) => Results.File(Path.Combine(www, "images", Path.GetFileName(file)), "image/png"));
		app.MapGet("/interchange/highscores/", (int start, int count) =>
		{
			List<(string name, int score)> ranked;
			lock (scores) ranked = scores.OrderByDescending(s => s.score).ToList();
			string lines = string.Concat(ranked.Skip(Math.Max(start - 1, 0)).Take(count).Select((s, i) =>
				"<score rank=\"" + (start + i) + "\" name=\"" + SecurityElement.Escape(s.name) + "\" value=\"" + s.score + "\"/>"));
			return Results.Content("<scores>" + lines + "</scores>", "text/xml");
		});
		app.MapGet("/interchange/highscores/submit", (string name, int score) =>
		{
			lock (scores) scores.Add((name, score));
			return Results.Content("<ok/>", "text/xml");
		});
		app.Start();
		return app;
	}
}
