using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game scene afresh, as the start does, in a fresh data folder.
public abstract class GameTest : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	readonly TextWriter console = Console.Out;
	// What the game and the stand-ins print while the test runs.
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		Player.dataFolder = data;
		Player.deviceModel = "Android Phone";
	}

	protected void Start(Action scene = null)
	{
		Player.Load(scene ?? GameScene.Build, typeof(coreController).Assembly, typeof(BillingStandIn).Assembly);
	}

	protected Player.Item Item(string name)
	{
		return Player.Listing().FirstOrDefault(i => i.name == name);
	}

	protected string TextOf(string name)
	{
		Player.Item item = Item(name);
		return item == null ? null : item.text;
	}

	protected void TapOn(string name)
	{
		Player.Item item = Item(name);
		if (item == null) throw new Xunit.Sdk.XunitException(name + " is not on screen:\n" + Player.ListingText());
		Player.Tap(item.position.x, item.position.y);
	}

	// Menu up after the intro fade, then a tap on the backing starts the run.
	protected void StartRun()
	{
		Player.Wait(1);
		TapOn("backingFlag");
	}

	// Runs body with the game's web requests brought to a score server on loopback.
	protected static void WithServer(Action<ScoreServerHost> body)
	{
		ScoreServerHost server = ScoreServerHost.Start("http://127.0.0.1:0");
		Environment.SetEnvironmentVariable("http_proxy", server.Url);
		try { body(server); }
		finally { Environment.SetEnvironmentVariable("http_proxy", null); server.Stop(); }
	}

	protected static Vector3 Bird { get { return characterController.physicsObject.transform.position; } }

	// The gap centre of the nearest pipe still ahead of the bird.
	protected static float NextGap()
	{
		pipeController next = layoutEngine.pipeControllers.Where(p => p.getPipeMath().x > Bird.z - 2).OrderBy(p => p.getPipeMath().x).First();
		return next.getPipeMath().y;
	}

	// Taps in the middle of the screen to bring the top of the bird's arc (gravity 20, a tap adds 7 up)
	// to the height that target gives, until done.
	protected static void Fly(Func<bool> done, Func<float> target, float seconds = 30)
	{
		for (int frame = 0; frame < seconds * 60 && !done(); frame++)
		{
			float vy = characterController.physicsObject.rigidbody.velocity.y, goal = target();
			float peak = Bird.y + (vy > 0 ? vy * vy / 40 : 0), peakAfterTap = Bird.y + (vy + 7) * (vy + 7) / 40;
			if (peak < goal - 0.3f && (vy < 0 || peakAfterTap < goal + 1)) Player.Tap(540, 960);
			else Player.Frame();
		}
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}
