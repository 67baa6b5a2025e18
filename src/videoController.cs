using UnityEngine;

[System.Serializable]
public class videoController : MonoBehaviour
{
	[System.NonSerialized] public static string adColonyZone;
	[System.NonSerialized] public static Boo.Lang.ICallable postVidCallback;
	/// <summary>
	/// Ad networks tried in order; "ac" is AdColony.
	/// </summary>
	[System.NonSerialized] public static string[] waterfallOrder;
	[System.NonSerialized] public static string[] waterfallOrderIOS = new string[]{"ac"};
	[System.NonSerialized] public static string[] waterfallOrderAndroid = new string[]{"ac"};

	public virtual void Awake()
	{
	}

	public static void setup()
	{
		// setup must run before showVideo, which reads waterfallOrder, and before any zone check.
		if(coreController.isIos) {waterfallOrder = waterfallOrderIOS;}
		else {waterfallOrder = waterfallOrderAndroid;}

		setupAdColony();
	}

	public static void setupAdColony()
	{
		// Callback is registered before Configure so a finished video always reaches
		// adColonyVideoComplete.
		AdColony.OnVideoFinished = adColonyVideoComplete;

		string aCId = null; // Set an AdColony app ID

		if(coreController.isIos)
		{
			aCId = "YOUR_ADCOLONY_IOS_APP_ID";
			adColonyZone = "YOUR_ADCOLONY_IOS_ZONE_ID";
		}
		else
		{
			aCId = "YOUR_ADCOLONY_ANDROID_APP_ID";
			adColonyZone = "YOUR_ADCOLONY_ANDROID_ZONE_ID";
		} // End if/else

		AdColony.Configure("version:1.0,store:google", aCId, new string[] {adColonyZone});
	}
	
	public static void adColonyVideoComplete(bool wasShown)
	{
		// Runs whether or not the video played, undoing the pause made in showAdColonyVideo.
		resumeAudio(); // resume audio when returning from playing videos

		if(wasShown)
		{
			// Requires showVideo to have stored a callback first; true means the video was
			// watched.
			postVidCallback.Call(new object[] {true});

			analytics.trackEvent("video_view_complete", -1, string.Empty);
		}

		else
		{
			postVidCallback.Call(new object[] {false});
		}
	}

	public static void showAdColonyVideo()
	{
		print("Showing AdColony video");
		suspendAudio(); // suspend audio when playing videos

		if(coreController.isIos)
		{
			AdColony.ShowVideoAd(adColonyZone);
		}
		else
		{
			// Android uses the rewarded (V4VC) call with its popup flag off; iOS uses the plain
			// video call.
			AdColony.ShowV4VC(false, adColonyZone);
		}
	}

	public static void showVideo(System.Action<bool> pvCB)
	{
		showVideo(new ratingController.callbackWrapper(args => { pvCB((bool)args[0]); return null; }));
	}

	public static void showVideo(Boo.Lang.ICallable pvCB)
	{
		print("Showing a video");

		// Stored before any availability check, so it is replaced even when no video ends up
		// showing.
		postVidCallback = pvCB;

		string ua;
		// First network with an available video wins; when none has one, nothing is shown and the
		// callback is not called.
		for(int i = 0, n = waterfallOrder.Length; i < n; i++) // for 0 to [video waterfall length]
		{
			ua = waterfallOrder[i];
			if(ua == "ac") // if this video network is up next..
			{
				if(AdColony.IsVideoAvailable(adColonyZone)) // if AdColony has video available..
				{
					showAdColonyVideo(); // show AdColony video
					break;
				} // End if AdColony video available..
				else
				{
					print("No video available");
				}
			} // End If up next..
		} // End For 0 to [video waterfall]
	}

	public static void suspendAudio()
	{
		AudioListener.pause = true;
	}

	public static void resumeAudio()
	{
		AudioListener.pause = false;
	}

	public static bool isVideoAvailable()
	{
		bool canShowVideo = false;
		if(AdColony.IsVideoAvailable(adColonyZone))
		{
			canShowVideo = true;
		}

		return canShowVideo;
	}
}
