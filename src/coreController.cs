/*
 * Runs the main game loop and holds its shared static state: each tap moves a character and scores
 * a point for every pipe it passes. Awake resets session state and loads saved stats from
 * PlayerPrefs, and Start calls setupGame to set up the other controllers. Update sends taps from
 * touchTracker to registerTap, and the first tap calls startGameplay, which picks a speed range
 * and starts the transition into play. failRequest pauses and shows the continue panel; endGame
 * records the run and sets playerDidFail, so the next tap resets the scene. Other classes read and
 * write these static fields directly.
 */
using System;
using UnityEngine;

public class coreController : MonoBehaviour {
	//VERSIONING
	public static float version = 1.8f;
	
	//GRAVITY
	public static float gravity = -20;
	public static float upwardsVelocity = 7;

	
	//FORWARD VELOCITY
	public static Vector2 forwardVelocityRange;
	
	/// <summary>
	/// Base forward speed ranges (x to y) for six difficulty tiers; setDifficulty picks one by best
	/// score and scales both ends into forwardVelocityRange.
	/// </summary>
	public static Vector2 forwardVelocityRange_1 = new Vector2(7,20);
	public static Vector2 forwardVelocityRange_2 = new Vector2(8,24);
	public static Vector2 forwardVelocityRange_3 = new Vector2(9,25);
	public static Vector2 forwardVelocityRange_4 = new Vector2(11,25);
	public static Vector2 forwardVelocityRange_5 = new Vector2(13,25);
	public static Vector2 forwardVelocityRange_6 = new Vector2(15,26);
	
	//GAMEPLAY VARS
	public static bool gameplayActive;
	/// <summary>
	/// numPassed counts pipes in the current run; numPassedBest is the best run, saved in
	/// PlayerPrefs and reloaded in Awake.
	/// </summary>
	public static int numPassed;
	public static int numPassedBest;
	/// <summary>
	/// Set by endGame; while true, registerTap resets the scene instead of starting a run.
	/// </summary>
	public static bool playerDidFail;
	
	//GAME SETTINGS
	public TextMesh _tmpCounter;
	/// <summary>
	/// Static copy of the inspector field, assigned in Awake, so static updateTmpCounter can reach
	/// it; it must not run before that Awake.
	/// </summary>
	public static TextMesh tmpCounter;
	
	public static float groundOffset = 6.0f;
	
	//GAME TRANSITIONS
	public static float transitionInDuration = 1.6f;
	public static float transitionOutDuration = 1.0f;
	/// <summary>
	/// Progress from 0 (out of gameplay) to 1 (fully in), eased by SmoothStep over
	/// transitionInDuration or transitionOutDuration seconds.
	/// </summary>
	public static float gameplayTransitionTime;
	public static bool gameplayTransitioning;
	public static float gameplayTransitionStartTime;
	public static bool transitioningIntoGameplay;

	
	//HANDEDNESS
	public static int handednessIter = 0;
	public static int handedness;
	public static int handednessMax = 10;
	/// <summary>
	/// The array is sized from handednessMax once, when the class is first set up, so changing
	/// handednessMax later does not resize it.
	/// </summary>
	public static int[] handednessSet = new int[handednessMax];
	
	//AD DATA
	public static int numGamesThisSession;
	public static int numTotalGames;
	/// <summary>
	/// Saved countdown of game starts left until the next interstitial; managePremiumInterstitial
	/// decrements it.
	/// </summary>
	public static int numGamesBeforeAd;

	//SOUND
	public static int muteState;

	//INTRO SCREEN
	public static bool fadedIn;
	public static float introTimeout = 0.25f;

	//PAUSE STATE
	public static int pauseState = 0;

	// DATA CONTROLLER
	public static float gameDuration;
	public static float gameStartTime;
	public static bool isWorldRecord;
	
	//PLATFORM VARS
	public static bool isIos;
	public static bool isAmazon;
	public static bool failRequestActive;
	
	public static string userID;
	public static bool setupComplete;
	public static string dataPath;

	//RATE DATA (uses PlayerPrefs) 
	public static int playerAlreadyRatedVal;
	public static bool playerAlreadyRated;
	
	/// <summary>
	/// Counts up only while unpaused (see Update) and is reset to the level time by startGameplay.
	/// </summary>
	public static float timeSinceGameStarted = 0.0f;
	
