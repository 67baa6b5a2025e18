/*
 * Passes share text, an image path and a subject to the static "share" method of a Java plugin
 * class through Unity's Android bridge. In the editor it only prints a notice.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AndroidShare : MonoBehaviour {
    public static AndroidJavaClass sharePluginClass;
    public static AndroidJavaClass unityPlayer;
	public static AndroidJavaObject currActivity;
	public static bool isSetup;
	
	public static void show(string shareText, string shareImagePath, string shareWindowSubject) {
		if (Application.isEditor){
			print("Android share activated, but only works on a proper Android device.");
		}
		else{
			// The Java handles are created on the first call and cached in statics for later
			// calls.
			if (!isSetup) {
				sharePluginClass = new AndroidJavaClass("com.dorbetix.tools.UnityShareImage");
				unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				currActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				if (sharePluginClass != null) {
					isSetup = true;
				}
			}
			sharePluginClass.CallStatic("share", shareText, shareImagePath, shareWindowSubject);
		}
	}
}
