/*
 * Schedules a premium-upgrade interstitial after a random delay, and handles the callbacks of the
 * interstitials for premium purchase, score sharing and leaderboard submission. All state is
 * static: triggerAd arms a timer, and the Update of an instance in the scene checks it against
 * Time.timeSinceLevelLoad. showAd pauses the game and hands three callbacks (reject, accept,
 * shown) to interstitialGuiController. Rejecting the ad, or completing a purchase during gameplay,
 * unpauses it again through togglePause. setup must run before a share so that
 * shareScreenshotFilename holds the path under coreController.dataPath.
 */
using UnityEngine;

[System.Serializable]
public class interstitialController : MonoBehaviour
{
	public static float adTriggerDelayTime;
	/// <summary>
	/// Bounds in hundredths of a second: triggerAd multiplies the random pick by .01, so (100,300)
	/// gives a delay of 1 to 3 seconds, and the default (0,0) shows the ad on the next Update.
	/// </summary>
	public static Vector2 adTriggerDelayTimeVariance = new Vector2(0,0);
	public static float adTriggerStartTime;
	public static bool adTriggerActive;

	public static float premiumTimeoutDuration = 1f;
	public static float premiumTimeoutStartTime;
	public static bool purchaseTriggered;

	public static string shareScreenshotName = "flappy3D.png";
	public static string shareScreenshotFilename;

	/// <summary>
	/// Static fields keep their values across scene loads, so each new instance clears both flags
	/// here.
	/// </summary>
	public void Awake(){
		adTriggerActive = false;
		purchaseTriggered = false;
	}

	public void Update(){
		// Clearing the flag before showAd limits each triggerAd call to one ad. The check only
		// runs while an instance of this component is in the scene.
		if(adTriggerActive && (((adTriggerStartTime+adTriggerDelayTime)-Time.timeSinceLevelLoad) <= 0)){
			adTriggerActive = false;
			showAd();
		}
	}

	public static void setup(){
		shareScreenshotFilename = coreController.dataPath + "/" + shareScreenshotName;
	}

	public static void triggerAd(){
		adTriggerDelayTime = (Random.Range(adTriggerDelayTimeVariance[0], adTriggerDelayTimeVariance[1]) * .01f);
		adTriggerStartTime = Time.timeSinceLevelLoad;
		adTriggerActive = true;
	}

	public static void adShowComplete(){
	}

	public static void showAd(){
		coreController.togglePause();
		interstitialGuiController.showInterstitial(interstitialCaption.DOUBLE_SCORE, .25f, adBypass, purchasePremium, adShowComplete);
		analytics.trackEvent("premium_ad_shown", adTriggerDelayTime, "");
	}
	public static void adBypass(){
		coreController.togglePause();
		analytics.trackEvent("premium_ad_rejected", -1, "");
	}





	public static void purchasePremium(){
		if(purchaseTriggered){ return; }
		analytics.trackEvent("premium_ad_click", -1, "");
		// In the editor the purchase completes at once. On a device, purchaseComplete is passed to
		// IAPController as its callback.
		if(Application.isEditor){ 
			purchaseComplete();
		}else{
			IAPController.purchasePremium(purchaseComplete);
		}
	}
	public static void purchaseComplete(){
		premiumController.wasSuccessfullyPurchased();
		interstitialGuiController.closeInterstitial();
		purchaseTriggered = false;
		analytics.trackEvent("premium_ad_success", -1, "");
		analytics.trackEvent("iap:success", -1, "");
		// Unpauses only during gameplay, undoing the pause that showAd applied.
		if(coreController.gameplayActive){ coreController.togglePause(); }
	}






	public static void showLeaderboardComplete(){
	}
	public static void showWorldRecord(){
		interstitialGuiController.showInterstitial(interstitialCaption.WORLD_RECORD, .4f, ignoreLeaderboard, processLeaderboard, showLeaderboardComplete);
	}
	public static void showLeaderboardAccept(){
		interstitialGuiController.showInterstitial(interstitialCaption.WORLD_RECORD, .4f, ignoreLeaderboard, processLeaderboard, showLeaderboardComplete);

	}
	public static void showSuccessInterstitial(int successType){
		audioController.playPositiveFail();
		interstitialGuiController.showInterstitial(interstitialCaption.WORLD_RECORD, .4f, ignoreShareScreen, shareScoreCB, shareScreenVisible);
		analytics.trackEvent("success_shown_"+successType, -1, "");
	}
	public static void shareScreenVisible(){ 
		// Saves the screenshot under shareScreenshotName once the share screen is shown.
		// shareScoreCB later passes shareScreenshotFilename, the path built by setup, to the
		// Android share sheet.
		Application.CaptureScreenshot(shareScreenshotName);
		facebookController.logScore(coreController.numPassedBest);
	}
	public static void ignoreShareScreen(){ print("The player decided not to share their score"); }
	public static void shareScoreCB(){
		print("Showing share");
		string txt = localize.getShareText();
		string title = localize.getShareTitle();

				if(coreController.isIos){
				}else{
					AndroidShare.show(txt, shareScreenshotFilename, title);
				}
		analytics.trackEvent("share_clicked", -1, "");

				WWW www = new WWW("http://share.example/f3d?f=shareActive");
	}



	public static void ignoreLeaderboard(){
		print("Leaderboard rejected");
		analytics.trackEvent("leaderboard_rejected", -1, "");
	}
	
	public static void processLeaderboard(){
		string hsh = scoreHash.getApiSecret(coreController.numPassed);
		// The callback gets an object array: item 0 is the success flag and item 1 the message.
		dataController.submitHighScore(coreController.numPassed, interstitialGuiController.nameInput, interstitialGuiController.emailInput, hsh, new ratingController.callbackWrapper(args => { leaderboardSubmissionResults((bool)args[0], (string)args[1]); return null; }));
		analytics.trackEvent("leaderboard_submitted", -1, interstitialGuiController.nameInput);
	}
	/// <summary>
	/// Closes the interstitial only on success. On failure it stays open and the message is logged
	/// and tracked.
	/// </summary>
	public static void leaderboardSubmissionResults(bool wasSuccessful, string msg){
		if(wasSuccessful){
			interstitialGuiController.closeInterstitial();
		    analytics.trackEvent("leaderboard_success", -1, "");
		}else{
			print("THERE WAS AN ERROR");
			print(msg);
			analytics.trackEvent("leaderboard_error", -1, msg);
		}
	}
}
