/*
 * Tests drive the game against an in-process score server, pointing the game at it through
 * http_proxy in the constructor and clearing that on dispose. Each test starts the game, plays a
 * run or forces an end state, then checks the scoreboard texts, the reply kept in PlayerPrefs
 * under scoreData, and what the server recorded. Tests that stop the server midway set a flag so
 * that Dispose skips stopping it again. The last two tests cover the premium offer shown to a
 * player whose best is 7.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The world leaderboard, score submission and premium offer against the score server stand-in,
// started in-process on a free loopback port; the game reaches it through http_proxy, as the
// start does.
public class ServerTests : GameTest, IDisposable
{
	/// <summary>
	/// Port 0 lets the system pick a free port, and server.Url carries the address that was chosen.
	/// </summary>
	readonly ScoreServerHost server = ScoreServerHost.Start("http://127.0.0.1:0");
	bool stopped;

	public ServerTests() { Environment.SetEnvironmentVariable("http_proxy", server.Url); }

	/// <summary>
	/// Clears the proxy before stopping the server and then calls the base Dispose, so a later test
	/// starts with no proxy set.
	/// </summary>
	void IDisposable.Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
		if (!stopped) server.Stop();
		Dispose();
	}

	// A run the bird falls out of: it ends when the countdown runs out.
	void RunUntilItEnds()
	{
		StartRun();
		// The 1800-frame cap keeps a run that never fails from hanging the test, and the loop
		// stops early once playerDidFail is set.
		for (int frame = 0; frame < 1800 && !coreController.playerDidFail; frame++) Player.Frame();
	}

	// The next tap after a run shows the menu with its scoreboard.
	static void ShowMenu() { Player.Tap(540, 960); Player.Wait(2); }

	/// <summary>
	/// Rows are spawned clones, so "leaderboardName" matches items named "leaderboardName(Clone)",
	/// and their texts come back in listing order.
	/// </summary>
	static string[] Rows(string name) => Player.Listing().Where(i => i.name == name + "(Clone)").Select(i => i.text).ToArray();

	/// <summary>
	/// The best of 7 is written between two starts so that the second start reads it. After the run
	/// starts and one second passes, the offer is expected on screen.
	/// </summary>
	void PlayerWithBest7()
	{
		Start();
		PlayerPrefs.SetInt("numPassedBest", 7);
		Start();
		StartRun();
		Player.Wait(1);
	}

	[Fact]
	public void TheServersScoresFillTheScoreboardAfterARunAndAreKept()
	{
		Start();
		RunUntilItEnds();
		ShowMenu();
		Assert.Equal("96", TextOf("highScoreTextTop"));
		Assert.Equal("Juno Peltier", TextOf("highScoreTextBottom"));
		// The top entry fills the two header texts, so the nine rows begin with the second-highest
		// score.
		Assert.Equal(new[] { "Zed Harrow", "Hollis Marsh", "Okoro B", "Rafe Colby", "Marla Quince", "Ingrid Fell", "Dario V", "Pippa Lund", "Kit Brandt" }, Rows("leaderboardName"));
		Assert.Equal(new[] { "88", "80", "71", "63", "57", "49", "41", "34", "29" }, Rows("leaderboardScore"));
		Assert.Contains("Juno Peltier", PlayerPrefs.GetString("scoreData"));
	}

	[Fact]
	public void AShortBoardFillsItsRowsAndAnEmptyOneIsKept()
	{
		// Keeps the six highest scores under the list's lock. The top one fills the header, which
		// leaves five named rows and four "--" placeholders.
		lock (server.Scores) { server.Scores.Sort((a, b) => b.score.CompareTo(a.score)); server.Scores.RemoveRange(6, server.Scores.Count - 6); }
		Start();
		RunUntilItEnds();
		ShowMenu();
		Assert.Equal("96", TextOf("highScoreTextTop"));
		Assert.Equal(new[] { "Zed Harrow", "Hollis Marsh", "Okoro B", "Rafe Colby", "Marla Quince", "--", "--", "--", "--" }, Rows("leaderboardName"));

		lock (server.Scores) server.Scores.Clear();
		dataController.fetchHighScores();
		Player.Frame();
		// An empty board reads as -1, and the empty reply is still kept.
		Assert.Equal(-1, dataController.highestScore);
		Assert.Contains("\"data\":[]", PlayerPrefs.GetString("scoreData"));
	}

	[Fact]
	public void AnErrorReplyOrNoServerLeavesTheBoardAndTheKeptReplyServesTheNextStart()
	{
		Start();
		Player.Frame();
		string kept = PlayerPrefs.GetString("scoreData");
		// A call the server answers with an error reply ("name missing").
		dataController.apiEndpoint = "http://www.highscores.example/f3d?f=submitHighScore";
		dataController.fetchHighScores();
		Player.Frame();
		Assert.Contains("There was a problem downloading high scores!", output.ToString());
		// The failed fetch leaves the earlier best of 96 and the kept reply untouched.
		Assert.Equal(96, dataController.highestScore);
		Assert.Equal(kept, PlayerPrefs.GetString("scoreData"));

		server.Stop();
		stopped = true;
		// With the server gone, Start still reports 96 from the kept reply, and the menu later
		// shows the kept board.
		Start();
		Assert.Equal(96, dataController.highestScore);
		RunUntilItEnds();
		ShowMenu();
		Assert.Contains("There was a fatal error downloading high scores", output.ToString());
		Assert.Equal("Juno Peltier", TextOf("highScoreTextBottom"));
		Assert.Equal("Zed Harrow", Rows("leaderboardName")[0]);
	}

	[Fact]
	public void AnAcceptedWorldRecordReachesTheServerAndIsShownAfterTheRefetch()
	{
		Start();
		RunUntilItEnds();
		coreController.numPassed = 99; // as if the run had passed 99 pipes
		interstitialController.showWorldRecord();
		interstitialGuiController.nameInput = "Ada Quill";
		interstitialGuiController.emailInput = "ada@example.org";
		Player.Wait(1);
		TapOn("interstitialAccept");
		Player.Wait(1);
		Assert.Contains((99, "Ada Quill"), server.Scores);
		// The request must carry a 64-character hex keySecret, then the score, then the name and
		// email URL-encoded (space as %20, @ as %40).
		Assert.Contains(server.Requests, r => System.Text.RegularExpressions.Regex.IsMatch(r, "keySecret=[0-9a-f]{64}&pNum=99&name=Ada%20Quill&email=ada%40example.org"));
		Assert.False(interstitialGuiController.interstitialVisible);
		Assert.Contains("leaderboard_success", output.ToString());
		ShowMenu();
		Assert.Equal("99", TextOf("highScoreTextTop"));
		Assert.Equal("Ada Quill", TextOf("highScoreTextBottom"));
	}

	[Fact]
	public void AFailedSubmissionKeepsTheInterstitialOpenAndIsTracked()
	{
		Start();
		Player.Wait(1);
		interstitialController.showWorldRecord(); // no name given
		Player.Wait(1);
		TapOn("interstitialAccept");
		Player.Wait(1);
		Assert.True(interstitialGuiController.interstitialVisible);
		Assert.NotNull(Item("interstitialAccept"));
		Assert.Contains("leaderboard_error {str=name missing", output.ToString());
		// The rejected submission adds nothing, so the server keeps its starting 14 entries.
		Assert.Equal(14, server.Scores.Count);

		// No server: no reply to read, and the failure is tracked all the same.
		server.Stop();
		stopped = true;
		interstitialGuiController.nameInput = "Ada Quill";
		TapOn("interstitialAccept");
		Player.Wait(1);
		Assert.True(interstitialGuiController.interstitialVisible);
		// Split pieces minus one counts the occurrences: two leaderboard_error events, one for
		// each failed tap.
		Assert.Equal(2, output.ToString().Split("leaderboard_error").Length - 1);
	}

	[Fact]
	public void APlayerWithBest7MeetsThePremiumOfferAndItsCloseResumesTheRun()
	{
		PlayerWithBest7();
		Assert.Contains("Showing ad and resetting count", output.ToString());
		// Showing the ad resets the counter to 8.
		Assert.Equal(8, PlayerPrefs.GetInt("numGamesBeforeAd"));
		Assert.True(interstitialGuiController.interstitialVisible);
		Assert.Equal(1, coreController.pauseState);
		Assert.Equal("PREMIUM UPGRADE", TextOf("interstitialTopText"));
		TapOn("interstitialAccept"); // unpaid: nothing changes
		Assert.Equal(0, PlayerPrefs.GetInt("isPremium"));
		Assert.True(interstitialGuiController.interstitialVisible);
		TapOn("interstitialClose");
		Assert.Equal(0, coreController.pauseState);
		// Bird.z moving more than 1 within a second shows that the run resumed after the close.
		float z = Bird.z;
		Player.Wait(1);
		Assert.True(Bird.z > z + 1);
		Assert.False(interstitialGuiController.interstitialVisible);
	}

	[Fact]
	public void APaidOfferMakesThePlayerPremiumAndClosesThePopup()
	{
		PlayerWithBest7();
		// Makes billing answer as paid before accept is tapped.
		BillingStandIn.answerPaid = true;
		TapOn("interstitialAccept");
		Player.Wait(1);
		Assert.Equal(1, PlayerPrefs.GetInt("isPremium"));
		Assert.False(interstitialGuiController.interstitialVisible);
		Assert.Equal(0, coreController.pauseState);
	}
}
