using UnityEngine;

[System.Serializable]
public class swrvePrefabInitializer : MonoBehaviour
{
	public GameObject swrvePrefabAndroid;
	public GameObject swrvePrefabiOS;

	public virtual void Awake ()
	{
		// Both prefabs stay off in the editor; on devices the running platform's prefab is enabled.
		if(Application.isEditor)
		{
			// Do not init anything within the UnityEditor
			swrvePrefabAndroid.SetActive(false);
			swrvePrefabiOS.SetActive(false);
		}
		else
		{ // If not running in the Editor...
			swrvePrefabiOS.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
			swrvePrefabAndroid.SetActive(Application.platform != RuntimePlatform.IPhonePlayer);	
		}
	}
}
