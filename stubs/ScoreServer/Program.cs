// Stand-in for the game's HTTP back end (high scores, transaction log, share ping), written for this project.
// Requests reach it through http_proxy in absolute form; any host and path are served, the query's f picks the call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class ScoreServerHost {
	WebApplication app;
	public string Url { get; private set; }
	public List<(int score, string name)> Scores { get; } = new List<(int score, string name)>();
	public List<string> Requests { get; } = new List<string>();

	public static ScoreServerHost Start(string url) {
		var host = new ScoreServerHost();
		using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scores.json"))))
			foreach (var e in doc.RootElement.EnumerateArray())
				host.Scores.Add((e.GetProperty("score").GetInt32(), e.GetProperty("name").GetString()));
		var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
		builder.Logging.ClearProviders();
		builder.WebHost.UseUrls(url);
		host.app = builder.Build();
		host.app.Run(host.Handle);
		host.app.StartAsync().Wait();
		host.Url = host.app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
		Console.WriteLine("score server: listening on " + host.Url);
		return host;
	}

	Task Handle(HttpContext ctx) {
		var req = ctx.Request;
		string query = req.QueryString.Value ?? "";
		lock (Requests) Requests.Add(query);
		Console.WriteLine("score server: " + req.Method + " " + req.Host + req.Path + query);
		var q = req.Query;
		switch ((string)q["f"]) {
			case "getQuickStats":
				List<(int score, string name)> best;
				lock (Scores) best = Scores.OrderByDescending(s => s.score).Take(11).ToList();
				return Reply(ctx, new { error = "null", ns = "false", data = best.Select(s => new[] { s.score.ToString(), s.name }) });
			case "submitHighScore":
				string name = q["name"];
				if (string.IsNullOrEmpty(name)) return Reply(ctx, new { error = "true", msg = "name missing" });
				if (!int.TryParse(q["pNum"], out int score)) return Reply(ctx, new { error = "true", msg = "score missing" });
				lock (Scores) Scores.Add((score, name));
				return Reply(ctx, new { error = "null", msg = "success" });
			default: // logTransaction, shareActive, sgcs: the line above tells what came
				return Task.CompletedTask;
		}
	}

	static Task Reply(HttpContext ctx, object body) {
		ctx.Response.ContentType = "application/json";
		return ctx.Response.WriteAsync(JsonSerializer.Serialize(body));
	}

	public void Stop() { app.StopAsync().Wait(); app.DisposeAsync().AsTask().Wait(); }

	public void WaitForShutdown() { app.WaitForShutdown(); }
}

public static class Program {
	public static void Main(string[] args) {
		int i = Array.IndexOf(args, "--urls");
		string url = i >= 0 && i + 1 < args.Length ? args[i + 1] : "http://127.0.0.1:5080";
		ScoreServerHost.Start(url).WaitForShutdown();
	}
}