	public void Awake(){
		
		isIos = false;
		isAmazon = false;
		// isIos was just set false, so the model check always runs; a model name containing either
		// substring marks the device as Amazon.
		if(!isIos){
			String device = SystemInfo.deviceModel.ToLower();
			if(device.Contains("kindle") || device.Contains("amazon")) isAmazon = true;
		}
		
		gameplayActive = false;
		setupComplete = false;
		playerDidFail = false;
		tmpCounter = _tmpCounter;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so on first launch the best score, the
		// total games and the ad countdown all start at 0.
		numPassedBest = PlayerPrefs.GetInt("numPassedBest");
		numTotalGames = PlayerPrefs.GetInt("numTotalGames");
		numGamesBeforeAd = PlayerPrefs.GetInt("numGamesBeforeAd");
		
		playerAlreadyRatedVal = PlayerPrefs.GetInt("playerAlreadyRated");
		if(playerAlreadyRatedVal == 1) playerAlreadyRated = true;
		else playerAlreadyRated = false;

		
		// In the editor the rated flag is forced false, whatever value is saved.
		if(Application.isEditor) playerAlreadyRated = false;
		
		
		fadedIn = false;
		isWorldRecord = false;
		// Physics gravity is copied from the static field here, so any change to gravity must
		// happen before this Awake.
		Physics.gravity = new Vector3(0, gravity, 0);
		Application.targetFrameRate = 60;
		
		gameplayTransitionTime = 0;
		gameplayTransitioning = false;
		transitioningIntoGameplay = false;
		handednessIter = 0;
		
		pauseState = 0;
		
		numGamesThisSession = 0;
		
		dataPath = Application.persistentDataPath;

		handedness = PlayerPrefs.GetInt("handedness");
		userID = getUserID();
		setBadgeForIOS();
	}
	
	/// <summary>
	/// Upper bounds are exclusive: a best of 45 fails the first two checks and passes numPassedBest
	/// &lt; 50, giving tier 3 (9,25). With a "game_difficulty" value of 1.2 that becomes (10.8,30).
	/// </summary>
	public static void setDifficulty(){
		
		float sessionDifficulty = swrveResources.getValue("game_difficulty");
		Vector2 range = new Vector2();
		int diffCase = 0;
					
		if(numPassedBest < 20) {
			range = forwardVelocityRange_1;
			diffCase = 1;
		}else if(numPassedBest < 30) {
			range = forwardVelocityRange_2;
			diffCase = 2;
		}else if(numPassedBest < 50) {
			range = forwardVelocityRange_3;
			diffCase = 3;
		}else if(numPassedBest < 75) {
			range = forwardVelocityRange_4;
			diffCase = 4;
		}else if(numPassedBest < 100) {
			range = forwardVelocityRange_5;
			diffCase = 5;
		}else {
			range = forwardVelocityRange_6;
			diffCase = 6;
		}
		print("Setting difficulty to level " + diffCase + " with a multiplier of " + sessionDifficulty);
		forwardVelocityRange = new Vector2(range.x * sessionDifficulty, range.y * sessionDifficulty); 
	}
	
	public static void setBadgeForIOS(){
	}
	
	/// <summary>
	/// Start runs after the Awake of every object in the scene, so the static state set in the
	/// Awake methods is ready when setupGame uses it.
	/// </summary>
	public void Start(){
		setupGame();
	}
	
	public static void setupGame(){
		analytics.setup();
		IAPController.setup();
		videoController.setup();
		interstitialController.setup();
		googlePlayServices.setup();
		dataController.fetchHighScores();
		localize.setup();
		muteState = PlayerPrefs.GetInt("muteState");
		layoutEngine.randomizeLayout();
		setDressingController.setupSetDressing();
		vignetteController.setup();
	
		premiumController.setTextures();
		guiController.setup();
		// storePref is false, so the saved mute state is applied without being written back.
		manageMute(muteState, false);		
		audioController.playGameMusic();
		analytics.trackEvent("game_opened", -1, string.Empty);
		updateTmpCounter();
		facebookController.setup();
		calculateFPS.setup();
		// Set only after every setup step above has returned.
		setupComplete = true;
	}
	
	
	
	public static void introFadeFinished(){
		print("Intro fade finished");
		guiController.showGui();
	}
	
	/// <summary>
	/// Records when the transition starts and in which direction; Update then calls
	/// manageGameplayTransition each frame while gameplayTransitioning is true.
	/// </summary>
	public static void transitionGameplay(bool transitioningDirection){
		if(transitioningIntoGameplay) gameplayTransitionTime = 0;
		else gameplayTransitionTime = 1;
		gameplayTransitioning = true;
		gameplayTransitionStartTime = Time.timeSinceLevelLoad;
		transitioningIntoGameplay = transitioningDirection;
	}
	
