/*
 * Checks the end of a run: the fail that pauses it and brings up the continue panel, spending or
 * buying hearts to go on, free hearts from video, declining by skip or countdown, and the new-best
 * interstitial. Begin resets PlayerPrefs and starts a returning player with set hearts and best.
 * WaitForPanel lets the bird fail on its own, and Drop places it by hand. Purchases are answered
 * through BillingStandIn.answerPaid, and server requests are read from the loopback score server.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Ending a run: fail, continue with hearts, decline, heart store, free heart by video, end of run.
public class RunEndTests : GameTest
{
	// A returning player with the given hearts and best (no premium offer due), then the scene.
	void Begin(int hearts, int best = 0)
	{
		// DeleteAll clears whatever an earlier Start in the same test saved. welcomeBonusGiven 1
		// makes the hearts set next the ones shown, as the Begin(0) tests see heart text 0.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("welcomeBonusGiven", 1);
		PlayerPrefs.SetInt("heartCount", hearts);
		PlayerPrefs.SetInt("numPassedBest", best);
		PlayerPrefs.SetInt("numGamesBeforeAd", 9);
		Start();
	}

	// No taps: the bird drops and slides into a pipe's "Fail" trigger (or fails on the ground with
	// a best of 10), until the continue panel has faded in.
	static void WaitForPanel()
	{
		// The assertion message carries the listing, so a failure shows what was on screen after
		// up to 900 frames.
		for (int i = 0; i < 900 && !continueController.fullyVisible; i++) Player.Frame();
		Assert.True(continueController.fullyVisible, "the continue panel shows:\n" + Player.ListingText());
	}

	static void Drop(float y, float z)
	{
		characterController.physicsObject.transform.localPosition = new Vector3(0, y, z);
		// Velocity is zeroed along with the move, so the bird falls from rest at the new spot.
		characterController.physicsObject.rigidbody.velocity = Vector3.zero;
	}

	[Fact]
	public void AFailPausesTheRunAndTheCountdownIsFiveSecondsWithHeartsTenWithout()
	{
		Start();
		StartRun();
		WaitForPanel();
		Assert.Equal(1, coreController.pauseState);
		Assert.True(Item("hit_feedback").alpha > 0);
		Assert.True(audioController.sfxPlayerFailed.isPlaying);
		Player.Wait(0.1f);
		// With hearts the countdown starts at 5 and reads 3 two seconds later, and the skip text
		// asks for a heart.
		Assert.Equal("TAP TO CONTINUE: 5", TextOf("continueText"));
		Assert.Equal("One heart required!", TextOf("skipText"));
		Player.Wait(2);
		Assert.Equal("TAP TO CONTINUE: 3", TextOf("continueText"));

		// With no hearts the countdown starts at 10, skip reads TRY AGAIN, and the left button
		// shows fully.
		Begin(0);
		StartRun();
		WaitForPanel();
		Player.Wait(0.1f);
		Assert.Equal("TAP TO CONTINUE: 10", TextOf("continueText"));
		Assert.Equal("TRY AGAIN", TextOf("skipText"));
		Assert.Equal(1, Item("leftButton").alpha);
	}

	[Fact]
	public void GroundAndPipeSurfacesFailOnlyWithABestOf10()
	{
		// A best of 9 is one short of 10, so the bird rests on the ground with its height
		// unchanged over 0.2 s.
		Begin(5, 9);
		StartRun();
		Player.Wait(1.5f);
		float ground = Bird.y;
		Player.Wait(0.2f);
		Assert.Equal(ground, Bird.y);
		// Dropped onto the next pipe's lower rim, clear of its "Fail" trigger.
		Vector3 pipe = layoutEngine.pipeControllers.Select(p => p.getPipeMath()).Where(m => m.x > Bird.z + 3).OrderBy(m => m.x).First();
		// Worked case: a gap centred at 8 with height 6 gives a rim of 8 - 3 + 0.6 = 5.6. The bird
		// is dropped at 5.65 and must rest within 5.55 to 5.65.
		float rim = pipe.y - pipe.z * 0.5f + 0.6f;
		Drop(rim + 0.05f, pipe.x);
		Player.Wait(0.2f);
		Assert.InRange(Bird.y, rim - 0.05f, rim + 0.05f);
		Assert.False(continueController.isVisible);

		// Raising the best to 10 mid-run is enough for the same drop to fail.
		coreController.numPassedBest = 10;
		Drop(rim + 0.05f, pipe.x);
		Player.Wait(0.1f);
		Assert.True(continueController.isVisible, "a pipe surface fails with a best of 10");

		Begin(5, 10);
		StartRun();
		Player.Wait(1.5f);
		Assert.True(continueController.isVisible, "the ground fails with a best of 10");
		// With a best of 10 the ground fails within 1.5 s, while the bird is still more than 3
		// short of the nearest pipe.
		Assert.True(Bird.z < layoutEngine.pipeControllers.Min(p => p.getPipeMath().x) - 3);
	}

	[Fact]
	public void TappingTheHeartSpendsOneAndTheRunGoesOnThroughTheOpenedPipe()
	{
		Start();
		StartRun();
		WaitForPanel();
		// The pipe nearest the bird in depth is taken as the one it hit.
		pipeController hit = layoutEngine.pipeControllers.OrderBy(p => Math.Abs(p.getPipeMath().x - Bird.z)).First();
		TapOn("continueBacking");
		Assert.Equal("4", TextOf("heartText"));
		Assert.Equal(4, PlayerPrefs.GetInt("heartCount"));
		Player.Wait(0.5f);
		Assert.Null(Item("continueBacking"));
		Assert.Equal(0, coreController.pauseState);
		Assert.True(Bird.y > -1, "lifted to 0 from the ground");
		float z = Bird.z;
		Player.Wait(1);
		Assert.True(Bird.z > z + 2);
		Assert.True(hit.pipeUpper.transform.localPosition.y - hit.getPipeMath().z * 0.5f > 5, "the pipe opens");
		Assert.False(continueController.isVisible);
	}

	[Fact]
	public void AHeartTapBeatsATimerExpiringInTheSameFrame()
	{
		Start();
		StartRun();
		WaitForPanel();
		// The countdown runs out in the very frame of the tap.
		continueController.timerStartTime = Time.timeSinceLevelLoad - continueController.timerDuration;
		TapOn("continueBacking");
		Player.Wait(0.5f);
		Assert.Equal(0, coreController.pauseState);
		Assert.False(coreController.playerDidFail);
		Assert.Equal(4, PlayerPrefs.GetInt("heartCount"));
		Assert.DoesNotContain("continue_declined", output.ToString());
	}

	[Fact]
	public void TheSkipButtonOrTheCountdownRunningOutEndsTheRun()
	{
		Start();
		StartRun();
		WaitForPanel();
		TapOn("skipButton");
		Player.Wait(0.5f);
		Assert.True(coreController.playerDidFail);
		Assert.False(coreController.gameplayActive);
		// Skip ends the run without spending a heart and counts it in numTotalGames.
		Assert.Equal(1, PlayerPrefs.GetInt("numTotalGames"));
		Assert.Equal("5", TextOf("heartText"));
		Assert.Contains("continue_manually_skipped", output.ToString());

		// A tap goes back to the menu, then a second run lets the 5 s countdown run out within the
		// 5.5 s wait.
		Player.Tap(540, 960);
		StartRun();
		WaitForPanel();
		Player.Wait(5.5f);
		Assert.True(coreController.playerDidFail);
		Assert.Equal(2, PlayerPrefs.GetInt("numTotalGames"));
		Assert.Contains("continue_timer_expired", output.ToString());
	}

	[Fact]
	public void WithoutHeartsTheHeartOpensTheStoreAnUnpaidPackGivesNothingAndCancelClosesIt()
	{
		Begin(0);
		StartRun();
		WaitForPanel();
		TapOn("continueBacking");
		Player.Wait(0.8f);
		// The store shows four built-in packs. An unpaid pack leaves the hearts at 0.
		Assert.Equal(new[] { "4 Lives", "10 Lives", "30 Lives", "150 Lives" }, new[] { 1, 2, 3, 4 }.Select(i => TextOf("heartPack" + i + "Title")));
		Assert.Equal(new[] { "$0.99", "$1.99", "$4.99", "$15.99" }, new[] { 1, 2, 3, 4 }.Select(i => TextOf("heartPack" + i + "Price")));
		Assert.Equal("Cancel", TextOf("rightButtonText"));
		TapOn("heartPack2");
		Assert.Equal("0", TextOf("heartText"));
		// The first right tap (Cancel) closes the store; the second, on the panel's own right
		// button, opens it again with the continue panel still up.
		TapOn("rightButton");
		Player.Wait(0.8f);
		Assert.Null(Item("heartPack1"));
		TapOn("rightButton");
		Player.Wait(0.8f);
		Assert.NotNull(Item("heartPack1"));
		Assert.True(continueController.isVisible);
	}

	[Fact]
	public void APaidPackAddsHeartsLogsTheTransactionAndIgnoresASecondTapWithin2s()
	{
		WithServer(server =>
		{
			Begin(0);
			BillingStandIn.answerPaid = true;
			StartRun();
			WaitForPanel();
			TapOn("continueBacking");
			Player.Wait(0.8f);
			// The second tap within 2 s is turned away as too soon, so only 4 hearts are added.
			// Pack 2 after 2 s adds 10 for 14 saved, and continuing spends one, leaving 13.
			TapOn("heartPack1");
			TapOn("heartPack1");
			Assert.Equal("4", TextOf("heartText"));
			Assert.Contains("too soon", output.ToString());
			Player.Wait(2);
			TapOn("heartPack2");
			Assert.Equal(14, PlayerPrefs.GetInt("heartCount"));
			Assert.Contains(server.Requests, r => r.Contains("f=logTransaction") && r.Contains("itemName=4lifepack"));
			Assert.Contains("IAP_heart_completed", output.ToString());
			TapOn("continueBacking");
			Player.Wait(1.2f);
			Assert.Equal("13", TextOf("heartText"));
			Assert.Equal(0, coreController.pauseState);
		});
	}

	[Fact]
	public void TheLeftButtonAndEarnLivesPlayAVideoForAHeart()
	{
		Begin(0);
		StartRun();
		WaitForPanel();
		// The left button plays a video for one heart. After the run ends, the menu's earn button
		// gives a second.
		TapOn("leftButton");
		Assert.Equal("1", TextOf("heartText"));
		TapOn("skipButton");
		Player.Wait(0.5f);
		Player.Tap(540, 960);
		Player.Wait(1);
		TapOn("earnLivesButton");
		Assert.Equal("2", TextOf("heartText"));
		Assert.Equal(2, PlayerPrefs.GetInt("heartCount"));
	}

	[Fact]
	public void WithNoVideoTheButtonsGiveOnlyFeedback()
	{
		Begin(0);
		// With no video the earn button dims to videoUnavailableOpacity. The left button only
		// brightens hit_feedback and adds no heart.
		AdColonyStandIn.videoAvailable = false;
		Player.Wait(1);
		TapOn("earnLivesButton");
		Assert.Equal(scoreboardController.videoUnavailableOpacity, Item("earnLivesButton").alpha);
		TapOn("backingFlag");
		WaitForPanel();
		float flash = Item("hit_feedback").alpha;
		TapOn("leftButton");
		Assert.True(Item("hit_feedback").alpha > flash);
		Assert.Equal("0", TextOf("heartText"));
	}

	[Fact]
	public void ANewBestShowsTheSuccessInterstitialToShareOrCloseThenTheMenu()
	{
		WithServer(server =>
		{
			Start();
			// With 2 games already counted, this run becomes the third and prints
			// engagement_checkpoint_3.
			coreController.numTotalGames = 2;
			StartRun();
			Fly(() => coreController.numPassed == 2, NextGap);
			WaitForPanel();
			TapOn("skipButton");
			Player.Wait(1.5f);
			Assert.Equal(2, PlayerPrefs.GetInt("numPassedBest"));
			Assert.Equal(3, PlayerPrefs.GetInt("numTotalGames"));
			Assert.Contains("engagement_checkpoint_3", output.ToString());
			// Two pipes beat the best of 0, so the interstitial shows "2 PIPES!". Accept shares an
			// image and logs shareActive.
			Assert.Equal("2 PIPES!", TextOf("interstitialTopText"));
			Assert.Equal("New High Score!", TextOf("interstitialBottomText"));
			TapOn("interstitialAccept");
			Assert.Contains("UnityShareImage).CallStatic", output.ToString());
			Assert.Contains(server.Requests, r => r.Contains("f=shareActive"));
			TapOn("interstitialClose");
			Player.Wait(0.5f);
			Assert.Null(Item("interstitialTopText"));
			// After the interstitial closes, a tap brings the menu back with the bird at the
			// origin and numPassed at 0.
			Player.Tap(540, 960);
			Assert.True(guiController.guiVisible);
			Assert.Equal(Vector3.zero, Bird);
			Assert.Equal(0, coreController.numPassed);
		});
	}
}
