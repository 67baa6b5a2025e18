/*
 * Checks localisation, heart store and billing, analytics output, frame-rate measuring, tilt and
 * touch input, and two helper components. Each test starts the scene through GameTest and asserts
 * texts, static fields, printed lines or requests seen by the loopback score server. Device
 * culture is set through CurrentUICulture around Start, and the device model through
 * Player.deviceModel, before the scene is built. FailRun brings up the continue panel without
 * hearts, which is where the heart store and retry texts appear.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	static void StartIn(string culture, Action start)
	{
		// The UI culture is restored in finally, so a failing start does not leave the tests after
		// it in another language.
		CultureInfo ui = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		try { start(); }
		finally { CultureInfo.CurrentUICulture = ui; }
	}

	// With no hearts left the bird falls, and the continue panel comes up with its heart store button.
	void FailRun()
	{
		// The welcome 5 hearts are removed before the run, so the panel offers the store and free
		// hearts. Up to 600 frames are given until the right button is listed at full alpha.
		headsUpController.deductHearts(5);
		StartRun();
		for (int i = 0; i < 600 && (Item("rightButton") == null || Item("rightButton").alpha < 1); i++) Player.Frame();
	}

	[Fact]
	public void AFrenchDeviceShowsFrenchTexts()
	{
		StartIn("fr-FR", () => Start());
		FailRun();
		Assert.Equal("Coeurs libres", TextOf("leftButtonText"));
		Assert.Equal("Obtenez coeurs", TextOf("rightButtonText"));
	}

	[Fact]
	public void AnItalianDeviceWithoutHeartsIsOfferedARetry()
	{
		StartIn("it-IT", () => Start());
		FailRun();
		Assert.Equal("Riprova", TextOf("skipText"));
	}

	[Fact]
	public void EachListedLanguageIsPickedAndAnyOtherIsEnglish()
	{
		// Array order is the language index: en-GB gives 0 and so on up to ru-RU, which gives 8.
		// pt-BR is not listed, so it falls back to 0 and the English text.
		string[] cultures = { "en-GB", "fr-CA", "it-IT", "de-AT", "es-MX", "zh-CN", "ja-JP", "ko-KR", "ru-RU" };
		for (int i = 0; i < cultures.Length; i++)
		{
			StartIn(cultures[i], () => Start());
			Assert.Equal(i, localize.currentLanguage);
		}
		StartIn("pt-BR", () => Start());
		Assert.Equal(0, localize.currentLanguage);
		Assert.Equal("Earn free hearts", localize.continueFree());
	}

	[Fact]
	public void AGooglePurchaseIsLoggedAndTrackedInMicros()
	{
		WithServer(server =>
		{
			Start();
			FailRun();
			// On the heartless panel the right button opens the heart store, where pack 3 is 30
			// Lives at $4.99 before any product list arrives.
			TapOn("rightButton");
			Player.Wait(1);
			Assert.Equal("30 Lives", TextOf("heartPack3Title"));
			Assert.Equal("$4.99", TextOf("heartPack3Price"));
			BillingStandIn.answerPaid = true;
			TapOn("heartPack3");
			// The paid purchase is logged to the server with its item name and cost and printed as
			// a purchase line in USD. It adds 30 hearts to the 0 that FailRun left.
			Assert.Contains(server.Requests, r => r.Contains("f=logTransaction") && r.Contains("itemName=30lifepack") && r.Contains("itemCost=4.99"));
			Assert.Contains("swrve: IapGooglePlay 30lifepack 4.99 USD", output.ToString());
			Assert.Equal(30, headsUpController.heartCount);
		});
	}

	[Fact]
	public void AProductListFromTheStoreSetsTitlesPricesAndMicros()
	{
		Start();
		// Only two of the four packs come back. Their titles are upper-cased and their prices
		// taken as given, with "3.99" shown as "$3.99"; packs 1 and 4 keep their built-in texts.
		// Index 2 of itemPriceMicro is the 30 pack.
		IAPController.productListReturned(new List<IAPProduct> {
			new IAPProduct { productId = "10lifepack", title = "10 Leben", price = "1,99 €", currencyCode = "EUR", priceAmountMicros = "1990000" },
			new IAPProduct { productId = "30lifepack", title = "30 Lives", price = "3.99", currencyCode = "USD", priceAmountMicros = "3990000" } });
		Assert.Equal(new[] { "4 Lives", "10 LEBEN", "30 LIVES", "150 Lives" }, IAPController.lifePackTitles);
		Assert.Equal(new[] { "$0.99", "1,99 €", "$3.99", "$15.99" }, IAPController.lifePackCurrencies);
		Assert.Equal("3990000", IAPController.itemPriceMicro[2]);
		Assert.Equal("USD", IAPController.itemCurrencyCode);
	}

	[Fact]
	public void AKindleUsesTheAmazonStore()
	{
		// A model naming Amazon or Kindle sets isAmazon, and Nexus 7 does not.
		foreach (string model in new[] { "Amazon KFTT", "Kindle Fire HD", "Nexus 7" })
		{
			Player.deviceModel = model;
			Start();
			Assert.Equal(model != "Nexus 7", coreController.isAmazon);
		}
		// On such a device, start prints the Amazon setup line, and a paid pack goes through the
		// Amazon purchase path, still adding 30 hearts.
		Player.deviceModel = "Kindle Fire";
		Start();
		Assert.Contains("** SETTING UP AMAZON IAP **", output.ToString());
		FailRun();
		TapOn("rightButton");
		Player.Wait(1);
		BillingStandIn.answerPaid = true;
		TapOn("heartPack3");
		Assert.Contains("AMAZON: Purchasing Life Pack: 30lifepack", output.ToString());
		Assert.Equal(30, headsUpController.heartCount);
	}

	[Fact]
	public void ARunSendsItsEventsAndUserUpdates()
	{
		Start();
		StartRun();
		// Fifteen seconds without taps let the run start and end. With no score yet, each event
		// carries 0 for val, best and last score, and 0 diamonds are given.
		Player.Wait(15);
		string log = output.ToString();
		Assert.Contains("swrve: NamedEvent game_started {best_score=0, last_score=0}", log);
		Assert.Contains("swrve: UserUpdate {heart_balance=5}", log);
		Assert.Contains("swrve: NamedEvent game_ended {val=0, best_score=0, last_score=0}", log);
		Assert.Contains("swrve: CurrencyGiven Diamond 0", log);
	}

	[Fact]
	public void EventPayloadRules()
	{
		Start();
		// Worked cases: a colon in the event name becomes a dot, and a val of -1 or an empty str
		// is left out of the payload. best_score 12 and last_score 3 come from numPassedBest and
		// numPassed and are added to each event.
		coreController.numPassedBest = 12;
		coreController.numPassed = 3;
		analytics.trackEvent("menu:open", 2, "left");
		analytics.trackEvent("a", -1, "s");
		analytics.trackEvent("b", 5, string.Empty);
		analytics.trackEvent("c", -1, string.Empty);
		string log = output.ToString();
		Assert.Contains("swrve: NamedEvent menu.open {str=left, val=2, best_score=12, last_score=3}", log);
		Assert.Contains("swrve: NamedEvent a {str=s, best_score=12, last_score=3}", log);
		Assert.Contains("swrve: NamedEvent b {val=5, best_score=12, last_score=3}", log);
		Assert.Contains("swrve: NamedEvent c {best_score=12, last_score=3}", log);
	}

	[Fact]
	public void TheNoGameScreenSaysWhyAndExits()
	{
		Start(GameScene.BuildNoGame);
		Player.Frame();
		Assert.Equal("Require high resolution device to play this game.", TextOf("GUI.Label"));
		Assert.Equal("Exit", TextOf("GUI.Button"));
		TapOn("GUI.Button");
		Assert.True(Player.hasQuit);
	}

	/// <summary>
	/// Looked up on the running scene at each use, since each Start builds a new gameController.
	/// </summary>
	calculateFPS Fps => GameObject.Find("gameController").GetComponent<calculateFPS>();

	// isActive is cleared by each load, so the caller sets it on the running scene and sets the limits up.
	void StartMeasuring(int frameRate)
	{
		Start();
		calculateFPS.isActive = true;
		calculateFPS.setup();
		Application.targetFrameRate = frameRate;
	}

	// A run ends: the continue panel shows, its timer runs out, and a tap brings the menu back.
	void PlayARunAndBackToTheMenu()
	{
		StartRun();
		Player.Wait(15);
		Player.Tap(540, 960);
		Player.Wait(1.5f);
	}

	[Fact]
	public void ASlowDeviceGetsLowTexturesAndIsFlaggedWhenStillSlow()
	{
		// At 35 frames per second the measured rate falls in 29 to 36. That brings low ground and
		// sky textures and a rebuilt set of pipes, but not yet newSceneEnable.
		StartMeasuring(35);
		pipeController firstPipe = layoutEngine.pipeControllers[0];
		PlayARunAndBackToTheMenu();
		Assert.InRange(Fps.fps, 29, 36);
		Assert.Equal("ground_low", Fps.groundMat.mainTexture.name);
		Assert.Equal("sky_low", Fps.skyPanelMat.mainTexture.name);
		Assert.NotSame(firstPipe, layoutEngine.pipeControllers[0]);
		Assert.True(firstPipe.gameObject == null, "the old pipes are destroyed");
		Assert.False(calculateFPS.newSceneEnable);

		// At 20 frames per second a second run sets newSceneEnable and saves both newSceneEnable
		// and onceTextureReduce as 1.
		Application.targetFrameRate = 20;
		PlayARunAndBackToTheMenu();
		Assert.True(calculateFPS.newSceneEnable);
		Assert.Equal(1, PlayerPrefs.GetInt("newSceneEnable"));
		Assert.Equal(1, PlayerPrefs.GetInt("onceTextureReduce"));
	}

	[Fact]
	public void AFastDeviceGetsHighTexturesAndAMiddlingOneKeepsItsOwn()
	{
		// At 60, the high ground texture and pipe geometry level 1 are chosen. At 45 neither
		// applies: the ground keeps no texture and the level stays 0.
		foreach (var (rate, texture, level) in new[] { (60, "ground_high", 1), (45, null, 0) })
		{
			StartMeasuring(rate);
			PlayARunAndBackToTheMenu();
			Assert.Equal(texture, Fps.groundMat.mainTexture?.name);
			Assert.Equal(level, layoutEngine.pipeGeomLevel);
			Assert.False(calculateFPS.onceTextureReduce);
		}
	}

	[Fact]
	public void TiltTurnsIntoAnAngle()
	{
		Start();
		Player.Wait(0.5f);
		Assert.Equal(0.5f, accelerometer.tiltNormX, 3);
		// Each new acceleration is given six seconds. (0.6, 0, -0.8) gives about -27 degrees and
		// tiltNormX 0.8, and (-1, 0, 0) gives 45 and 0.
		Input.acceleration = new Vector3(0.6f, 0, -0.8f);
		Player.Wait(6);
		Assert.Equal(-27, accelerometer.tiltAngle, 1);
		Assert.Equal(0.8f, accelerometer.tiltNormX, 2);
		Input.acceleration = new Vector3(-1, 0, 0);
		Player.Wait(6);
		Assert.Equal(45, accelerometer.tiltAngle, 1);
		Assert.Equal(0, accelerometer.tiltNormX, 2);
	}

	[Fact]
	public void ADragReportsItsDirectionAndDistanceAndATapItsEnd()
	{
		Start();
		int ended = 0;
		// The callback counts touches that end on the backing. It stays at 0 through both drags
		// and reaches 1 on the tap.
		touchTracker.onTouchEnd(GameObject.Find("backingFlag"), new touchTracker.ActionCallable(() => ended++));
		// A drag down from y 600 to 1092 is reported as its end point with direction 1 in z, and
		// distanceLastSwipe 10.
		foreach (float y in new[] { 600f, 700f, 900f, 1092f }) Player.Frame(new Vector2(540, y));
		Assert.Equal(new Vector3(540, 1092, 1), touchTracker.emission_gesture_contents);
		Assert.Equal(10, touchTracker.distanceLastSwipe, 3);
		Player.Frame();
		// A leftward drag from x 700 to 346 gives direction 2 and distance 5. The frames with no
		// touch separate the drags.
		foreach (float x in new[] { 700f, 600f, 400f, 346f }) Player.Frame(new Vector2(x, 1000));
		Assert.Equal(2, touchTracker.emission_gesture_contents.z);
		Assert.Equal(5, touchTracker.distanceLastSwipe, 3);
		Player.Frame();
		Assert.Equal(0, ended);
		Assert.Equal(0, touchTracker.gesture_direction);
		Player.Tap(540, 960);
		Assert.Equal(1, ended);
	}

	[Fact]
	public void TheTemplatePanelFadesTheScoreTextsOutAndIn()
	{
		// The scene is the game scene plus a templatePanel object with sceneControllerTemplate,
		// built inside Start so it loads with the rest.
		Start(() => { GameScene.Build(); new GameObject("templatePanel").AddComponent<sceneControllerTemplate>(); });
		Player.Wait(1.5f);
		Func<float> alpha = () => scoreboardController.leaderboardNames[0].renderer.material.color.a;
		// show fades the first leaderboard name to alpha 0 within 0.6 s and prints Shown. hide
		// brings the alpha through mid values at 0.25 s to 1 by 0.6 s and clears isVisible.
		sceneControllerTemplate.show();
		Player.Wait(0.6f);
		Assert.Equal(0, alpha());
		Assert.Contains("Shown", output.ToString());
		sceneControllerTemplate.hide();
		Player.Wait(0.25f);
		Assert.InRange(alpha(), 0.2f, 0.8f);
		Player.Wait(0.35f);
		Assert.Equal(1, alpha());
		Assert.False(sceneControllerTemplate.isVisible);
	}

	[Fact]
	public void SmoothFollowStaysBehindItsTargetSwayingAndLooksAtIt()
	{
		GameObject target = null, follower = null;
		Start(() =>
		{
			target = new GameObject("target");
			target.transform.position = new Vector3(0, 5, 20);
			follower = new GameObject("follower");
			follower.AddComponent<SmoothFollow>().target = target.transform;
		});
		Player.Wait(3);
		Vector3 at = follower.transform.position;
		// After 3 s the follower sits about 10 behind the target in z at its height, with x
		// swaying as 2.5 × sin(0.15 × time), facing the target to within a dot product of 0.999.
		Assert.InRange(at.z, 9.5f, 10.5f);
		Assert.Equal(5, at.y, 1);
		Assert.Equal(2.5f * Mathf.Sin(Time.time * 0.15f), at.x, 3);
		Vector3 look = (target.transform.position - at).normalized;
		Assert.True(Vector3.Dot(look, follower.transform.rotation * Vector3.forward) > 0.999f);
		target.transform.position = new Vector3(0, 9, 30);
		Player.Wait(10);
		// After the target moves to (0, 9, 30), ten seconds bring the follower to about z 20 and
		// height 9.
		Assert.InRange(follower.transform.position.z, 19.5f, 20.5f);
		Assert.Equal(9, follower.transform.position.y, 1);
		Assert.True(follower.transform.position.x > at.x, "it sways");
	}

	[Fact]
	public void GameCenterTopTenScoresGoToTheServerAndIosCallsAreSkipped()
	{
		WithServer(server =>
		{
			Start();
			Assert.False(coreController.isIos);
			// An empty top-ten string sends nothing. "42,amy" sends one sgcs request, with the
			// comma URL-encoded as %2C.
			googlePlayServices.topTenScoresReturned("");
			googlePlayServices.topTenScoresReturned("42,amy");
			Assert.Single(server.Requests, r => r.Contains("f=sgcs"));
			Assert.Contains(server.Requests, r => r.Contains("d=42%2Camy"));
			Player.Wait(10);
			// Off iOS, setScore and sendGCScores print no gamecenter line.
			googlePlayServices.setScore(42);
			googlePlayServices.sendGCScores();
			Assert.DoesNotContain("gamecenter:", output.ToString());
		});
	}
}
