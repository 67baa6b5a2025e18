/*
 * Checks the main menu and its panels by playing the scene through GameTest. A run is ended
 * through the continue panel to bring the menu back; then buttons are tapped at their on-screen
 * positions, and static state, PlayerPrefs and printed output are asserted. Start is called again
 * within a test to check what is read back from saved preferences, since the data folder lasts for
 * the whole test. Some tests call controller methods directly (manageHandedness, guiPrepForShow,
 * ratingController.show) to check counting rules without playing runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// A run (from the menu unless one is on) ended by failing and skipping, then the tap that brings
	// the menu back.
	void PlayToMenu()
	{
		// StartRun is skipped when a run is already on, so the rating test can set askEveryCount
		// after its own StartRun and still reach the menu here.
		if (!coreController.gameplayActive) StartRun();
		// With no taps the run fails by itself. Up to 600 frames are given for the continue panel,
		// then half a second for it to fade in before skip is tapped.
		for (int i = 0; i < 600 && !continueController.isVisible; i++) Player.Frame();
		Player.Wait(0.5f);
		TapOn("skipButton");
		Player.Wait(1);
		Player.Tap(540, 1500);
		Player.Wait(1);
	}

	/// <summary>
	/// Overload for objects that share a name, such as the on and off geometry of each star. The
	/// listing is searched by object, and First throws if the object is not drawn.
	/// </summary>
	void TapOn(GameObject g)
	{
		Player.Item item = Player.Listing().First(i => i.gameObject == g);
		Player.Tap(item.position.x, item.position.y);
	}

	static int LitStars { get { return ratingController.allStarControllers.Count(s => s.isActive()); } }

	[Fact]
	public void TheMenuFadesInAfterARunAndATapOnTheBackingHidesIt()
	{
		Start();
		PlayToMenu();
		Assert.True(guiController.guiVisible);
		// In the menu the backing is drawn at 0.35 alpha and the top score bar at 0.75, while each
		// button is fully opaque.
		Assert.Equal(0.35f, Item("backingFlag").alpha, 3);
		foreach (string button in new[] { "muteButton", "unmuteButton", "infoButton", "itemButton", "trophyIcon" })
			Assert.Equal(1, Item(button).alpha);
		Assert.Equal(0.75f, Item("topScoreBar").alpha, 3);
		TapOn("backingFlag");
		Player.Wait(0.5f);
		Assert.False(guiController.guiVisible);
		Assert.Null(Item("backingFlag"));
		Assert.Null(Item("itemButton"));
		Assert.True(coreController.gameplayActive);
	}

	[Fact]
	public void TheMuteButtonFlipsSilencesAndIsSaved()
	{
		Start();
		PlayToMenu();
		TapOn("muteButton");
		Player.Wait(0.5f);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("muteState"));
		// The side turned to the camera is the nearer one, drawn further out from the screen centre.
		Assert.True(Item("unmuteButton").position.y < Item("muteButton").position.y);

		// Starting again in the same data folder reads muteState back: the volume stays 0 and the
		// game music does not start. The unmute tap then takes effect at once, without a wait.
		Start();
		Assert.Equal(0, AudioListener.volume);
		Assert.False(audioController.gameMusicPlaying);
		TapOn("unmuteButton");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("muteState"));
	}

	[Fact]
	public void ThePauseButtonPausesAndResumesARunAndInTheMenuOpensTheInfoPage()
	{
		Start();
		StartRun();
		Player.Wait(0.5f);
		TapOn("pauseButton");
		Assert.Equal(1, coreController.pauseState);
		// The first pipe's upper part height is taken before resuming, so its later rise of more
		// than 10 can be checked.
		float z = Bird.z, upper = layoutEngine.pipeControllers[0].pipeUpper.transform.localPosition.y;
		Player.Wait(1);
		Assert.Equal(z, Bird.z);
		TapOn("pauseButton");
		Assert.Equal(0, coreController.pauseState);
		Player.Wait(1);
		Assert.True(Bird.z > z);
		Assert.True(layoutEngine.pipeControllers[0].pipeUpper.transform.localPosition.y > upper + 10, "the next pipe is opened");

		PlayToMenu();
		Assert.True(Item("infoButton").position.y < Item("pauseButton").position.y, "info faces the camera in the menu");
		TapOn("infoButton");
		Assert.Contains("OpenURL: http://www.dorbetix.com/", output.ToString());
		Assert.Contains("info_button_clicked", output.ToString());
	}

	[Fact]
	public void TenTapsMostlyOnTheRightMoveTheButtonsToTheOtherSides()
	{
		Start();
		// Before any taps the pause button sits right of the screen centre (x 540) and the mute
		// button sits left of it.
		Assert.True(Item("pauseButton").position.x > 540 && Item("muteButton").position.x < 540);
		StartRun();
		// With the StartRun tap on the backing these make ten taps, nine of them at x 900. That
		// saves handedness 1 and moves the pause button to the left.
		for (int i = 0; i < 9; i++) Player.Tap(900, 960);
		Assert.Equal(1, PlayerPrefs.GetInt("handedness"));
		Player.Wait(1.2f);
		Assert.True(Item("pauseButton").position.x < 540, "the mute buttons are hidden in a run");
		// The restart reads handedness back, so in the menu both sides are swapped from the first
		// start.
		Start();
		Assert.True(Item("pauseButton").position.x < 540 && Item("muteButton").position.x > 540);
	}

	[Fact]
	public void HandednessGoesByTheMajorityOfEachTenTaps()
	{
		Start();
		// Worked case: nine taps at x 900 leave handedness at 0, since nothing is decided before
		// the tenth. The tenth, at x 100, closes a group of ten with nine on the right and gives
		// 1.
		for (int i = 0; i < 9; i++) coreController.manageHandedness(900);
		Assert.Equal(0, coreController.handedness);
		coreController.manageHandedness(100);
		Assert.Equal(1, PlayerPrefs.GetInt("handedness"));
		// A 5 to 5 split leaves handedness at 1, so a tie keeps the last value; 6 of 10 at x 100
		// turn it to 0.
		for (int i = 0; i < 10; i++) coreController.manageHandedness(i < 5 ? 100 : 900);
		Assert.Equal(1, PlayerPrefs.GetInt("handedness"));
		for (int i = 0; i < 10; i++) coreController.manageHandedness(i < 6 ? 100 : 900);
		Assert.Equal(0, PlayerPrefs.GetInt("handedness"));
	}

	[Fact]
	public void TheRatingPanelSweepsUntilAStarIsTappedAndAHighRatingGivesAHeart()
	{
		PlayerPrefs.SetInt("numTotalGames", 5);
		Start();
		StartRun();
		// Set once the run is on, so the menu that ends this run shows the rating panel, as the
		// next assertion checks.
		guiController.askEveryCount = 4;
		PlayToMenu();
		Assert.True(ratingController.isVisible);
		var seen = new System.Collections.Generic.HashSet<int>();
		for (int i = 0; i < 150; i++) { Player.Frame(); seen.Add(LitStars); }
		Assert.True(seen.Count > 3, "the stars sweep");
		starController fifth = ratingController.star5Controller;
		// The fifth star is tapped on whichever of its two geometries is drawn at that moment.
		// After the tap the lit count holds still, at 4 or 5.
		TapOn(fifth.isActive() ? fifth.starGeomOn : fifth.starGeomOff);
		int lit = LitStars;
		Player.Wait(1);
		Assert.Equal(lit, LitStars);
		Assert.InRange(lit, 4, 5);
		int hearts = headsUpController.heartCount;
		TapOn("rateButton");
		Assert.Equal((hearts + 1).ToString(), TextOf("heartText"));
		Assert.Contains("OpenURL: http://j.mp/", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("playerAlreadyRated"));
		Player.Wait(0.5f);
		Assert.False(ratingController.isVisible);
		Assert.Null(Item("rateButton"));
	}

	[Fact]
	public void RatingComesEveryFifthShowingFromFiveGamesAndFewStarsAskForFeedback()
	{
		Start();
		// With 4 games, no showing asks for a rating. With 5 games, only the 5th and 10th of ten
		// showings do (i % 5 == 0).
		coreController.numTotalGames = 4;
		for (int i = 0; i < 5; i++) { guiController.guiPrepForShow(); Assert.False(guiController.showRatingScreen); }
		coreController.numTotalGames = 5;
		for (int i = 1; i <= 10; i++) { guiController.guiPrepForShow(); Assert.Equal(i % 5 == 0, guiController.showRatingScreen); }

		ratingController.show();
		Player.Wait(0.5f);
		// No star is picked yet, so the rate tap leaves the panel up, and closing the panel does
		// not count as rated.
		TapOn("rateButton");
		Assert.True(ratingController.isVisible, "no stars picked: the rate button does nothing");
		TapOn("ratingClose");
		Player.Wait(0.5f);
		Assert.False(ratingController.isVisible);
		Assert.Equal(0, PlayerPrefs.GetInt("playerAlreadyRated"));

		ratingController.show();
		Player.Wait(0.5f);
		starController second = ratingController.star2Controller;
		// A two-star pick opens the feedback link instead. The heart count stays at the welcome 5,
		// unlike the extra heart a high rating gives, but playerAlreadyRated is still saved.
		TapOn(second.isActive() ? second.starGeomOn : second.starGeomOff);
		TapOn("rateButton");
		Assert.Contains("OpenURL: http://feedback.example/", output.ToString());
		Assert.Equal("5", TextOf("heartText"));
		Assert.Equal(1, PlayerPrefs.GetInt("playerAlreadyRated"));

		// After the restart, playerAlreadyRated is read back and no showing asks again, not even
		// the 5th or 10th.
		Start();
		for (int i = 0; i < 10; i++) { guiController.guiPrepForShow(); Assert.False(guiController.showRatingScreen); }
	}

	[Fact]
	public void TheColourStorePicksTheNormalBirdAtOnceAndThePremiumBirdOnlyWithPremium()
	{
		Start();
		PlayToMenu();
		TapOn("itemButton");
		Player.Wait(0.5f);
		Assert.Equal(1, Item("premiumBird").alpha);
		TapOn("premiumBird");
		Assert.Contains("billing: purchase premium -> unpaid", output.ToString());
		Assert.Equal(0, premiumController.isPremium);
		Assert.Equal("birdNormal", premiumController.birdBodyGeom.renderer.material.mainTexture.name);

		// answerPaid is set only around this one tap and then cleared, so later purchases are
		// answered unpaid again.
		BillingStandIn.answerPaid = true;
		TapOn("premiumBird");
		BillingStandIn.answerPaid = false;
		Assert.Equal(1, PlayerPrefs.GetInt("isPremium"));
		Assert.Equal(1, PlayerPrefs.GetInt("birdColor"));
		Assert.Equal("birdPremium", premiumController.birdBodyGeom.renderer.material.mainTexture.name);
		Assert.Equal("wingsPremium", premiumController.birdWingsGeomA.renderer.material.mainTexture.name);
		TapOn("normalBird");
		Assert.Equal(0, PlayerPrefs.GetInt("birdColor"));
		Assert.Equal("birdNormal", premiumController.birdBodyGeom.renderer.material.mainTexture.name);
		TapOn("colourStoreCloseBar");
		Player.Wait(0.5f);
		Assert.Null(Item("premiumBird"));

		// Premium is read back at the next start: the premium bird is picked without billing.
		Start();
		Assert.Equal(1, premiumController.isPremium);
		// Split gives one more part than there are purchase lines, so equal counts before and
		// after selectItemB mean no purchase was asked for.
		int asked = output.ToString().Split("billing: purchase").Length;
		storeController.selectItemB();
		Assert.Equal(asked, output.ToString().Split("billing: purchase").Length);
		Assert.Equal("birdPremium", premiumController.birdBodyGeom.renderer.material.mainTexture.name);
	}
}
