/*
 * Runs one fade in or fade out at a time using static state that any script can start through show
 * or hide. Update calls manageAnimation while an animation is active. That eases a mix value
 * between its start and end over animationDuration seconds, passes it on to the scoreboard, and
 * calls the finish hook once the time is up.
 */
using UnityEngine;
		[System.Serializable]

public class sceneControllerTemplate : MonoBehaviour {
       public static float animationStartTime;
       public static float animationDuration = 0.5f;
       public static bool animationActive = false;
       public static float animationStart;
       public static float animationEnd;
       public static int animationType;
       //0 = show, 1 = hide;
       public static bool isVisible = false;

	
	public virtual void Awake () {
		// Static fields keep their values between scene loads, so the flags are cleared when the
		// component wakes.
		animationActive = false;
		isVisible = false;
	}
	public virtual void Update () {
 		if (animationActive) manageAnimation();
 	}
	public static void show () {
		animationStartTime = Time.timeSinceLevelLoad;
		animationActive = true;
		animationStart = 0;
		animationEnd = 1;
		animationType = 0;
		isVisible = true;
		prepForShow();
	}
	public static void hide () {
		print("Hide it");
		animationStartTime = Time.timeSinceLevelLoad;
		animationActive = true;
		animationStart = 1;
		animationEnd = 0;
		animationType = 1;
	}
	public static void manageAnimation () {
		// Elapsed time over duration is clamped by SmoothStep, so animate reaches 1 after 0.5
		// seconds. mixValue rises from 0 to 1 on show and falls from 1 to 0 on hide.
		var animate =Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animationStartTime) / animationDuration); 
		var mixValue = Mathf.SmoothStep(animationStart, animationEnd, (Time.timeSinceLevelLoad - animationStartTime) / animationDuration);
		
		manageAnimationState(mixValue);

		if (animate >= 1) {
			if (animationType == 0) guiShown();
			if (animationType == 1) guiHidden();
			animationActive = false;
		}
	}

	public static void setup () {
		print ("Setting up GUI");
	}
	public static void prepForShow () {
		print ("Prep for show");
	}
	public static void guiShown () {
		print("Shown");
	}
	public static void guiHidden () {
		print("Hidden");
		// Show marks the object visible at once, but hide only clears the flag here, after the
		// fade has finished.
		isVisible = false;
	}

	public static void manageAnimationState (float state) {
		// The scoreboard gets the inverse value, so a finished show sends 0 and a finished hide
		// sends 1.
		scoreboardController.setScoreTextFadeTime(1 - state);
	}

	public virtual void Main (){
	}
	
}