	public static void gameplayTransitionFinished(){
		gameplayTransitioning = false;
	}
	
	
	/// <summary>
	/// Going in, at 0.8 s into a 1.6 s transition the ratio is 0.5, and SmoothStep gives 0.5. At
	/// 1.6 s it reaches 1, is pinned there and the transition ends. Going out runs from 1 down to 0
	/// over 1.0 s.
	/// </summary>
	public static void manageGameplayTransition(){
		if(transitioningIntoGameplay){
			gameplayTransitionTime = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - gameplayTransitionStartTime) / transitionInDuration);

			if(gameplayTransitionTime >= 1){
				gameplayTransitionTime = 1;
				gameplayTransitionFinished();
			}
		}else{
			gameplayTransitionTime = Mathf.SmoothStep(1, 0, (Time.timeSinceLevelLoad - gameplayTransitionStartTime) / transitionOutDuration);

			if(gameplayTransitionTime <= 0){
				gameplayTransitionTime = 0;
				gameplayTransitionFinished();
			}
		}
	
	}
	
	public void Update(){
		if(pauseState != 1) timeSinceGameStarted += Time.deltaTime;
	
		if(!fadedIn && Time.timeSinceLevelLoad >= introTimeout){
			fadedIn = true;
			guiController.fadeIn(0.75f, introFadeFinished);
		}
	
		// Coordinates of -1 mean no tap this frame, and taps are ignored while paused (pauseState
		// 1).
		if(touchTracker.emission_tap_start_cords.x != -1 && touchTracker.emission_tap_start_cords.y != -1 && pauseState != 1) registerTap();
		if(gameplayTransitioning) manageGameplayTransition();
	}
	
	/// <summary>
	/// Taps do nothing while the menu, an interstitial or the continue panel is showing. After a
	/// failure, a tap rebuilds the layout and shows the menu rather than starting a run.
	/// </summary>
	public static void registerTap(){
		if(guiController.guiVisible) return;
		if(interstitialGuiController.interstitialVisible) return;
		if(continueController.isVisible) return;
		if(playerDidFail){
			numPassed = 0;
			characterController.resetCharacter();
			layoutEngine.randomizeLayout();
			setDressingController.resetAllParts();
			playerDidFail = false;
			guiController.showGui();
			audioController.reset();
			
		}else{
			// startGameplay runs only on the first tap of a run; every tap after that just records
			// its side and drives the character.
			if(!gameplayActive) startGameplay();
			manageHandedness(touchTracker.emission_tap_start_cords.x);
			characterController.tap();
		}
	}
	
	/// <summary>
	/// Once ten taps are recorded, a majority decides: 6 left and 4 right gives 0, while a 5–5 tie
	/// goes to right (1). setHandedness is called only when the value changes, and the buffer then
	/// starts over.
	/// </summary>
	public static void manageHandedness(float xPos){
		if(xPos < Screen.width * 0.5f) handednessSet[handednessIter] = 0;
		else handednessSet[handednessIter] = 1;
		handednessIter++;
		if(handednessIter >= handednessMax){
			int left = 0;
			int right = 0;
			foreach(int i in handednessSet){
				if(i == 0) left++;
				else right++;
			}
			
			if(left > right){
				if(handedness != 0) setHandedness(0);
			}else{
				if(handedness != 1) setHandedness(1);
			}
			
			handednessIter = 0;
		}
	}
	
	public static void setHandedness(int handednessVal){
		handedness = handednessVal;
		PlayerPrefs.SetInt("handedness", handedness);
		guiController.updateHandednessButtons();
	}
	
	public static void updateTmpCounter(){
		// Shows the current count over the best, e.g. "4/12".
		tmpCounter.text = numPassed.ToString() + "/" + numPassedBest.ToString();
	}
	
	/// <summary>
	/// The guard stops a second start during a run. The run counters and the continue count are
	/// reset here, scores are fetched again, and managePremiumInterstitial counts down toward an
	/// ad.
	/// </summary>
	public static void startGameplay(){
		if(gameplayActive) return;
		setDifficulty();
		gameStartTime = Time.timeSinceLevelLoad;
		timeSinceGameStarted = Time.timeSinceLevelLoad;
		gameplayActive = true;
		failRequestActive = false;
		numPassed = 0;
		updateTmpCounter();
		characterController.initiateCharacter();
		transitionGameplay(true);
		handednessIter = 0;
		continueController.numContinuesThisSession = 0;
		dataController.fetchHighScores();
		facebookController.getScores();
		managePremiumInterstitial();
		audioController.startGameSound();
		audioController.playGameMusic();
		updateTmpCounter();
		analytics.trackEvent("game_started", -1, string.Empty);
	}
	
	/// <summary>
	/// Example: a best of 30 falls in the &gt; 25 tier, so the countdown is reset to 5. Starts then
	/// decrement it to 4, 3, 2, 1, and the ad shows on the fourth start. On first launch the saved
	/// 0 drops to -1, so the first eligible start shows an ad.
	/// </summary>
	public static void managePremiumInterstitial(){
		
		//Check if premium and skip
		if(premiumController.isPremium == 1) return;
		
		//No interstitial below this value
		int nextGamesBeforeAdStart = 7;
		if(numPassedBest < nextGamesBeforeAdStart) return; //no ad, bail
		
		//How many games away from next interstitial at various points:
		int nextGamesBeforeAd;
		
		if(numPassedBest > 40){
			nextGamesBeforeAd = 3;
		}else if(numPassedBest > 35){
			nextGamesBeforeAd = 4;
		}else if(numPassedBest > 25){
			nextGamesBeforeAd = 5;
		}else if(numPassedBest > 20){
			nextGamesBeforeAd = 6;
		}else if(numPassedBest > 15){
			nextGamesBeforeAd = 7;
		}else{
		 	nextGamesBeforeAd = 8;
		 	
		 	
		}
		
		
		//Check how many games until next ad:
		numGamesBeforeAd--;
		if(Application.isEditor) print("Num games before next ad: " + numGamesBeforeAd);
		
		
		//If it's time for an ad:
		if(numGamesBeforeAd <= 1){
			print("Showing ad and resetting count");
			numGamesBeforeAd = nextGamesBeforeAd;
			interstitialController.triggerAd();
		}
		
		//store for next time
		PlayerPrefs.SetInt("numGamesBeforeAd", numGamesBeforeAd);
	}
	
	
	/// <summary>
	/// failRequestActive blocks repeat hits until continueGame clears it; the game is paused while
	/// the continue panel is showing.
	/// </summary>
	public static void failRequest(){
		if(failRequestActive) return;	
		vignetteController.set_hit_feedback(1);
		
		failRequestActive = true;
		audioController.playerFailed();
		continueController.show();
		togglePause();
		layoutEngine.ignoreNextPipe();
	}
	
	public static void continueGame(){
		failRequestActive = false;
		characterController.continueCharacter();
		togglePause();
	}
	
	/// <summary>
	/// togglePause is called while gameplayActive is still true; once gameplayActive is cleared
	/// below, togglePause returns at once.
	/// </summary>
	public static void endGame(){
		togglePause();
		characterController.playerExited();
		// The playerDidFail guard makes the stats below be recorded only once per run.
		if(!playerDidFail){
			numGamesThisSession++;
			numTotalGames++;
			PlayerPrefs.SetInt("numTotalGames", numTotalGames);
			gameDuration = Time.timeSinceLevelLoad - gameStartTime;
			vignetteController.set_hit_feedback(1);
			gameplayActive = false;
			playerDidFail = true;
			transitionGameplay(false);
			isWorldRecord = false;
			bool reset = true;
			if(numPassed > numPassedBest) {
			
				//NEW PERSONAL BEST
				numPassedBest = numPassed;
				analytics.trackEvent("personal_best", -1, string.Empty);
				PlayerPrefs.SetInt("numPassedBest", numPassedBest);
				reset = false;
				// The success interstitial is shown only for a new best of more than 1 pipe.
				if(numPassed > 1) interstitialController.showSuccessInterstitial(1);
			}
			
			audioController.stopGameMusic();
			
			//Analytics
			
			analytics.trackEvent("game_ended", numPassed, string.Empty);
			
			// A checkpoint event fires only when the total games equals one of these values
			// exactly.
			if(numTotalGames == 3) analytics.trackEvent("engagement_checkpoint_3", -1, string.Empty);
			else if(numTotalGames == 5) analytics.trackEvent("engagement_checkpoint_5", -1, string.Empty);
			else if(numTotalGames == 10) analytics.trackEvent("engagement_checkpoint_10", -1, string.Empty);
			else if(numTotalGames == 15) analytics.trackEvent("engagement_checkpoint_15", -1, string.Empty);
			else if(numTotalGames == 20) analytics.trackEvent("engagement_checkpoint_20", -1, string.Empty);
			else if(numTotalGames == 30) analytics.trackEvent("engagement_checkpoint_30", -1, string.Empty);
			else if(numTotalGames == 40) analytics.trackEvent("engagement_checkpoint_40", -1, string.Empty);
			else if(numTotalGames == 50) analytics.trackEvent("engagement_checkpoint_50", -1, string.Empty);
			else if(numTotalGames == 60) analytics.trackEvent("engagement_checkpoint_60", -1, string.Empty);
			else if(numTotalGames == 80) analytics.trackEvent("engagement_checkpoint_80", -1, string.Empty);
			else if(numTotalGames == 100) analytics.trackEvent("engagement_checkpoint_100", -1, string.Empty);
			else if(numTotalGames == 150) analytics.trackEvent("engagement_checkpoint_150", -1, string.Empty);
			else if(numTotalGames == 200) analytics.trackEvent("engagement_checkpoint_200", -1, string.Empty);

			// Lower bounds are inclusive: 4 pipes goes to "pipe_count_3_5", and 0 to 2 pipes go to
			// the first bucket.
			if(numPassed < 3) analytics.trackEvent("pipe_count_1_3", -1, string.Empty);
			else if(numPassed < 5) analytics.trackEvent("pipe_count_3_5", -1, string.Empty);
			else if(numPassed < 10) analytics.trackEvent("pipe_count_5_10", -1, string.Empty);
			else if(numPassed < 20) analytics.trackEvent("pipe_count_10_20", -1, string.Empty);
			else if(numPassed < 30) analytics.trackEvent("pipe_count_20_30", -1, string.Empty);
			else if(numPassed < 50) analytics.trackEvent("pipe_count_30_50", -1, string.Empty);
			else if(numPassed < 70) analytics.trackEvent("pipe_count_50_70", -1, string.Empty);
			else if(numPassed < 100) analytics.trackEvent("pipe_count_70_100", -1, string.Empty);
			else analytics.trackEvent("pipe_count_100+", -1, string.Empty);
			
			
		}
	}
	

	
	
	
	/// <summary>
	/// Example: with a best of 12 and a top leaderboard score of 50, pipe 13 plays newPersonalBest
	/// and pipe 51 plays worldRecord. If both match, the personal-best sound wins. A highestScore
	/// of 0 or -1 skips the world-record check.
	/// </summary>
	public static void pipePassed(){
		numPassed++;
		int oldRecord = -1;
		bool checkForWorldRecord = false;
		if(dataController.highestScore != 0 && dataController.highestScore != -1) {
			checkForWorldRecord = true;
			oldRecord = dataController.highestScore + 1;
		}
		
		if(numPassed == numPassedBest + 1) audioController.newPersonalBest();
		else if(checkForWorldRecord && numPassed == oldRecord) audioController.worldRecord();
		else audioController.coin();
		updateTmpCounter();
	}
	
	public static void manageMute(int mute, bool storePref){
		// 0 means full volume and any other value silences the audio.
		if(mute == 0) audioController.setVolume(1);
		else audioController.setVolume(0);
		if(storePref){
			PlayerPrefs.SetInt("muteState", mute);
			muteState = mute;
		}
	}
	
	/// <summary>
	/// Does nothing outside gameplay. Unpausing also calls layoutEngine.ignoreNextPipe.
	/// </summary>
	public static void togglePause(){
		if(!gameplayActive) return;
		if(pauseState == 0){
			pauseState = 1;
			characterController.pauseCharacter();
			analytics.trackEvent("game_paused", -1, string.Empty);
		}else{
			pauseState = 0;
			characterController.unPauseCharacter();
			layoutEngine.ignoreNextPipe();
			analytics.trackEvent("game_unpaused", -1, string.Empty);
		}
	}
	
	/// <summary>
	/// The ID is made once, then kept in PlayerPrefs behind the hasUserID flag and reused on later
	/// launches.
	/// </summary>
	public static string getUserID(){
		string ret = null;
		if(PlayerPrefs.GetInt("hasUserID") == 1){
			ret = PlayerPrefs.GetString("userID");
		}else{
			ret = generateUserID();
			print("Welcome to Flappy 3D, user " + ret + "!");
			PlayerPrefs.SetInt("hasUserID", 1);
			PlayerPrefs.SetString("userID", ret);
		}
		return ret;
	}	
	
	/// <summary>
	/// Builds an ID from timestamp digits, an underscore and a seven-digit random number;
	/// Random.Range with ints excludes the upper bound.
	/// </summary>
	public static string generateUserID(){
		string newID = string.Format("{0:yyyyMMddhhmmss}", System.DateTime.Now);
		int randPart = UnityEngine.Random.Range(1111111, 9999999);
		return newID + "_" + randPart;
	}	
	
	public static void playerDidRate(){
		playerAlreadyRated = true;
		PlayerPrefs.SetInt("playerAlreadyRated", 1);
		print("RATED.");
	}
	
	public void OnApplicationQuit(){
		analytics.trackEvent("player_exited_game", -1, string.Empty);
	}

}
