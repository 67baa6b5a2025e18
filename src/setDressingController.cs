/*
 * Recycles a fixed ring of numToBuild set dressing parts along z as the character moves forward.
 * setupSetDressing builds the parts from a prefab once, then resetAllParts lays them end to end
 * from z 0 in terrainLength steps. During gameplay, Update compares the character's z with a
 * trigger depth and calls replaceOldestPart. That method moves the part at currentPart to the
 * front of the line and advances the ring index. numPartsPlaced counts every placement and sets
 * both the next placement depth and the next trigger depth.
 */
using System;
using UnityEngine;
[Serializable]
public class setDressingController : MonoBehaviour
{
	public GameObject _setDressingPrefab;
	[NonSerialized]
	public static GameObject setDressingPrefab = null;
	public GameObject _setDressingParent;
	[NonSerialized]
	public static GameObject setDressingParent = null;
	[NonSerialized]
	public static GameObject[] setDressingParts = new GameObject[0];
	[NonSerialized]
	public static setDressingObjectController[] setDressingControllers = new setDressingObjectController[0];
	[NonSerialized]
	public static int numToBuild = 4;
	[NonSerialized]
	public static int pipeLength = 5;
	[NonSerialized]
	public static float terrainLength = 125f;
	[NonSerialized]
	public static float rotationY = 270f;
	/// <summary>
	/// Index of the part furthest behind the character; it wraps to 0 after the last part.
	/// </summary>
	[NonSerialized]
	public static int currentPart = 0;
	/// <summary>
	/// Total placements so far; the next part goes at numPartsPlaced * terrainLength.
	/// </summary>
	[NonSerialized]
	public static int numPartsPlaced = 0;
	public virtual void Awake()
	{
		setDressingController.setDressingPrefab = this._setDressingPrefab;
		setDressingController.setDressingParent = this._setDressingParent;
	}
	public virtual void Update()
	{
		if(coreController.gameplayActive)
		{
			// Example with 4 parts of length 125: after a reset numPartsPlaced is 4, so the
			// trigger is 500 - 375 = 125, the start of the second part. When the character reaches
			// z 125, the part at 0 moves to 500 and the trigger becomes 250. At most one part
			// moves per frame.
			float replaceDepth = (float)setDressingController.numPartsPlaced * setDressingController.terrainLength - setDressingController.terrainLength * (float)(setDressingController.setDressingParts.Length - 1);
			if(!(characterController.characterPos.z < replaceDepth))
			{
				setDressingController.replaceOldestPart();
			}
		}
	}
	/// <summary>
	/// Must run only once, because the prefab is destroyed after the parts are built.
	/// </summary>
	public static void setupSetDressing()
	{
		for(int i = 0; i < setDressingController.numToBuild; i++)
		{
			GameObject part = (GameObject)UnityEngine.Object.Instantiate(setDressingController.setDressingPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			setDressingObjectController partController = (setDressingObjectController)part.GetComponent(typeof(setDressingObjectController));
			// The arrays grow by one slot per part, which keeps each part and its controller at
			// the same index.
			Array.Resize<GameObject>(ref setDressingController.setDressingParts, setDressingController.setDressingParts.Length + 1);
			setDressingController.setDressingParts[setDressingController.setDressingParts.Length - 1] = part;
			Array.Resize<setDressingObjectController>(ref setDressingController.setDressingControllers, setDressingController.setDressingControllers.Length + 1);
			setDressingController.setDressingControllers[setDressingController.setDressingControllers.Length - 1] = partController;
			part.transform.parent = setDressingController.setDressingParent.transform;
			Quaternion localRotation = part.transform.localRotation;
			Vector3 eulerAngles = localRotation.eulerAngles;
			eulerAngles.y = setDressingController.rotationY;
			localRotation.eulerAngles = eulerAngles;
			part.transform.localRotation = localRotation;
		}
		UnityEngine.Object.Destroy(setDressingController.setDressingPrefab);
		setDressingController.resetAllParts();
	}
	/// <summary>
	/// Puts every part back at depth i * terrainLength, reruns each part's dressing check and
	/// resets both counters, so replacement starts again from part 0.
	/// </summary>
	public static void resetAllParts()
	{
		for(int i = 0; i < setDressingController.setDressingParts.Length; i++)
		{
			float depth = (float)i * setDressingController.terrainLength;
			setDressingController.setDressingParts[i].transform.localPosition = new Vector3(0f, -coreController.groundOffset, depth);
			setDressingController.setDressingControllers[i].manageSetDressing();
		}
		setDressingController.currentPart = 0;
		setDressingController.numPartsPlaced = setDressingController.setDressingParts.Length;
	}
	public static void replaceOldestPart()
	{
		GameObject oldestPart = setDressingController.setDressingParts[setDressingController.currentPart];
		float depth = (float)setDressingController.numPartsPlaced * setDressingController.terrainLength;
		oldestPart.transform.localPosition = new Vector3(0f, -coreController.groundOffset, depth);
		setDressingController.setDressingControllers[setDressingController.currentPart].manageSetDressing();
		setDressingController.currentPart++;
		setDressingController.numPartsPlaced++;
		if(setDressingController.currentPart == setDressingController.setDressingParts.Length)
		{
			setDressingController.currentPart = 0;
		}
	}
}
