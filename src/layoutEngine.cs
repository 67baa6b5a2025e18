/*
 * Keeps a fixed pool of pipes spaced along the z axis and recycles them as the player passes.
 * Awake sets the pool size and copies inspector references into statics. randomizeLayout builds
 * the pool on first use, resets the counters and places every pipe, each randomizePlacement call
 * going distanceBetweenPipes past the previous one. replaceFirstPipe moves the oldest pipe to the
 * front, using lastPipe as a ring index. ignoreNextPipe passes one pipe's height and gap to the
 * pipe behind it.
 */
using System;
using UnityEngine;

[Serializable]
public class layoutEngine : MonoBehaviour
{
	public GameObject _pipePrefabLow;

	public GameObject _pipePrefabHigh;

	public GameObject _pipesParent;

	[NonSerialized]
	public static float distanceBetweenPipes = 25f;

	[NonSerialized]
	public static Vector2 pipeGapVarianceNormal = new Vector2(2f, 7f);

	[NonSerialized]
	public static Vector2 pipeGapVarianceStarter = new Vector2(3.5f, 10f);

	[NonSerialized]
	public static Vector2 diamondVariance = new Vector2(1f, 7f);

	[NonSerialized]
	public static Vector2 pipeHeightVariance = new Vector2(0f, 10f);

	[NonSerialized]
	public static GameObject pipePrefabHigh;

	[NonSerialized]
	public static GameObject pipePrefabLow;

	[NonSerialized]
	public static bool setup;

	[NonSerialized]
	public static GameObject pipesParent;

	[NonSerialized]
	public static int numPipesToBuild;

	[NonSerialized]
	public static pipeController[] pipeControllers;

	[NonSerialized]
	public static int lastPipe;

	[NonSerialized]
	public static float lastPipeDepth;

	[NonSerialized]
	public static bool firstPipePassed;

	[NonSerialized]
	public static int globalPipeCount;

	[NonSerialized]
	public static int pipeGeomLevel;

	public virtual void Awake()
	{
		pipeGeomLevel = 0;
		pipeControllers = new pipeController[0];
		pipePrefabHigh = this._pipePrefabHigh;
		pipePrefabLow = this._pipePrefabLow;
		pipesParent = this._pipesParent;
		layoutEngine.setup = false;
		lastPipe = 0;
		if (!coreController.isIos)
		{
			numPipesToBuild = 5;
		}
		else
		{
			numPipesToBuild = 6;
		}
	}

	public static void setupPipes()
	{
		pipeControllers = new pipeController[0];
		for (int i = 0; i < numPipesToBuild; i++)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate((pipeGeomLevel != 1) ? pipePrefabLow : pipePrefabHigh, new Vector3(0f, 0f, 0f), Quaternion.identity);
			pipeController component = (pipeController)gameObject.GetComponent(typeof(pipeController));
			gameObject.name = "pipe_" + i;
			System.Array.Resize<pipeController>(ref layoutEngine.pipeControllers, layoutEngine.pipeControllers.Length + 1);
			layoutEngine.pipeControllers[layoutEngine.pipeControllers.Length - 1] = component;
			gameObject.transform.parent = pipesParent.transform;
		}
		layoutEngine.setup = true;
	}

	public static void randomizeLayout()
	{
		if (!layoutEngine.setup)
		{
			setupPipes();
		}
		lastPipe = 0;
		lastPipeDepth = 0f;
		firstPipePassed = false;
		globalPipeCount = 0;
		foreach (pipeController controller in pipeControllers)
		{
			randomizePlacement(controller, false);
		}
	}

	public static void randomizePlacement(pipeController controller, bool fadeIn)
	{
		// Depth grows only from lastPipeDepth, so after a five-pipe layout ending at 125 the first
		// recycled pipe goes to 150.
		float depth = lastPipeDepth + distanceBetweenPipes;
		float gap;
		// Once the best score reaches 10 the normal range is always used. Below that, the wider
		// starter range applies while numPassed is at most 10. Either way Range works on values
		// scaled by 100 and scaled back, so a draw of 437 becomes a gap of 4.37.
		if (coreController.numPassedBest >= 10)
		{
			gap = UnityEngine.Random.Range(pipeGapVarianceNormal[0] * 100f, pipeGapVarianceNormal[1] * 100f) * 0.01f;
		}
		else if (coreController.numPassed <= 10)
		{
			gap = UnityEngine.Random.Range(pipeGapVarianceStarter[0] * 100f, pipeGapVarianceStarter[1] * 100f) * 0.01f;
		}
		else
		{
			gap = UnityEngine.Random.Range(pipeGapVarianceNormal[0] * 100f, pipeGapVarianceNormal[1] * 100f) * 0.01f;
		}
		float height = UnityEngine.Random.Range(pipeHeightVariance[0] * 100f, pipeHeightVariance[1] * 100f) * 0.01f;
		globalPipeCount++;
		controller.placePipe(depth, height, gap, fadeIn, controller.gameObject.name, globalPipeCount);
		lastPipeDepth = depth;
	}

	public static void replaceFirstPipe()
	{
		// The first call only sets the flag. From the second call on, lastPipe names the pipe
		// furthest behind; it is moved ahead and the index advances, wrapping from the last slot
		// to 0.
		if (!firstPipePassed)
		{
			firstPipePassed = true;
			return;
		}
		randomizePlacement(pipeControllers[lastPipe], true);
		lastPipe++;
		if (lastPipe > pipeControllers.Length - 1)
		{
			lastPipe = 0;
		}
	}

	public static void ignoreNextPipe()
	{
		pipeController ignoredPipe;
		int followingIndex;
		// With 5 pipes and lastPipe 4, the ignored pipe is index 0 and the following index is 4 +
		// 2 - 5 = 1. Before any pipe is passed, they are lastPipe and lastPipe + 1.
		if (firstPipePassed)
		{
			if (lastPipe + 1 > pipeControllers.Length - 1)
			{
				ignoredPipe = pipeControllers[0];
			}
			else
			{
				ignoredPipe = pipeControllers[lastPipe + 1];
			}
			if (lastPipe + 2 > pipeControllers.Length - 1)
			{
				followingIndex = lastPipe + 2 - pipeControllers.Length;
			}
			else
			{
				followingIndex = lastPipe + 2;
			}
		}
		else
		{
			followingIndex = lastPipe + 1;
			ignoredPipe = pipeControllers[lastPipe];
		}
		pipeController followingPipe = pipeControllers[followingIndex];
		// The ignored pipe slides out, and the following pipe eases to the ignored pipe's stored
		// height and gap.
		ignoredPipe.ignore();
		Vector3 pipeMath = ignoredPipe.getPipeMath();
		followingPipe.adjustPipeSize(pipeMath);
	}
}
