/*
 * Checks the first launch and the flight of a run. Starting sets up the user and the welcome
 * hearts and fades the intro. Taps lift the bird, passing gaps counts them and moves pipes ahead,
 * and pickups become saved diamond and heart counts. Runs are flown with Fly and NextGap from
 * GameTest, which tap toward the next gap or another target height until a condition holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayingTests : GameTest
{
	[Fact]
	public void StartSetsUpAFirstLaunchAndKeepsTheWelcomeHearts()
	{
		// On a first launch a user ID is made and saved, 5 hearts are given, and the counter reads
		// passed/best as 0/0.
		Start();
		Assert.Equal(1, PlayerPrefs.GetInt("hasUserID"));
		Assert.Equal(coreController.userID, PlayerPrefs.GetString("userID"));
		Assert.Equal("5", TextOf("heartText"));
		Assert.Equal("0/0", TextOf("counterText"));
		Assert.Contains("swrve: SessionStart", output.ToString());
		Assert.Contains("game_opened", output.ToString());
		Assert.NotNull(dataController.dataConnection);
		// The intro fade flag is opaque at 0.2 s and gone by 1.2 s. The tap hint is fully shown at
		// 1.7 s while the backing stays invisible.
		Player.Wait(0.2f);
		Assert.Equal(1, Item("fadeFlag").alpha);
		Player.Wait(1);
		Assert.Equal(0, Item("fadeFlag").alpha, 3);
		Assert.Contains("Intro fade finished", output.ToString());
		Player.Wait(0.5f);
		Assert.Equal(1, Item("tapGraphic").alpha);
		Assert.Equal(0, Item("backingFlag").alpha);
		TapOn("backingFlag");
		Player.Wait(1);
		Assert.True(coreController.gameplayActive);
		Assert.Equal(0, Item("tapGraphic").alpha, 3);

		string user = coreController.userID;
		// A second start keeps the saved user ID and still shows 5 hearts. With 20 games played,
		// the tap hint stays hidden 2.5 s in.
		PlayerPrefs.SetInt("numTotalGames", 20);
		Start();
		Assert.Equal(user, coreController.userID);
		Assert.Equal("5", TextOf("heartText"));
		Player.Wait(2.5f);
		Assert.Equal(0, Item("tapGraphic").alpha);
	}

	[Fact]
	public void ATapOnTheBackingStartsARunAndTapsLiftTheBird()
	{
		Start();
		StartRun();
		Assert.False(guiController.guiVisible);
		Assert.True(coreController.gameplayActive);
		// The forward speed range is 7 to 20. The distance covered in the 1.5 s after the tap must
		// exceed three times that of the first 0.5 s.
		Assert.Equal(new Vector2(7, 20), coreController.forwardVelocityRange);
		float z = Bird.z;
		Player.Wait(0.5f);
		float early = Bird.z - z;
		Player.Tap(540, 960);
		Assert.True(characterController.physicsObject.rigidbody.velocity.y > 0);
		z = Bird.z;
		Player.Wait(1.5f);
		Assert.True(Bird.z - z > early * 3, "the bird speeds up from rest");
		Assert.InRange(cameraController.cameraTransform.position.z, Bird.z - 10.5f, Bird.z - 9.5f);
	}

	[Fact]
	public void NoLiftAtHeight17OrAbove()
	{
		Start();
		StartRun();
		// The bird is placed at height 17.5 with no speed, above the 17 limit, so the tap must
		// leave its vertical speed at 0 or below.
		characterController.physicsObject.transform.localPosition = new Vector3(0, 17.5f, Bird.z);
		characterController.physicsObject.rigidbody.velocity = Vector3.zero;
		Player.Tap(540, 960);
		Assert.True(characterController.physicsObject.rigidbody.velocity.y <= 0);
		Assert.Contains("Tap prevented!", output.ToString());
	}

	[Fact]
	public void FlyingThroughAGapCountsAndMovesThePipesOn()
	{
		Start();
		StartRun();
		float firstDepth = layoutEngine.lastPipeDepth;
		Fly(() => coreController.numPassed == 2, NextGap);
		Assert.Equal("2/0", TextOf("counterText"));
		Assert.True(layoutEngine.lastPipeDepth > firstDepth, "the oldest pipe moves ahead");
		pipeController passed = layoutEngine.pipeControllers[1];
		Player.Wait(1);
		Assert.True(passed.pipeUpper.transform.localPosition.y - passed.getPipeMath().z * 0.5f > 10, "the passed pipe slides apart");
		// Up to 40 s are allowed for more than four set-dressing parts to be placed, and exactly
		// five are placed at that point.
		Fly(() => setDressingController.numPartsPlaced > 4, NextGap, 40);
		Assert.Equal(5, setDressingController.numPartsPlaced);
	}

	[Fact]
	public void ACollectedPickupIsCountedAndSaved()
	{
		Start();
		StartRun();
		diamondController pickup = layoutEngine.pipeControllers[0].diamond;
		// Counts start at 5 hearts and 0 diamonds, so the sum passes 5 at the first pickup. Past z
		// 27 the target is the pickup's height; before that it is the next gap.
		Fly(() => headsUpController.diamondCount + headsUpController.heartCount > 5, () => Bird.z > 27 ? pickup.transform.position.y : NextGap());
		Assert.Equal(headsUpController.diamondCount.ToString(), TextOf("diamondText"));
		Assert.Equal(headsUpController.heartCount, PlayerPrefs.GetInt("heartCount"));
		Assert.Equal(headsUpController.diamondCount, PlayerPrefs.GetInt("diamondCount"));

		// With a best of 10, each pipe from pipe 10 on carries a heart at every fifth placing.
		coreController.numPassedBest = 10;
		pipeController pipe = layoutEngine.pipeControllers[0];
		Vector3 at = pipe.getPipeMath();
		// Worked case: placings 10 to 13 show the diamond, and placing 14 shows the heart.
		for (int n = 10; n < 14; n++) pipe.placePipe(at.x, at.y, at.z, false, pipe.name, n);
		Assert.True(pipe.diamond.diamondGeom.activeInHierarchy);
		pipe.placePipe(at.x, at.y, at.z, false, pipe.name, 14);
		Assert.True(pipe.diamond.heartGeom.activeInHierarchy);
	}

	[Fact]
	public void AHundredDiamondsBecomeAHeartAndTheRestIsKept()
	{
		Start();
		// 250 diamonds give two hearts (5 to 7) and leave 50, as 250 = 2 × 100 + 50.
		headsUpController.increaseDiamondCount(250);
		Assert.Equal("7", TextOf("heartText"));
		Assert.Equal("50", TextOf("diamondText"));
	}
}
