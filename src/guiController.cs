/*
 * Builds and drives the on-screen interface. It sizes and places the menu layers to fill the
 * camera view at fixed depths, wires touch handlers for the mute, pause, info, item and backing
 * taps, and advances three independent animations each frame. Awake copies the inspector
 * references into static fields, and setup must run after it because setupCameraMath computes the
 * view sizes that every later scale and position uses. setFade and manageFadeFlag fade a
 * full-screen flag and then invoke a callback. showGui and hideGui cross-fade the menu through
 * setGuiFadeTime, and updateHandednessButtons slides the two corner buttons between sides.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class guiController : MonoBehaviour
{
	/// <summary>
	/// Inspector-assigned references. Awake copies each into the static field of the same name
	/// without the underscore, so the static methods can reach them.
	/// </summary>
	public GameObject _pipeCounterGeom;
	public GameObject _pauseInfoGui;
	public GameObject _muteGui;
	public GameObject _guiTopLevel;
	public GameObject _fadeFlag;
	public GameObject _backingFlag;
	public GameObject _tapGraphic;
	public GameObject _itemButton;
	public Transform _continueControllerTransform;
	
	public GameObject _hearIcon;
	public TextMesh _heartText;
	public GameObject _diamondIcon;
	public TextMesh _diamondText;
	
	[System.NonSerialized]
	public static GameObject heartIcon;
	[System.NonSerialized]
	public static TextMesh heartText;
	[System.NonSerialized]
	public static GameObject diamondIcon;
	[System.NonSerialized]
	public static TextMesh diamondText;
	
	public GameObject _buttonTriggerAvol;
	public GameObject _buttonTriggerBvol;
	public GameObject _buttonTriggerAinfoPause;
	public GameObject _buttonTriggerBinfoPause;
	
	[System.NonSerialized]
	public static GameObject buttonTriggerAvol;
	[System.NonSerialized]
	public static GameObject buttonTriggerBvol;
	[System.NonSerialized]
	public static GameObject buttonTriggerAinfoPause;
	[System.NonSerialized]
	public static GameObject buttonTriggerBinfoPause;
	[System.NonSerialized]
	public static GameObject tapGraphic;
	
	[System.NonSerialized]
	public static GameObject itemButton;
	
	[System.NonSerialized]
	public static Transform continueControllerTransform;

	[System.NonSerialized]
	public static GameObject pipeCounterGeom;
	/// <summary>
	/// Distances along z at which each full-screen layer is placed; setupCameraMath turns each one
	/// into a width and height that fill the view at that distance.
	/// </summary>
	[System.NonSerialized]
	public static float vignetteDepth = 1f;

	[System.NonSerialized]
	public static float backingFlagDepth = 0.9f;
	[System.NonSerialized]
	public static float guiDepth = 0.7f;
	[System.NonSerialized]
	public static float interstitialDepth = 0.6f;
	[System.NonSerialized]
	public static float fadeFlagDepth = 0.4f;
	/// <summary>
	/// Alpha of the backing flag when the menu is fully shown; setGuiFadeTime scales it by the fade
	/// value.
	/// </summary>
	[System.NonSerialized]
	public static float backingGuiOpacity = 0.35f;
	/// <summary>
	/// Seconds that one menu show or hide transition takes in manageGuiTransition.
	/// </summary>
	[System.NonSerialized]
	public static float guiFadeDuration = 0.4f;
	
	[System.NonSerialized]
	public static GameObject pauseInfoGui;
	[System.NonSerialized]
	public static GameObject muteGui;
	[System.NonSerialized]
	public static GameObject guiTopLevel;
	[System.NonSerialized]
	public static GameObject fadeFlag;
	[System.NonSerialized]
	public static GameObject backingFlag;
	[System.NonSerialized]
	public static float guiHeight;
	[System.NonSerialized]
	public static float guiWidth;
	[System.NonSerialized]
	public static float fadeFlagHeight;
	[System.NonSerialized]
	public static float fadeFlagWidth;
	[System.NonSerialized]
	public static float backingFlagHeight;
	[System.NonSerialized]
	public static float backingFlagWidth;
	[System.NonSerialized]
	public static float interstitialHeight;
	[System.NonSerialized]
	public static float interstitialWidth;
	[System.NonSerialized]
	public static float fadeDuration;
	[System.NonSerialized]
	public static float fadeStartTime;
	/// <summary>
	/// Fade-flag animation state, set by setFade and advanced by manageFadeFlag while fadeActive is
	/// true. fadeLastOpacity holds the current alpha, so a new fade starts wherever the previous
	/// one stopped.
	/// </summary>
	[System.NonSerialized]
	public static bool fadeActive;
	[System.NonSerialized]
	public static ICallable fadeCallback;
	[System.NonSerialized]
	public static float fadeStartOpacity;
	[System.NonSerialized]
	public static float fadeEndOpacity;
	[System.NonSerialized]
	public static float fadeLastOpacity;
	[System.NonSerialized]
	public static float fadeTime;
	
	/// <summary>
	/// Becomes true as soon as showGui is called and false as soon as hideGui is called, not when
	/// the fade finishes.
	/// </summary>
	[System.NonSerialized]
	public static bool guiVisible;
	
	[System.NonSerialized]
	public static float guiPadding;
	[System.NonSerialized]
	public static float buttonSize;
	[System.NonSerialized]
	public static float pipeCounterSize;
	
	// interface
	[System.NonSerialized]
	public static flipButtonController muteButtonController;
	[System.NonSerialized]
	public static flipButtonController pauseInfoButtonController;
	
	/// <summary>
	/// Menu cross-fade state; guiFadeLastVal holds the last applied value, so showGui and hideGui
	/// start from it without a jump.
	/// </summary>
	[System.NonSerialized]
	public static bool guiFadeActive;
	[System.NonSerialized]
	public static float guiFadeStartTime;
	[System.NonSerialized]
	public static float guiFadeStartVal;
	[System.NonSerialized]
	public static float guiFadeEndVal;
	[System.NonSerialized]
	public static float guiFadeLastVal;
	[System.NonSerialized]
	public static Color highlightColor = new Color(0.3764706f,0.7882353f,1f,1);
	
	
	/// <summary>
	/// Bottom-corner positions computed by setupButtons, used both for the initial layout and as
	/// the end points of the handedness slide.
	/// </summary>
	[System.NonSerialized]
	public static Vector3 leftButtonPos;
	[System.NonSerialized]
	public static Vector3 rightButtonPos;
	[System.NonSerialized]
	public static bool handednessUpdating;
	/// <summary>
	/// Seconds the handedness slide takes.
	/// </summary>
	[System.NonSerialized]
	public static float handednessUpdatateDuration = 1;
	[System.NonSerialized]
	public static float handednessUpdatateStartTime;

	/// <summary>
	/// View size at vignetteDepth, handed to continueController by setup.
	/// </summary>
	[System.NonSerialized]
	public static float cntBckHeight;
	[System.NonSerialized]
	public static float cntBckWidth;

	[System.NonSerialized]
	public static int askEveryCount; //how many more times until we ask again...
	[System.NonSerialized]
	public static int askEvery = 5;  //how often, in total plays, we ask
	[System.NonSerialized]
	public static bool showRatingScreen ;          //does the user want to see the thing?
	

	//###################################################################################}
	//####     SCRIPT DEFAULTS						    ###################################} {
	
	public void Awake(){
		// defaults
		pipeCounterGeom = this._pipeCounterGeom;
		// The statics are filled here so that setup and every other static method can use them
		// once this component has woken.
		pauseInfoGui = this._pauseInfoGui;
		muteGui = this._muteGui;
		fadeFlag = this._fadeFlag;
		backingFlag = this._backingFlag;
		guiTopLevel = this._guiTopLevel;
		buttonTriggerAvol = this._buttonTriggerAvol;
		buttonTriggerBvol = this._buttonTriggerBvol;
		buttonTriggerAinfoPause = this._buttonTriggerAinfoPause;
		buttonTriggerBinfoPause = this._buttonTriggerBinfoPause;
		tapGraphic = this._tapGraphic;
		itemButton = this._itemButton;
		
		continueControllerTransform = this._continueControllerTransform;
		
		heartIcon = this._hearIcon;
		heartText = this._heartText;
		diamondIcon = this._diamondIcon;
		diamondText = this._diamondText;

		// Flip-button components of the mute and pause-info objects; setupButtons and
		// setGuiFadeTime call through them.
		muteButtonController = (flipButtonController)muteGui.GetComponent(typeof(flipButtonController));
		pauseInfoButtonController = (flipButtonController)pauseInfoGui.GetComponent(typeof(flipButtonController));

		fadeActive = false;
		guiFadeActive = false;
		fadeLastOpacity= 1;
		// The fade flag starts fully opaque with fadeLastOpacity at 1, so the first fadeIn
		// animates alpha from 1 down to 0.
		setFlagOpacity(1);
		// The rating counter restarts at 0 each time this component wakes.
		askEveryCount = 0;
		guiVisible = true;

	}
	
	public void Update()
	{
		// Each animation advances only while its flag is set, and each manage method clears its
		// own flag when it finishes.
		if(fadeActive)
		{
			manageFadeFlag();
		}
		
		if(guiFadeActive)
		{
			manageGuiTransition();
		}
		
		if(handednessUpdating)
		{
			manageHandednessTransition();
		}
	}


	//##################################################################################}
	//####     FUNCTIONS of GUI CONTROLLER ##############################################} {

	public static void setup()
	{
		// Must come first, because every size used below is derived from the view dimensions
		// computed here.
		setupCameraMath();

		backingFlag.transform.localScale = new Vector3(backingFlagWidth, backingFlagHeight, 1);
		fadeFlag.transform.localScale = new Vector3(fadeFlagWidth, fadeFlagHeight, 1);
		setupButtons();

		scoreboardController.setup(guiWidth, guiHeight, pipeCounterSize, buttonSize, guiPadding, guiDepth);
		interstitialGuiController.setup(interstitialWidth, interstitialHeight, interstitialDepth);
		storeController.setup(interstitialWidth, interstitialHeight, interstitialDepth);
		
		continueControllerTransform.localPosition = new Vector3(0, 0, guiDepth);
		continueController.setup(guiWidth, guiHeight, guiDepth, cntBckWidth, cntBckHeight, vignetteDepth);
		// Forced to 0 so that the full menu, not just the tap graphic, starts transparent.
		setGuiFadeTime(0, true);
	}
	
	public static void setupButtons()
	{
		// All sizes are fractions of the view width; for example, with guiWidth 1 the padding is
		// 0.03, buttons are 0.1 and the pipe counter is 0.4.
		guiPadding = guiWidth*0.03f;
		buttonSize = guiWidth*0.1f;
		pipeCounterSize = guiWidth*0.4f;
		float tapGraphicSize = guiWidth*0.29f;
		
		
		pauseInfoGui.transform.localScale = new Vector3(buttonSize, buttonSize, 1);
		muteGui.transform.localScale = new Vector3(buttonSize, buttonSize, 1);
		pipeCounterGeom.transform.localScale = new Vector3(pipeCounterSize, pipeCounterSize, pipeCounterSize);

		// The button row sits one half-button plus padding above the bottom edge. With guiWidth 1
		// and guiHeight 1.6 that gives y = -0.8 + 0.05 + 0.03 = -0.72, and x = ±0.42 for the two
		// corners.
		float buttonsY = -(guiHeight*0.5f) + buttonSize*0.5f + guiPadding;
		leftButtonPos = new Vector3(-(guiWidth*0.5f) + buttonSize*0.5f + guiPadding, buttonsY, 0);
		rightButtonPos = new Vector3((guiWidth*0.5f - buttonSize*0.5f - guiPadding), buttonsY, 0);
		// The pipe counter sits near the top edge: with the same sizes, y = 0.8 - 0.06 - 0.06 =
		// 0.68. The heart and diamond icons share this y.
		float pipeCounterY = (guiHeight*0.5f) - (pipeCounterSize*0.15f) - (guiPadding*2);
		
		pipeCounterGeom.transform.localPosition = new Vector3(0, pipeCounterY, 0);
		
		// Touch handlers: the A volume trigger unmutes, B mutes, and a tap on the backing flag
		// goes to backingFlagCB.
		touchTracker.onTouchStart(guiController.buttonTriggerAvol, unMuteGame);
		touchTracker.onTouchStart(guiController.buttonTriggerBvol, muteGame);
		touchTracker.onTouchStart(guiController.itemButton, manageItemButtonCB);
		
		touchTracker.onTouchStart(guiController.buttonTriggerAinfoPause, managePauseInfoCB);
		touchTracker.onTouchStart(guiController.buttonTriggerBinfoPause, managePausePauseCB);
		
		touchTracker.onTouchStart(guiController.backingFlag, backingFlagCB);
		
		tapGraphic.transform.localScale = new Vector3(tapGraphicSize, tapGraphicSize, tapGraphicSize);
		tapGraphic.transform.localPosition = new Vector3(0, -(guiHeight*0.2f), 0);
		
		itemButton.transform.localPosition = new Vector3(0, buttonsY, 0);
		itemButton.transform.localScale = new Vector3(buttonSize*4, buttonSize, buttonSize);
		// The item button starts fully transparent and inactive; setGuiFadeTime raises its alpha
		// and setActiveState enables it.
		itemButton.renderer.material.color = new Color(1,1,1,0);
		
		// Hearts and diamonds!
		float heartsDiamondsSize = guiWidth*0.08f;
		// The diamond icon is drawn 1.2 times the size of the heart icon. The icons sit against
		// the left and right edges, with their labels just inside them.
		float heartsDiamondsTextSize = guiWidth*0.011f;
		float diamondsSizeMultiplier = 1.2f;
		
		heartIcon.transform.localScale = new Vector3(heartsDiamondsSize, heartsDiamondsSize, heartsDiamondsSize);
		diamondIcon.transform.localScale = new Vector3(heartsDiamondsSize * diamondsSizeMultiplier, heartsDiamondsSize * diamondsSizeMultiplier, heartsDiamondsSize * diamondsSizeMultiplier);
		heartText.transform.localScale = new Vector3(heartsDiamondsTextSize, heartsDiamondsTextSize, heartsDiamondsTextSize);
		diamondText.transform.localScale = new Vector3(heartsDiamondsTextSize, heartsDiamondsTextSize, heartsDiamondsTextSize);
		
		heartIcon.transform.localPosition = new Vector3(-(guiWidth*0.5f)+(heartsDiamondsSize*0.5f) + guiPadding, pipeCounterY, 0);
		diamondIcon.transform.localPosition = new Vector3(guiWidth*0.5f-(heartsDiamondsSize*0.5f) - guiPadding, pipeCounterY, 0);
		
		heartText.transform.localPosition = new Vector3(-(guiWidth*0.5f)+(heartsDiamondsSize)+guiPadding*1.5f, pipeCounterY, 0);
		diamondText.transform.localPosition = new Vector3(guiWidth*0.5f-(heartsDiamondsSize)- guiPadding*1.2f, pipeCounterY, 0);
		
		// positing buttons
		if(coreController.handedness == 0)
		{
			// Handedness 0 puts pause/info at the bottom right and mute at the bottom left; any
			// other value mirrors them.
			pauseInfoGui.transform.localPosition = rightButtonPos;
			muteGui.transform.localPosition = leftButtonPos;
		} else {
			pauseInfoGui.transform.localPosition = leftButtonPos;
			muteGui.transform.localPosition = rightButtonPos;
		}
		
		// The mute button shows side 0 when muteState is 0 and side 1 otherwise, with no
		// animation.
		if(coreController.muteState == 0) {
			muteButtonController.showSide(0, false);
		} else {
			muteButtonController.showSide(1, false);
		}
		
		itemButton.SetActive(false);
	}
	
	public static void manageItemButtonCB(){
		// Opens the store only while neither the rating view nor the continue view is on screen.
		if(ratingController.isVisible){
			return;
		}
		
		if (continueController.isVisible){
			return;
		} 
		storeController.show();
	}
	
	public static void adShowComplete(){
	}
	
	public static void adClosed(){
	}
	
	public static void managePauseInfoCB ()
	{
		// Ignored while an interstitial is visible; otherwise opens an external web page and logs
		// an analytics event.
		if(interstitialGuiController.interstitialVisible){
			return;
		} else {
			Application.OpenURL("http://www.dorbetix.com/flappy3d");
			analytics.trackEvent("info_button_clicked", -1, string.Empty);
		}
	}
	
	public static void muteGame (){
		// Taps during an interstitial are ignored; otherwise mute state 1 is stored through
		// coreController and the button flips to side 1 with animation.
		if(interstitialGuiController.interstitialVisible){
			return;
		}
			coreController.manageMute(1, true);
			muteButtonController.showSide(1, true);
	}
	
	public static void unMuteGame (){
		// Mirror of muteGame, using state 0 and side 0.
		if(interstitialGuiController.interstitialVisible){
			return;
		}
			coreController.manageMute(0, true);
			muteButtonController.showSide(0, true);
	}
	
	public static void managePausePauseCB ()
	{
		// Toggles pause through coreController unless an interstitial is visible.
		if(interstitialGuiController.interstitialVisible){
			return;
		} else {
			coreController.togglePause();
		}
	}
	
	
	public static void backingFlagCB(){
		// A tap on the backing hides the menu only when the menu is shown and no rating prompt is
		// either visible or queued by guiPrepForShow.
		if(!guiVisible){ return; }
		if(ratingController.isVisible)
		{
			return;
		}
		if (showRatingScreen)
		{
			return;
		}
		hideGui();
	}
	
	/**************************************************************/
	/*** CAMERA MATH **********************************************/
	/**************************************************************/
	
	public static void setupCameraMath (){
		// The view height at distance d is 2·d·tan(fov/2), and the width is that height times the
		// camera aspect. With a 60-degree field of view and guiDepth 0.7, the height is 1.4 ×
		// 0.577 ≈ 0.81. The same formula is applied at every layer depth.
		guiHeight = 2.0f * guiDepth * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		guiWidth = guiHeight * Camera.main.aspect;		
		backingFlagHeight = 2.0f * backingFlagDepth * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		backingFlagWidth = backingFlagHeight * Camera.main.aspect;
		fadeFlagHeight = 2.0f * fadeFlagDepth * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		fadeFlagWidth = fadeFlagHeight * Camera.main.aspect;
		interstitialHeight = 2.0f * interstitialDepth * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		interstitialWidth = interstitialHeight * Camera.main.aspect;
		
		
		
		// Position GUI
		guiTopLevel.transform.localPosition = new Vector3(0, 0, guiDepth);
		// Each layer is moved out to its own depth, so that the size computed for it fills the
		// view there.
		backingFlag.transform.localPosition = new Vector3(0, 0, backingFlagDepth);
		fadeFlag.transform.localPosition = new Vector3(0, 0, fadeFlagDepth);
		
		cntBckHeight = 2.0f * vignetteDepth * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		cntBckWidth = cntBckHeight * Camera.main.aspect;
	}

	// CANVAS FADING CONTROLLERS
	
	public static void fadeIn(float duration, ICallable callback){
		// Fading in drives the flag alpha to 0, revealing what is behind it; fadeOut drives it to
		// 1.
		setFade(0, duration, callback);
	}
	
	public static void fadeIn(float duration, System.Action callback){
		// Wraps a plain delegate so that it can be stored as the ICallable callback.
		fadeIn(duration, new touchTracker.ActionCallable(callback));
	}
	
	public static void fadeOut(float duration, ICallable callback){
		setFade(1, duration, callback);
	}
	
	public static void setFade(float finalOpacity, float duration, ICallable callback){
		// Starts from the last applied alpha, so interrupting a running fade continues from the
		// current value.
		fadeStartOpacity = fadeLastOpacity;
		fadeEndOpacity = finalOpacity;
		fadeActive = true;
		fadeStartTime = Time.timeSinceLevelLoad;
		fadeDuration = duration;
		
		fadeCallback = callback;
	}
	
	// update this in update
	public static void manageFadeFlag(){
		// SmoothStep clamps its progress argument, so alpha holds at the target once the elapsed
		// time passes fadeDuration. For example, 0.25 s into a 0.5 s fade gives progress 0.5 and
		// an alpha halfway between start and end.
		fadeLastOpacity = Mathf.SmoothStep(fadeStartOpacity, fadeEndOpacity, (Time.timeSinceLevelLoad-fadeStartTime)/fadeDuration);
		fadeTime = Mathf.Clamp01(Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad-fadeStartTime)/fadeDuration));
		setFlagOpacity(fadeLastOpacity);
		// The callback runs once per fade, on the frame progress reaches 1. fadeActive is cleared
		// first, so the callback may start another fade.
		if(fadeTime >= 1){
			fadeActive = false;
			fadeCallback.Call(new object[0]);
		}
	}
	
	public static void setFlagOpacity(float opacity){
		// The material color is read, changed in alpha only and written back, because Color is a
		// value type.
		var col = fadeFlag.renderer.material.color;
		col.a = opacity;
		fadeFlag.renderer.material.color = col;
	}
	
	
	
	// GUI controllers
	public static void showGui(){
		// showGui activates the menu objects at once through guiPrepForShow. hideGui leaves them
		// active until guiHidden runs at the end of the fade.
		guiFadeActive = true;
		guiFadeStartTime = Time.timeSinceLevelLoad;
		guiFadeStartVal = guiFadeLastVal;
		guiFadeEndVal = 1;
		
		guiVisible = true;
		
		guiPrepForShow();
	}
	
	public static void hideGui(){
		guiFadeActive = true;
		guiFadeStartTime = Time.timeSinceLevelLoad;
		guiFadeStartVal = guiFadeLastVal;
		guiFadeEndVal = 0;
		
		guiVisible = false;
	}
	
	// update this in update!
	public static void manageGuiTransition(){
		// t is the eased value between the start and end fade values, while clampT is the eased
		// progress of time alone; the transition ends when clampT reaches 1.
		float t = Mathf.Clamp01(Mathf.SmoothStep(guiFadeStartVal, guiFadeEndVal, (Time.timeSinceLevelLoad-guiFadeStartTime)/guiFadeDuration));
		float clampT = Mathf.Clamp01(Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad-guiFadeStartTime)/guiFadeDuration));
		setGuiFadeTime(t, false);
		if(clampT >= 1){ 
			// The end state is judged from the final value: 0.2 or below counts as hidden, and 0.9
			// or above counts as shown.
			if(t <= 0.2f){
				guiHidden();
			}
			
			if(t >= 0.9f){
				guiShown();
			}
			guiFadeActive = false;
		}
	}
	
	public static void guiHidden(){
		// Hiding deactivates the backing, the volume triggers and the item button, so they stop
		// receiving taps.
		setActiveState(false);
		scoreboardController.guiHidden();
	}
	
	public static void guiShown(){
		scoreboardController.guiShown();
		// Sets two calculateFPS flags each time the menu finishes showing.
		calculateFPS.checkPipeGeomCall = true;
		calculateFPS.checkFPSCall = true;
	}
	
	public static void guiPrepForShow(){
		setActiveState(true);
		
		// showRatingScreen is recomputed on every show, so it stays true for only that one show.
		showRatingScreen = false;
		
		// check user data... if they've rated their app... main menu.... showRate == false
		// assume they haven't just yet
		if(coreController.playerAlreadyRated){
			showRatingScreen = false;
		} else if(coreController.numTotalGames >= 5){
			// only ask after 5 games..
			// ask every logic
			
			askEveryCount ++;
		
			// Once the player has 5 or more total games and has not rated, every show increments
			// the counter and every fifth show asks. Counts 1 to 4 skip; count 5 sets the flag and
			// resets the counter to 0.
			if(askEveryCount >= askEvery){
				showRatingScreen = true;
				askEveryCount = 0;
			}
		}
		
		if(showRatingScreen){
			// The scoreboard is told 1 when the rating screen is due and 0 otherwise.
			scoreboardController.guiPrepForShow(1);
		} else {
			scoreboardController.guiPrepForShow(0);
		}
	}
	
	public static void setActiveState(bool isActive){
		// Only the backing, the two volume triggers and the item button are toggled here; the
		// pause-info and mute objects are left as they are.
		backingFlag.SetActive(isActive);
		buttonTriggerAvol.SetActive(isActive);
		buttonTriggerBvol.SetActive(isActive);
		itemButton.SetActive(isActive);
	}
	
	// setGuiFadeTime
	public static void setGuiFadeTime(float t, bool forceDisplay){
		// Before the first game of a session, unless forced, only the tap hint fades, and only for
		// players with fewer than 20 total games; for other players it is hidden. The rest of the
		// menu keeps whatever alpha it had.
		if(coreController.numGamesThisSession < 1 && !forceDisplay){
			if(coreController.numTotalGames < 20){
				float tgOpacity = Mathf.Lerp(0, 1, t);
				var col1 = tapGraphic.renderer.material.color;
				col1.a = tgOpacity;
				tapGraphic.renderer.material.color = col1;
				
			} else {
				var col1 = tapGraphic.renderer.material.color;
				col1.a = 0;
				tapGraphic.renderer.material.color = col1;
			}
			guiFadeLastVal = t;
			
		} else {
			// backing graphic
			float newBackingOpacity = Mathf.Lerp(0, backingGuiOpacity, t);
			var col3 = backingFlag.renderer.material.color;
			col3.a = newBackingOpacity;
			backingFlag.renderer.material.color = col3;
			
			// mute
			float newMuteOpacity = Mathf.Lerp(0, 1, t);
			var col4 = buttonTriggerAvol.renderer.material.color;
			col4.a = newMuteOpacity;
			buttonTriggerAvol.renderer.material.color = col4;
			
			float newPauseOpacity = Mathf.Lerp(0, 1, t);
			var col5 = buttonTriggerBvol.renderer.material.color;
			col5.a = newPauseOpacity;
			buttonTriggerBvol.renderer.material.color = col5;
			
			float tgOpacity = 0;
			var col6 = tapGraphic.renderer.material.color;
			col6.a = tgOpacity;
			tapGraphic.renderer.material.color = col6;
			
			scoreboardController.setGuiFadeTime(t);
			pauseInfoButtonController.setAnimationState(1-t);
			
			// item
			float newInfoItemOpacity = Mathf.Lerp(0, 1, t);
			var col7 = itemButton.renderer.material.color;
			col7.a = newInfoItemOpacity;
			itemButton.renderer.material.color = col7;
			
			guiFadeLastVal = t;
		}
	}
	
	// HANDEDNESS
	public static void updateHandednessButtons(){
		// Calls made while a slide is running are ignored, so each slide finishes before another
		// can start.
		if(handednessUpdating){ return; }
		handednessUpdating = true;
		handednessUpdatateStartTime = Time.timeSinceLevelLoad;
	}
	
	public static void manageHandednessTransition(){
		// Eased progress over handednessUpdatateDuration seconds, clamped to 0..1.
		float t = Mathf.Clamp01(Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad-handednessUpdatateStartTime)/handednessUpdatateDuration));
		
		float mute;
		float pause;
		
		// Each button slides from the opposite corner to the layout setupButtons uses for the
		// current handedness; with handedness 0, pause/info ends at the right and mute at the
		// left.
		if(coreController.handedness == 0){
			mute = Mathf.Lerp(leftButtonPos.x, rightButtonPos.x, t);
			pause = Mathf.Lerp(rightButtonPos.x, leftButtonPos.x, t);
		} else {
			mute = Mathf.Lerp(rightButtonPos.x, leftButtonPos.x, t);
			pause = Mathf.Lerp(leftButtonPos.x, rightButtonPos.x, t);
		}
		
		// Only x is interpolated; both corners share the same y and z.
		pauseInfoGui.transform.localPosition = new Vector3(mute, rightButtonPos.y, rightButtonPos.z);
		muteGui.transform.localPosition = new Vector3(pause, leftButtonPos.y, leftButtonPos.z);
		// Cleared at t = 1 so that Update stops calling this method.
		if(t >= 1){ handednessUpdating = false; }
	}
	
	
	
	
	public void Main ()
	{
	}

}
