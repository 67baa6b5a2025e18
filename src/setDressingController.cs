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
	public static int numToBuild = (int)4;
	[NonSerialized]
	public static int pipeLength = (int)5;
	[NonSerialized]
	public static float terrainLength = (float)125;
	[NonSerialized]
	public static float rotationY = (float)270;
	[NonSerialized]
	public static int currentPart = (int)0;
	[NonSerialized]
	public static int numPartsPlaced = (int)0;
	public virtual void Awake()
	{
		setDressingController.setDressingPrefab = this._setDressingPrefab;
		setDressingController.setDressingParent = this._setDressingParent;
	}
	public virtual void Update()
	{
		if(coreController.gameplayActive)
		{
			// The threshold is the far end of the part placed before the newest one, e.g. with 4
			// parts 125 long and 4 placed, 4*125 - 3*125 = 125; once the player passes it, the
			// oldest part moves ahead.
			float num = (float)setDressingController.numPartsPlaced * setDressingController.terrainLength - setDressingController.terrainLength * (float)(setDressingController.setDressingParts.Length - 1);
			if(!(characterController.characterPos.z < num))
			{
				setDressingController.replaceOldestPart();
			}
		}
	}
	/// <summary>
	/// Builds the pool once and then destroys the prefab, so it must run only a single time.
	/// </summary>
	public static void setupSetDressing()
	{
		for(int num = (int)0; num < setDressingController.numToBuild; num++)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(setDressingController.setDressingPrefab, new Vector3((float)0, (float)0, (float)0), Quaternion.identity);
			setDressingObjectController setDressingObjectController = (setDressingObjectController)gameObject.GetComponent(typeof(setDressingObjectController));
			Array.Resize<GameObject>(ref setDressingController.setDressingParts, setDressingController.setDressingParts.Length + 1);
			setDressingController.setDressingParts[setDressingController.setDressingParts.Length - 1] = gameObject;
			Array.Resize<setDressingObjectController>(ref setDressingController.setDressingControllers, setDressingController.setDressingControllers.Length + 1);
			setDressingController.setDressingControllers[setDressingController.setDressingControllers.Length - 1] = setDressingObjectController;
			gameObject.transform.parent = setDressingController.setDressingParent.transform;
			// Each part is turned to face along the track; only the y angle is changed.
			float z = setDressingController.rotationY;
			Quaternion localRotation = gameObject.transform.localRotation;
			Vector3 vector = localRotation.eulerAngles;
			vector.y = z;
			localRotation.eulerAngles = vector;
			gameObject.transform.localRotation = localRotation;
		}
		UnityEngine.Object.Destroy(setDressingController.setDressingPrefab);
		setDressingController.resetAllParts();
	}
	/// <summary>
	/// Lays the parts end to end from z 0, one terrainLength apart, and restarts the ring at part
	/// 0.
	/// </summary>
	public static void resetAllParts()
	{
		int num = (int)0;
		GameObject[] array = setDressingController.setDressingParts;
		int num2 = array.Length;
		for(; ; )
		{
			num2--;
			if(num2 < 0)
			{
				break;
			}
			float num3 = (float)num * setDressingController.terrainLength;
			array[num].transform.localPosition = new Vector3((float)0, -coreController.groundOffset, num3);
			setDressingController.setDressingControllers[num].manageSetDressing();
			num++;
		}
		setDressingController.currentPart = (int)0;
		setDressingController.numPartsPlaced = setDressingController.setDressingParts.Length;
	}
	/// <summary>
	/// The oldest part jumps to the next free slot at the front; currentPart cycles through the
	/// parts as a ring.
	/// </summary>
	public static void replaceOldestPart()
	{
		GameObject gameObject = setDressingController.setDressingParts[setDressingController.currentPart];
		float num = (float)setDressingController.numPartsPlaced * setDressingController.terrainLength;
		gameObject.transform.localPosition = new Vector3((float)0, -coreController.groundOffset, num);
		setDressingController.setDressingControllers[setDressingController.currentPart].manageSetDressing();
		setDressingController.currentPart++;
		setDressingController.numPartsPlaced++;
		if(setDressingController.currentPart == setDressingController.setDressingParts.Length)
		{
			setDressingController.currentPart = (int)0;
		}
	}
}
