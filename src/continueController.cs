/*
 * Runs the continue prompt shown after the player fails: a heart drops in and a countdown bar
 * runs. During it the player can spend hearts to continue, watch a video for a heart, open a
 * four-tile heart store, or skip. Awake copies the inspector references into static fields, and
 * setup and every other static method work through that one shared set, so setup must run after
 * Awake. show and hide start a 0.4 s fade that Update drives through manageAnimation; the end of
 * the fade-in starts the timer, and the end of the fade-out calls coreController.continueGame or
 * endGame. The store fade, the right button's texture swap, the heart drop and the purchase
 * debounce are separate timed effects, each flagged by a static bool and advanced once per frame
 * in Update.
 */
using UnityEngine;

[System.Serializable]
public class continueController : MonoBehaviour
{
	/// <summary>
	/// Inspector-assigned references. Awake copies each one into the static field with the same
	/// name minus the underscore, and the static methods read only those static copies.
	/// </summary>
	public GameObject _heartGeom;
	public GameObject _backingGeom;
	public ParticleSystem _continueParticles;
	public GameObject _skipBacking;
	public GameObject _buttonLeft;
	public GameObject _buttonRight;
	public TextMesh _buttonTextA;
	public TextMesh _buttonTextB;
	public TextMesh _skipText;
	public TextMesh _continueText;
	public Shader _textShader;
	public GameObject _loadBarFill;
	public GameObject _loadBarProgress;
	public AnimationCurve _heartCurve;
	public GameObject _closeButton;
	
	/// <summary>
	/// Four store tiles that setup lays out as a 2x2 grid: tile 1 top-left, 2 top-right, 3
	/// bottom-left and 4 bottom-right. Touching tile n calls purchaseItemn.
	/// </summary>
	public GameObject _storeBacking1;
	public GameObject _storeBacking2;
	public GameObject _storeBacking3;
	public GameObject _storeBacking4;
	
	/// <summary>
	/// Pack description near the top of each tile, filled by setStoreText.
	/// </summary>
	public TextMesh _storeTextTop1;
	public TextMesh _storeTextTop2;
	public TextMesh _storeTextTop3;
	public TextMesh _storeTextTop4;
	
	/// <summary>
	/// Pack price near the bottom of each tile; setup draws these in black.
	/// </summary>
	public TextMesh _storeTextBottom1;
	public TextMesh _storeTextBottom2;
	public TextMesh _storeTextBottom3;
	public TextMesh _storeTextBottom4;
	
	public TextMesh _storeText;
	
	public Texture _buttonTextureA;
	public Texture _buttonTextureB;
	public Texture _buttonTextureC;
	
	/// <summary>
	/// Small images placed on each tile; setStoreItemState turns them on only when
	/// premiumController.isPremium is 0.
	/// </summary>
	public GameObject _storeitemFree1;
	public GameObject _storeitemFree2;
	public GameObject _storeitemFree3;
	public GameObject _storeitemFree4;
	
	
	
	// continue button textures
	[System.NonSerialized]
	public static Texture buttonTextureA;
	[System.NonSerialized]
	public static Texture buttonTextureB;
	[System.NonSerialized]
	public static Texture buttonTextureC;
	
	// store backings
	[System.NonSerialized]
	public static GameObject storeBacking1;
	[System.NonSerialized]
	public static GameObject storeBacking2;
	[System.NonSerialized]
	public static GameObject storeBacking3;
	[System.NonSerialized]
	public static GameObject storeBacking4;
		
	// store texts
	[System.NonSerialized]
	public static TextMesh storeTextTop1;
	[System.NonSerialized]
	public static TextMesh storeTextTop2;
	[System.NonSerialized]
	public static TextMesh storeTextTop3;
	[System.NonSerialized]
	public static TextMesh storeTextTop4;
	[System.NonSerialized]
	public static TextMesh storeTextBottom1;
	[System.NonSerialized]
	public static TextMesh storeTextBottom2;
	[System.NonSerialized]
	public static TextMesh storeTextBottom3;
	[System.NonSerialized]
	public static TextMesh storeTextBottom4;
	[System.NonSerialized]
	public static TextMesh storeText;
	
	[System.NonSerialized]
	public static GameObject closeButton;
	
	// dont display store item continue
	[System.NonSerialized]
	public static GameObject storeitemFree1;
	[System.NonSerialized]
	public static GameObject storeitemFree2;
	[System.NonSerialized]
	public static GameObject storeitemFree3;
	[System.NonSerialized]
	public static GameObject storeitemFree4;
	
	
	/// <summary>
	/// Degrees per second. Update turns the heart about its y axis by -100 × deltaTime, about 1.67
	/// degrees per frame at 60 fps.
	/// </summary>
	[System.NonSerialized]
	public static float heartRotateSpeed = 100.0f;
	/// <summary>
	/// Width-to-height ratio of the two bottom buttons; a 4.55-unit-wide button gets a height of
	/// 4.55 / 1.9 ≈ 2.39.
	/// </summary>
	[System.NonSerialized]
	public static float bButtonAspect = 1.9f;
	/// <summary>
	/// setup divides the bottom button width by this to get the skip backing's height.
	/// </summary>
	[System.NonSerialized]
	public static float skipButtonAspect = 4.2f;
	/// <summary>
	/// Seconds for the heart drop. It starts at the same moment as the 0.4 s fade, so the heart is
	/// still falling after the panel is fully shown.
	/// </summary>
	[System.NonSerialized]
	public static float heartAnimationDuration = 1.3f;
	[System.NonSerialized]
	public static float animationDuration = 0.4f;
	/// <summary>
	/// Countdown used when the player lacks the hearts to continue; show picks this or the 5 s
	/// short value.
	/// </summary>
	[System.NonSerialized]
	public static float timerDurationLong = 10.0f;
	[System.NonSerialized]
	public static float timerDurationShort = 5.0f;
	/// <summary>
	/// Hearts needed per continue. The index is numContinuesThisSession after show increments it,
	/// clamped to the last index, so the first show reads index 1 and the eighth and later shows
	/// all read index 8.
	/// </summary>
	[System.NonSerialized]
	public static int[] heartsRequired = new int[] { 0, 1, 1, 1, 1, 1, 1, 1, 1 };
	[System.NonSerialized]
	public static float storeAnimationDuration = 0.5f;
	[System.NonSerialized]
	public static float buttonAnimationDuration = 0.7f;
	/// <summary>
	/// Seconds during which further store taps are ignored after a purchase request.
	/// </summary>
	[System.NonSerialized]
	public static float purchaseDebounceTimeout = 2.0f;
	
	[System.NonSerialized]
	public static TextMesh buttonTextA;
	[System.NonSerialized]
	public static TextMesh buttonTextB;
	[System.NonSerialized]
	public static TextMesh skipText;
	[System.NonSerialized]
	public static TextMesh continueText;
	
	[System.NonSerialized]
	public static Shader textShader;
	
	[System.NonSerialized]
	public static GameObject skipBacking;
	
	[System.NonSerialized]
	public static AnimationCurve heartCurve;
	
	[System.NonSerialized]
	public static GameObject loadBarFill;
	[System.NonSerialized]
	public static GameObject loadBarProgress;
	
	[System.NonSerialized]
	public static GameObject heartGeom;
	[System.NonSerialized]
	public static GameObject backingGeom;
	[System.NonSerialized]
	public static float heartScale;
	
	[System.NonSerialized]
	public static ParticleSystem continueParticles;
	
	[System.NonSerialized]
	public static GameObject buttonLeft;
	[System.NonSerialized]
	public static GameObject buttonRight;
	/// <summary>
	/// Set by setup to 3% of the gui width and reused for every margin in the layout.
	/// </summary>
	[System.NonSerialized]
	public static float guiPadding;
	
	[System.NonSerialized]
	public static float progressBarWidth;
	[System.NonSerialized]
	public static float progressBarHeight;
	
	/// <summary>
	/// Tracks whether the panel objects are active, so setAnimationState calls setActiveState only
	/// on a change. Awake starts it true so that the setAnimationState(0) in setup really
	/// deactivates them.
	/// </summary>
	[System.NonSerialized]
	public static bool itemsVisible;
	[System.NonSerialized]
	public static float animationStartTime;
	[System.NonSerialized]
	public static bool heartAnimationActive;
	[System.NonSerialized]
	public static bool animationActive;
	[System.NonSerialized]
	public static float animationStartVal;
	[System.NonSerialized]
	public static float animationEndVal;
	[System.NonSerialized]
	public static bool timerActive;
	[System.NonSerialized]
	public static float timerDuration;
	[System.NonSerialized]
	public static float timerStartTime;
	
	[System.NonSerialized]
	public static bool isVisible;
	[System.NonSerialized]
	public static bool wasRejected;
	
	[System.NonSerialized]
	public static Vector3 heartPosStart;
	[System.NonSerialized]
	public static Vector3 heartPosEnd;
	
	/// <summary>
	/// True during the hide fade. It lets manageAnimation drive the heart as well, and switches
	/// setHeartAnimationState from the curve to a straight lerp.
	/// </summary>
	[System.NonSerialized]
	public static bool fadingOut;
	/// <summary>
	/// hideComplete reads this to choose continueGame over endGame. Only a successful heart spend
	/// sets it true, and continueRejected sets it false.
	/// </summary>
	[System.NonSerialized]
	public static bool continueGameAfterTransition;
	/// <summary>
	/// Each show increments this, and nothing in this class resets it.
	/// </summary>
	[System.NonSerialized]
	public static int numContinuesThisSession;
	/// <summary>
	/// Set while a heart-continue attempt is in progress so that timerExpired does nothing;
	/// hideStore clears it.
	/// </summary>
	[System.NonSerialized]
	public static bool attemptingContinue;
	/// <summary>
	/// Hearts the current show demands, cached so that attemptHeartContinue compares and deducts
	/// the same number the prompt announced.
	/// </summary>
	[System.NonSerialized]
	public static int numHeartsCurrentlyNeeded;
	/// <summary>
	/// Last whole second written to the countdown text; manageTimer rebuilds the string only when
	/// the displayed number changes.
	/// </summary>
	[System.NonSerialized]
	public static int lastTimeUpdate;
	
	[System.NonSerialized]
	public static bool showStoreActive;
	[System.NonSerialized]
	public static float showStoreStartTime;
	[System.NonSerialized]
	public static float showStoreStartVal;
	[System.NonSerialized]
	public static float showStoreEndVal;
	
	/// <summary>
	/// Like itemsVisible but for the store objects. It starts true so that the setStoreState(0) in
	/// setup deactivates them.
	/// </summary>
	[System.NonSerialized]
	public static bool storeItemsVisible;
	
	[System.NonSerialized]
	public static bool buttonAnimating;
	[System.NonSerialized]
	public static float buttonAnimationStartTime;
	[System.NonSerialized]
	public static int buttonNextVersion;
	/// <summary>
	/// Set once the texture swap has happened in the middle of a button fade, so setButtonTexture
	/// runs only once per animation.
	/// </summary>
	[System.NonSerialized]
	public static bool buttonIsSwitched;
	
	/// <summary>
	/// 0 or 1 means the right button opens the store; any other value (showStore passes 2) means it
	/// closes the store. rightButtonClicked branches on it.
	/// </summary>
	[System.NonSerialized]
	public static int currentButtonState;
	
	[System.NonSerialized]
	public static bool storeVisible;
	/// <summary>
	/// When true, the end of the store's fade-out calls hide, chaining a heart spend made in the
	/// store into the panel fade-out.
	/// </summary>
	[System.NonSerialized]
	public static bool hideAfterStoreExit;
	
	/// <summary>
	/// Blocks the purchaseItem calls until Update finds that 2 s have passed since
	/// purchaseDebounceStart.
	/// </summary>
	[System.NonSerialized]
	public static bool purchaseDebounceActive;
	[System.NonSerialized]
	public static float purchaseDebounceStart;
	
	[System.NonSerialized]
	public static bool fullyVisible;
	/// <summary>
	/// True when the player already holds enough hearts. setAnimationState then keeps both bottom
	/// buttons, the skip backing and the load bar at zero alpha, and the click handlers ignore
	/// zero-alpha buttons.
	/// </summary>
	[System.NonSerialized]
	public static bool canContinue;
	[System.NonSerialized]
	public static bool stopCameraMotion;
	
	/// <summary>
	/// Publishes the inspector references as statics and resets the visibility flags. setup reads
	/// only the statics, so it must not run before this. A second instance would overwrite every
	/// static with its own references.
	/// </summary>
	void Awake()
	{
		heartGeom = _heartGeom;
		backingGeom = _backingGeom;
		continueParticles = _continueParticles;
		buttonLeft = _buttonLeft;
		buttonRight = _buttonRight;
		buttonTextA = _buttonTextA;
		buttonTextB = _buttonTextB;
		skipText = _skipText;
		continueText = _continueText;
		textShader = _textShader;
		skipBacking = _skipBacking;
		loadBarFill = _loadBarFill;
		loadBarProgress = _loadBarProgress;
		
		itemsVisible = true;
		isVisible = false;
		heartAnimationActive = false;
		fadingOut = false;
		continueGameAfterTransition = false;
		storeItemsVisible = true;
		fullyVisible = false;
		stopCameraMotion = false;
		
		storeBacking1 = _storeBacking1;
		storeBacking2 = _storeBacking2;
		storeBacking3 = _storeBacking3;
		storeBacking4 = _storeBacking4;
		
		storeTextTop1 = _storeTextTop1;
		storeTextTop2 = _storeTextTop2;
		storeTextTop3 = _storeTextTop3;
		storeTextTop4 = _storeTextTop4;
		storeTextBottom1 = _storeTextBottom1;
		storeTextBottom2 = _storeTextBottom2;
		storeTextBottom3 = _storeTextBottom3;
		storeTextBottom4 = _storeTextBottom4;
		storeText = _storeText;
		closeButton = _closeButton;
		
		// store free
		storeitemFree1 = _storeitemFree1;
		storeitemFree2 = _storeitemFree2;
		storeitemFree3 = _storeitemFree3;
		storeitemFree4 = _storeitemFree4;
		
		buttonTextureA = _buttonTextureA;
		buttonTextureB = _buttonTextureB;
		buttonTextureC = _buttonTextureC;
		
		heartCurve = _heartCurve;
	}
	
	/// <summary>
	/// Advances every active timed effect once per frame. Each manage method clears its own flag
	/// when it finishes, and these checks are the only thing that schedules the effects.
	/// </summary>
	void Update()
	{
		// rotate heart geom
		heartGeom.transform.Rotate(0, Time.deltaTime * -heartRotateSpeed, 0);
		
		// manageHeartAnimation runs after manageAnimation and before manageStoreAnimation. When
		// the store animation also moves the heart in the same frame, the store's position is the
		// one that stays.
		if(animationActive)
			manageAnimation();
		
		if(timerActive)
			manageTimer();
		
		if(heartAnimationActive)
			manageHeartAnimation();
		
		if(showStoreActive)
			manageStoreAnimation();
		
		if(buttonAnimating)
			manageButtonAnimation();
		
		if(purchaseDebounceActive)
		{
			// This simplifies to (now - purchaseDebounceStart) / purchaseDebounceTimeout. A tap at
			// 10.0 s reads 0.5 at 11.0 s and 1.0 at 12.0 s, when the flag clears.
			float purchaseDebounceCompletionPercent = Mathf.Abs((purchaseDebounceTimeout - (Time.timeSinceLevelLoad - (purchaseDebounceStart - purchaseDebounceTimeout))) * 100.0f/purchaseDebounceTimeout) * 0.01f;
			if(purchaseDebounceCompletionPercent >= 1)
				purchaseDebounceActive = false;
		}
	}
	
	/// <summary>
	/// Lays out every element from the gui size and depths, sets shaders and colors, and registers
	/// the touch handlers. It then hides both the continue panel and the store through
	/// setAnimationState(0) and setStoreState(0). Most sizes follow from guiWidth: for a 10 × 16
	/// gui the padding is 0.3, and each bottom button is 4.55 × 2.39 with its centre at y ≈ -6.50
	/// and x = ±2.425.
	/// </summary>
	public static void setup(float guiWidth, float guiHeight, float guiDepth, float cntBckwidth, float cntBckHeight, float backingDepth)
	{
		guiPadding = guiWidth * 0.03f;
		
		// setup backing
		backingGeom.transform.localScale = new Vector3(cntBckwidth, cntBckHeight, 1);
		// The heart and its particles use 30% of this same depth offset.
		backingGeom.transform.localPosition = new Vector3(0, 0, backingDepth - guiDepth);
		
		// heart
		heartScale = guiWidth * 0.03f;
		heartGeom.transform.localScale = new Vector3(heartScale, heartScale, heartScale * 0.6f);
		// The heart drops from 80% of the gui height down to y 0. setHeartAnimationState only ever
		// changes y between these two points.
		heartPosStart = new Vector3(0, guiHeight * 0.8f, (backingDepth - guiDepth) * 0.3f);
		heartPosEnd = new Vector3(0, 0, (backingDepth - guiDepth) * 0.3f);
		heartGeom.transform.localPosition = heartPosStart;
		
		// particle system on heart
		continueParticles.transform.localPosition = new Vector3(0, 0, -((backingDepth - guiDepth) * 0.3f));
		
		// setup backing transparency
		float bt = 0.9f;
		Color tempTint = backingGeom.renderer.material.color;
		tempTint.a = bt;
		backingGeom.renderer.material.color = tempTint;
		
		// buttons
		float buttonWidth = guiWidth * 0.5f - (guiPadding * 1.5f);
		float buttonHeight = buttonWidth/bButtonAspect;
		// The bottom edge plus half a button height plus the padding, so the buttons' lower edges
		// sit one padding above the bottom of the gui.
		float buttonsYPos = -(guiHeight * 0.5f) + (buttonHeight * 0.5f) + guiPadding;
		float buttonLeftXPos = -(guiWidth * 0.5f) + (buttonWidth * 0.5f) + guiPadding;
		float buttonRightXPos = (guiWidth * 0.5f) - (buttonWidth * 0.5f) - guiPadding;
		
		buttonLeft.transform.localScale = new Vector3(buttonWidth, buttonHeight, 1);
		buttonRight.transform.localScale = new Vector3(buttonWidth, buttonHeight, 1);
		buttonLeft.transform.localPosition = new Vector3(buttonLeftXPos, buttonsYPos, 0);
		buttonRight.transform.localPosition = new Vector3(buttonRightXPos, buttonsYPos, 0);
		
		buttonLeft.renderer.material.color = new Color(1, 1, 1, 1);
		buttonRight.renderer.material.color = new Color(1, 1, 1, 1);
		
		// The labels sit one padding above each button's bottom edge.
		buttonTextA.transform.localPosition = new Vector3(buttonLeftXPos, buttonsYPos - (buttonHeight * 0.5f) + guiPadding, 0);
		buttonTextB.transform.localPosition = new Vector3(buttonRightXPos, buttonsYPos - (buttonHeight * 0.5f) + guiPadding, 0);
		float buttonTextScale = buttonHeight * 0.03f;
		buttonTextA.transform.localScale = new Vector3(buttonTextScale, buttonTextScale, buttonTextScale);
		buttonTextB.transform.localScale = new Vector3(buttonTextScale, buttonTextScale, buttonTextScale);
		buttonTextA.renderer.material.shader = textShader;
		buttonTextB.renderer.material.shader = textShader;
		skipText.renderer.material.shader = textShader;
		
		// buttons text alpha
		float buttonTextAlpha = 0.9f;
		buttonTextA.renderer.material.color = new Color(1, 1, 1, buttonTextAlpha);
		buttonTextB.renderer.material.color = new Color(1, 1, 1, buttonTextAlpha);
		
		// "continue?" text
		float cTextScale = guiWidth * 0.01f;
		float cTextY = guiHeight * 0.3f;
		continueText.transform.localScale = new Vector3(cTextScale, cTextScale, cTextScale);
		continueText.transform.localPosition = new Vector3(0, cTextY, 0);
		
		// skip button backing
		float skipButtonWidth = (guiWidth * 0.4f) - (guiPadding * 1.5f);
		float skipButtonHeight = buttonWidth / skipButtonAspect;
		// The skip backing stacks directly above the bottom buttons, with one padding between
		// them.
		float skipButtonYPos = buttonsYPos + (buttonHeight * 0.5f) + (skipButtonHeight * 0.5f) + guiPadding;
		
		float skipTextProportion = skipButtonHeight * 0.06f;
		float skipTextY = skipButtonHeight * 0.15f;
		skipBacking.transform.localScale = new Vector3(skipButtonWidth, skipButtonHeight, 1);
		skipBacking.transform.localPosition = new Vector3(0, skipButtonYPos, 0);
		skipText.transform.localPosition = new Vector3(0, skipButtonYPos + skipTextY, 0);
		skipText.transform.localScale = new Vector3(skipTextProportion, skipTextProportion, skipTextProportion);
		
		// loadbar setup
		progressBarWidth = skipButtonWidth * 0.75f;
		progressBarHeight = skipButtonHeight * 0.08f;
		float progressBarYPos = skipButtonYPos - skipTextY;
		float progressBarXPos = progressBarWidth * 0.5f;
		loadBarFill.transform.localScale = new Vector3(progressBarWidth, progressBarHeight, progressBarHeight);
		loadBarProgress.transform.localScale = new Vector3(progressBarWidth, progressBarHeight, progressBarHeight);
		// Both bars start at full width, centred half a width to either side of x 0.
		// setProgressBar then trades width between them. The -0.001 z offsets them slightly from
		// the skip backing.
		loadBarFill.transform.localPosition = new Vector3(progressBarXPos, progressBarYPos, -0.001f);
		loadBarProgress.transform.localPosition = new Vector3(-progressBarXPos, progressBarYPos, -0.001f);
		float loadBarProgressColor = 0.5f;
		float loadbarFillColor = 0.2f;
		loadBarFill.renderer.material.color = new Color(loadbarFillColor, loadbarFillColor, loadbarFillColor, 1);
		loadBarProgress.renderer.material.color = new Color(loadBarProgressColor, loadBarProgressColor, loadBarProgressColor, 1);
		
		// store text
		storeText.text = localize.getStoreText();
		
		// 0 = 0 alpha, 1 = 1 alpha
		setAnimationState(0);
		
		// touch callbacks for the buttons
		touchTracker.onTouchStart(skipBacking, manualSkip);
		// Touching the backing itself is how the player spends hearts to continue.
		touchTracker.onTouchStart(backingGeom, attemptHeartContinue);
		touchTracker.onTouchStart(buttonRight, rightButtonClicked);
		touchTracker.onTouchStart(buttonLeft, leftButtonClicked);
		// store elements
		touchTracker.onTouchStart(storeBacking1, purchaseItem1);
		touchTracker.onTouchStart(storeBacking2, purchaseItem2);
		touchTracker.onTouchStart(storeBacking3, purchaseItem3);
		touchTracker.onTouchStart(storeBacking4, purchaseItem4);
		// The close button goes through manualSkip, which returns early while the store is
		// visible, so the close button skips the prompt only when the store is closed.
		touchTracker.onTouchStart(closeButton, closeStoreCB);
		
		// closeButton
		float closeButtonSize = guiWidth * 0.09f;
		closeButton.transform.localScale = new Vector3(closeButtonSize, closeButtonSize, closeButtonSize);
		closeButton.transform.localPosition = new Vector3(guiWidth * 0.5f - closeButtonSize * 0.5f - guiPadding, cTextY, 0);
		
		float guiAspect = guiWidth / guiHeight;
		float boxPadding = guiPadding * 0.2f;
		float boxSize = 0;
		
		// Narrower screens get bigger tiles. At aspect 0.625 (10 × 16) the tile size is 10 × 0.5 -
		// 0.3 - 0.06 = 4.64; above 0.665 the factor drops to 0.4, and above 0.77 it drops to 0.35.
		if(guiAspect <= 0.665f)
			boxSize = guiWidth * 0.5f - guiPadding - boxPadding;
		else if (guiAspect <= 0.77f)
			boxSize = guiWidth * 0.4f - guiPadding - boxPadding;
		else
			boxSize = guiWidth * 0.35f - guiPadding - boxPadding;
		
		// Each tile centre sits half a tile plus a small gap from both axes, so the four tiles
		// form a grid centred on the gui with 2 × boxPadding between neighbours.
		float sbXPos = -boxSize * 0.5f - boxPadding;
		float sb2XPos = boxSize * 0.5f + boxPadding;
		float sbYPos = (-boxSize * 0.5f) - boxPadding;
		float sb2YPos = boxSize * 0.5f + boxPadding;
		
		// store backings
		storeBacking1.transform.localScale = new Vector3(boxSize, boxSize, boxSize);
		storeBacking2.transform.localScale = new Vector3(boxSize, boxSize, boxSize);
		storeBacking3.transform.localScale = new Vector3(boxSize, boxSize, boxSize);
		storeBacking4.transform.localScale = new Vector3(boxSize, boxSize, boxSize);
		
		storeBacking1.transform.localPosition = new Vector3(sbXPos, sb2YPos, 0);
		storeBacking2.transform.localPosition = new Vector3(sb2XPos, sb2YPos, 0);
		storeBacking3.transform.localPosition = new Vector3(sbXPos, sbYPos, 0);
		storeBacking4.transform.localPosition = new Vector3(sb2XPos, sbYPos, 0);
		
		// setup the free images
		storeitemFree1.transform.localScale = new Vector3(boxSize * 0.25f, boxSize * 0.25f, boxSize * 0.25f);
		storeitemFree2.transform.localScale = new Vector3(boxSize * 0.25f, boxSize * 0.25f, boxSize * 0.25f);
		storeitemFree3.transform.localScale = new Vector3(boxSize * 0.25f, boxSize * 0.25f, boxSize * 0.25f);
		storeitemFree4.transform.localScale = new Vector3(boxSize * 0.25f, boxSize * 0.25f, boxSize * 0.25f);
		
		// These positions are fixed multiples (0.35 or 1.65) of the tile centre coordinates, so
		// they follow the grid when boxSize changes.
		storeitemFree1.transform.localPosition = new Vector3(sbXPos * 0.35f, sb2YPos * 1.65f, 0);
		storeitemFree2.transform.localPosition = new Vector3(sb2XPos * 1.65f, sb2YPos * 1.65f, 0);
		storeitemFree3.transform.localPosition = new Vector3(sbXPos * 0.35f, sbYPos * 0.35f, 0);
		storeitemFree4.transform.localPosition = new Vector3(sb2XPos * 1.65f, sbYPos * 0.35f, 0);
		
		// store label
		float storeTextScale = guiWidth * 0.010f;
		storeText.transform.localScale = new Vector3(storeTextScale, storeTextScale, storeTextScale);
		// The store title sits just above the top row of tiles.
		storeText.transform.localPosition = new Vector3(0, sb2YPos + (boxSize * 0.5f) + boxPadding, 0);
		
		// store item texts
		float storeTopY = sb2YPos + (boxSize * 0.5f) - (boxSize * 0.05f);
		// The description text starts 5% of a tile below each row's top edge; the price text sits
		// 8.5% of a tile above each row's bottom edge.
		float storeBottomY = sbYPos + (boxSize * 0.5f) - (boxSize * 0.05f);
		float topTextScale = guiWidth * 0.007f;
		float bottomTextScale = guiWidth * 0.01f;
		float storeBottomTextY = sb2YPos - (boxSize*0.5f) + (boxSize*0.085f);
		float storeBottomTextY2 = sbYPos - (boxSize*0.5f) + (boxSize*0.085f);
		storeTextTop1.transform.localPosition = new Vector3(sbXPos, storeTopY, 0);
		storeTextTop1.transform.localScale = new Vector3(topTextScale, topTextScale, topTextScale);
		storeTextTop2.transform.localPosition = new Vector3(sb2XPos, storeTopY, 0);
		storeTextTop2.transform.localScale = new Vector3(topTextScale, topTextScale, topTextScale);
		storeTextTop3.transform.localPosition = new Vector3(sbXPos, storeBottomY, 0);
		storeTextTop3.transform.localScale = new Vector3(topTextScale, topTextScale, topTextScale);
		storeTextTop4.transform.localPosition = new Vector3(sb2XPos, storeBottomY, 0);
		storeTextTop4.transform.localScale = new Vector3(topTextScale, topTextScale, topTextScale);
		
		storeTextBottom1.transform.localPosition = new Vector3(sbXPos, storeBottomTextY, 0);
		storeTextBottom1.transform.localScale = new Vector3(bottomTextScale, bottomTextScale, bottomTextScale);
		storeTextBottom2.transform.localPosition = new Vector3(sb2XPos, storeBottomTextY, 0);
		storeTextBottom2.transform.localScale = new Vector3(bottomTextScale, bottomTextScale, bottomTextScale);
		storeTextBottom3.transform.localPosition = new Vector3(sbXPos, storeBottomTextY2, 0);
		storeTextBottom3.transform.localScale = new Vector3(bottomTextScale, bottomTextScale, bottomTextScale);
		storeTextBottom4.transform.localPosition = new Vector3(sb2XPos, storeBottomTextY2, 0);
		storeTextBottom4.transform.localScale = new Vector3(bottomTextScale, bottomTextScale, bottomTextScale);
		
		// set text values
		storeTextTop1.renderer.material.shader = textShader;
		storeTextTop2.renderer.material.shader = textShader;
		storeTextTop3.renderer.material.shader = textShader;
		storeTextTop4.renderer.material.shader = textShader;
		storeTextBottom1.renderer.material.shader = textShader;
		storeTextBottom2.renderer.material.shader = textShader;
		storeTextBottom3.renderer.material.shader = textShader;
		storeTextBottom4.renderer.material.shader = textShader;
		
		// Prices are drawn black; setStoreState later drives their alpha.
		storeTextBottom1.renderer.material.color = new Color(0, 0, 0, 1);
		storeTextBottom2.renderer.material.color = new Color(0, 0, 0, 1);
		storeTextBottom3.renderer.material.color = new Color(0, 0, 0, 1);
		storeTextBottom4.renderer.material.color = new Color(0, 0, 0, 1);
		
		// text for left button
		buttonTextA.text = localize.continueFree();
		
		// text for store items
		setStoreText();
		
		// setup store elements as hidden
		setStoreState(0);
	}
	
	public static void closeStoreCB()
	{
		manualSkip();
	}
	
	/// <summary>
	/// Tile n shows heartPackn's description and cost, and touching it calls purchaseItemn, which
	/// requests pack n-1.
	/// </summary>
	public static void setStoreText()
	{
		string store1Pack = localize.heartPack1Desc();
		string store2Pack = localize.heartPack2Desc();
		string store3Pack = localize.heartPack3Desc();
		string store4Pack = localize.heartPack4Desc();

		string store1Cost = localize.heartPack1Cost();
		string store2Cost = localize.heartPack2Cost();
		string store3Cost = localize.heartPack3Cost();
		string store4Cost = localize.heartPack4Cost();
		
		storeTextTop1.text = store1Pack;
		storeTextTop2.text = store2Pack;
		storeTextTop3.text = store3Pack;
		storeTextTop4.text = store4Pack;
		storeTextBottom1.text = store1Cost;
		storeTextBottom2.text = store2Cost;
		storeTextBottom3.text = store3Cost;
		storeTextBottom4.text = store4Cost;
	}
	
	/// <summary>
	/// Asks IAPController for pack 0 unless a request was made in the last 2 s. The debounce is
	/// armed before the request is sent.
	/// </summary>
	public static void purchaseItem1()
	{
		if(purchaseDebounceActive)
		{
			print("too soon");
			return;
		}
		
		purchaseDebounceActive = true;
		purchaseDebounceStart = Time.timeSinceLevelLoad;
		
		IAPController.purchaseLifePack(0);
	}
	
	/// <summary>
	/// Same debounce as purchaseItem1, requesting pack 1.
	/// </summary>
	public static void purchaseItem2()
	{
		if(purchaseDebounceActive)
		{
			print("too soon");
			return;
		}
		
		purchaseDebounceActive = true;
		purchaseDebounceStart = Time.timeSinceLevelLoad;
		
		IAPController.purchaseLifePack(1);
	}
	
	/// <summary>
	/// Same debounce as purchaseItem1, requesting pack 2.
	/// </summary>
	public static void purchaseItem3()
	{
		if(purchaseDebounceActive)
		{
			print("too soon");
			return;
		}
		
		purchaseDebounceActive = true;
		purchaseDebounceStart = Time.timeSinceLevelLoad;
		
		IAPController.purchaseLifePack(2);
	}
	
	/// <summary>
	/// Same debounce as purchaseItem1, requesting pack 3.
	/// </summary>
	public static void purchaseItem4()
	{
		if(purchaseDebounceActive)
		{
			print("too soon");
			return;
		}
		
		purchaseDebounceActive = true;
		purchaseDebounceStart = Time.timeSinceLevelLoad;
		
		IAPController.purchaseLifePack(3);
	}
	
	/// <summary>
	/// t runs from 0 to 1: the fill shrinks from full width to 0 while the progress bar grows from
	/// 0 to full. At t 0.25 they are 0.75 and 0.25 of progressBarWidth, and their sum is always one
	/// bar width.
	/// </summary>
	public static void setProgressBar(float t)
	{
		loadBarFill.transform.localScale = new Vector3(Mathf.Lerp(progressBarWidth, 0, t), progressBarHeight, progressBarHeight);
		loadBarProgress.transform.localScale = new Vector3(Mathf.Lerp(0, progressBarWidth, t), progressBarHeight, progressBarHeight); 
	}
	
	/// <summary>
	/// Sets only the heart's y: t 0 is the raised start and t 1 the resting end. x and z stay at
	/// heartPosEnd's values.
	/// </summary>
	public static void setHeartAnimationState(float t)
	{
		float yVal;
		
		// During the hide fade the heart moves linearly; otherwise t first passes through
		// heartCurve, so the curve shapes the drop.
		if(fadingOut)
			yVal = Mathf.Lerp(heartPosStart.y, heartPosEnd.y, t);
		else
			yVal = dorbetixUtils.Lerp(heartPosStart.y, heartPosEnd.y, heartCurve.Evaluate(t));
		
		heartGeom.transform.localPosition = new Vector3(heartPosEnd.x, yVal, heartPosEnd.z);
	}
	
	/// <summary>
	/// Applies the fade value t (0 hidden, 1 shown) as alpha to the panel elements. Color is a
	/// struct, so each material color is read, changed and written back. When t reaches 0 or first
	/// leaves it, the objects are deactivated or reactivated.
	/// </summary>
	public static void setAnimationState(float t)
	{
		float targVal = Mathf.Lerp(0, 1, t);
		
		Color tempTint = backingGeom.renderer.material.color;
		tempTint.a = targVal;
		backingGeom.renderer.material.color = tempTint;
		
		targVal = Mathf.Lerp(0, 1, t);
		Color tempTextTint = continueText.renderer.material.color;
		tempTextTint.a = targVal;
		continueText.renderer.material.color = tempTextTint;
		
		targVal = Mathf.Lerp(0, 1, t);
		Color tempButtonTint = closeButton.renderer.material.color;
		tempButtonTint.a = targVal;
		closeButton.renderer.material.color = tempButtonTint;
		
		targVal = Mathf.Lerp(0, 1, t);
		Color tempSkipTextTint = skipText.renderer.material.color;
		tempSkipTextTint.a = targVal;
		skipText.renderer.material.color = tempSkipTextTint;
		
		// With enough hearts, the bottom buttons, skip backing and load bar stay transparent at
		// every t, so only the backing tap is offered. Otherwise they fade with the rest of the
		// panel.
		if(canContinue)
		{
			Color tempA;
			Color tempB;
			
			targVal = 0;
			tempA = buttonLeft.renderer.material.color;
			tempA.a = targVal;
			buttonLeft.renderer.material.color = tempA;
			
			targVal = 0;
			tempB = buttonRight.renderer.material.color;
			tempB.a = targVal;
			buttonRight.renderer.material.color = tempB;
			
			targVal = 0;
			tempA = buttonTextA.renderer.material.color;
			tempA.a = targVal;
			buttonTextA.renderer.material.color = tempA;
			
			targVal = 0;
			tempB = buttonTextB.renderer.material.color;
			tempB.a = targVal;
			buttonTextB.renderer.material.color = tempB;
			
			targVal = 0;
			tempA = skipBacking.renderer.material.color;
			tempA.a = targVal;
			skipBacking.renderer.material.color = tempA;
			
			targVal = 0;
			tempA = loadBarFill.renderer.material.color;
			tempA.a = targVal;
			loadBarFill.renderer.material.color = tempA;
			
			targVal = 0;
			tempA = loadBarProgress.renderer.material.color;
			tempA.a = targVal;
			loadBarProgress.renderer.material.color = tempA;
		}
		else
		{
			targVal = Mathf.Lerp(0, 1, t);
			Color tempButtonLeft = buttonLeft.renderer.material.color;
			tempButtonLeft.a = targVal;
			buttonLeft.renderer.material.color = tempButtonLeft;
			
			targVal = Mathf.Lerp(0, 1, t);
			Color tempButtonRight = buttonRight.renderer.material.color;
			tempButtonRight.a = targVal;
			buttonRight.renderer.material.color = tempButtonRight;
			
			targVal = Mathf.Lerp(0, 1, t);
			Color tempButtonAText = buttonTextA.renderer.material.color;
			tempButtonAText.a = targVal;
			buttonTextA.renderer.material.color = tempButtonAText;
			
			targVal = Mathf.Lerp(0, 1, t);
			Color tempButtonBText = buttonTextB.renderer.material.color;
			tempButtonBText.a = targVal;
			buttonTextB.renderer.material.color = tempButtonBText;
			
			targVal = Mathf.Lerp(0, 1, t);
			Color tempSkipBacking = skipBacking.renderer.material.color;
			tempSkipBacking.a = targVal;
			skipBacking.renderer.material.color = tempSkipBacking;
			
			targVal = Mathf.Lerp(0, 1, t);
			Color tempBarFill = loadBarFill.renderer.material.color;
			tempBarFill.a = targVal;
			loadBarFill.renderer.material.color = tempBarFill;
			
			targVal = Mathf.Lerp(0, 1, t);
			Color tempBarProgress = loadBarProgress.renderer.material.color;
			tempBarProgress.a = targVal;
			loadBarProgress.renderer.material.color = tempBarProgress;
		}
		
		// setup active state
		if(t <= 0 && itemsVisible)
			setActiveState(false);
		
		// itemsVisible makes each transition fire only once. t of exactly 0 hides everything, and
		// a fade-in reactivates everything on its first frame with t above 0.
		if(t != 0 && !itemsVisible)
			setActiveState(true);
	}
	
	/// <summary>
	/// Also starts or stops the heart's particles along with the panel; setStoreItemState handles
	/// the store objects separately.
	/// </summary>
	public static void setActiveState(bool state)
	{
		if(!state)
		{
			itemsVisible = false;
			continueParticles.Stop();
		}
		else
		{
			itemsVisible = true;
			continueParticles.Play();
		}
		
		heartGeom.SetActive(state);
		backingGeom.SetActive(state);
		buttonLeft.SetActive(state);
		buttonRight.SetActive(state);
		buttonTextA.gameObject.SetActive(state);
		buttonTextB.gameObject.SetActive(state);
		skipText.gameObject.SetActive(state);
		continueText.gameObject.SetActive(state);
		closeButton.gameObject.SetActive(state);
		skipBacking.SetActive(state);
		loadBarFill.SetActive(state);
		loadBarProgress.SetActive(state);
	}
	
	/// <summary>
	/// Starts the fade-in and decides how this continue is paid for. It is ignored while the panel
	/// is already visible or mid-fade, so repeated calls during a transition do nothing. The
	/// countdown starts later, from showComplete.
	/// </summary>
	public static void show()
	{
		if(isVisible)
			return;
		
		if(animationActive)
			return;
		
		animationStartTime = Time.timeSinceLevelLoad;
		animationActive = true;
		animationStartVal = 0;
		animationEndVal = 1;
		
		isVisible = true;
		
		setProgressBar(0);
		wasRejected = false;
		
		heartAnimationActive = true;
		fadingOut = false;
		
		// a player needs more hearts to continue after a certain point
		numContinuesThisSession++;
		
		attemptingContinue = false;
		hideAfterStoreExit = false;
		fullyVisible = false;
		
		// we need to know how many hearts are required to continue or trigger a "get more" popup
		int currentHeartsRequired;
		// With 9 entries the index stops at 8; for example, the 3rd show reads heartsRequired[3]
		// and the 20th reads heartsRequired[8].
		if(numContinuesThisSession <= heartsRequired.Length - 1)
			currentHeartsRequired = numContinuesThisSession;
		else
			currentHeartsRequired = heartsRequired.Length - 1; // if more continues are viewed than the heartsRequired has available, limit to the latest value
		
		numHeartsCurrentlyNeeded = heartsRequired[currentHeartsRequired];
		
		// Enough hearts gives the short 5 s timer and a hearts-required label; too few gives the
		// 10 s timer and the skip label.
		if(headsUpController.heartCount >= numHeartsCurrentlyNeeded)
		{
			canContinue = true;
			timerDuration = timerDurationShort;
			
			// Singular or plural wording; for example, needing 3 gives "3 " followed by the plural
			// text.
			if(numHeartsCurrentlyNeeded == 1)
				skipText.text = localize.getHeartRequired();
			else
				skipText.text = "" + numHeartsCurrentlyNeeded + " " + localize.getHeartsRequired();
		}
		else
		{
			canContinue = false;
			timerDuration = timerDurationLong;
			skipText.text = localize.getSkipText();
			buttonTextB.text = localize.getContinue() + ": " + numHeartsCurrentlyNeeded + "x";
		}
		
		// update counter before timer activation
		setClockText((int)timerDuration);
		
		calculateFPS.checkPipeGeomCall = false;
		calculateFPS.checkFPSCall = true;
		
		// Sets the right button's texture and label at once, without the fade that
		// switchButtonImage uses.
		manageButtonState();
		
		// Records the heart and diamond balances at the moment the prompt appears.
		analytics.trackEvent("continue_shown", -1, "");
		analytics.trackUserUpdate("heart_balance", "" + headsUpController.heartCount);
		analytics.trackUserUpdate("diamond_balance", "" + headsUpController.diamondCount);
	}
	
	/// <summary>
	/// Starts the fade-out from 1 to 0. Because fadingOut is set, the fade also raises the heart
	/// back up, and hideComplete runs when it ends. The call is ignored when the panel is not
	/// visible or mid-fade, so a hide requested during the fade-in is dropped.
	/// </summary>
	public static void hide()
	{
		if(!isVisible)
			return;
		
		if(animationActive)
			return;
		
		animationStartTime = Time.timeSinceLevelLoad;
		animationActive = true;
		animationStartVal = 1;
		animationEndVal = 0;
		
		isVisible = true;
		fadingOut = true;
		
		// Stops any heart drop still running, because the fade-out moves the heart itself.
		heartAnimationActive = false;
		
		fullyVisible = false;
		
		if(headsUpController.heartCount == 0)
			analytics.trackEvent("heartless_fail", -1, "");
		else
			analytics.trackEvent("heart_fail", -1, "");
		
		analytics.trackEvent("player_died", -1, "");
	}
	
	/// <summary>
	/// Runs when the fade-in finishes. It puts the character's rigidbody to sleep, raises
	/// stopCameraMotion, and only then starts the countdown, so the full timer runs after the panel
	/// is fully shown.
	/// </summary>
	public static void showComplete()
	{
		stopCameraMotion = true;
		characterController.physicsObject.rigidbody.Sleep();
		
		fullyVisible = true;
		activateTimer();
	}
	
	/// <summary>
	/// End of the fade-out; whether the game continues or ends depends only on
	/// continueGameAfterTransition.
	/// </summary>
	public static void hideComplete()
	{
		isVisible = false;
		stopCameraMotion = false;
		
		if(continueGameAfterTransition)
			coreController.continueGame();
		else
			coreController.endGame();
	}
	
	/// <summary>
	/// Both values use the same SmoothStep of elapsed / 0.4 s. moveDelta always goes from 0 to 1
	/// and marks completion, while animVal moves between the start and end values. At 0.2 s elapsed
	/// both are at their midpoint.
	/// </summary>
	public static void manageAnimation()
	{
		float moveDelta = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animationStartTime)/animationDuration);
		float animVal = Mathf.SmoothStep(animationStartVal, animationEndVal, (Time.timeSinceLevelLoad - animationStartTime)/animationDuration);
		setAnimationState(animVal);
		
		if(fadingOut)
			setHeartAnimationState(animVal);
		
		if(moveDelta >= 1)
		{
			animationActive = false;
			
			// The end value decides which completion runs: a fade ending at 1 calls showComplete,
			// and one ending at 0 calls hideComplete.
			if(animVal >= 0.7f)
				showComplete();
			
			if(animVal <= 0.1f)
				hideComplete();
		}
	}
	
	/// <summary>
	/// Reuses the start time and values of the last show or hide fade but stretches them over 1.3
	/// s, so after show the heart drops from its start point to its end point. When hideStore turns
	/// it back on long after that fade, the first call already lands on the end value and stops.
	/// </summary>
	public static void manageHeartAnimation()
	{
		float moveDelta = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animationStartTime)/heartAnimationDuration);
		float animVal = Mathf.SmoothStep(animationStartVal, animationEndVal, (Time.timeSinceLevelLoad - animationStartTime)/heartAnimationDuration);
		setHeartAnimationState(animVal);
		
		if(moveDelta >= 1)
			heartAnimationActive = false;
	}
	
	/// <summary>
	/// tl is the whole number of seconds shown after the localized continue word in upper case.
	/// </summary>
	public static void setClockText(int tl)
	{
		lastTimeUpdate = tl;
		continueText.text = localize.getContinue().ToUpper() + ": " + (lastTimeUpdate);
	}
	
	/// <summary>
	/// Only records the start time; show chose the duration earlier.
	/// </summary>
	public static void activateTimer()
	{
		timerActive = true;
		timerStartTime = Time.timeSinceLevelLoad;
	}
	
	public static void manageTimer()
	{
		// The elapsed fraction of timerDuration, clamped to 0..1; for example, 2 s into a 5 s
		// timer gives 0.4.
		float percentVal = Mathf.Clamp01(Mathf.Abs(1 - (timerStartTime + timerDuration - Time.timeSinceLevelLoad) * 100.0f/timerDuration * 0.01f));
		// Adding 1 before truncating rounds the remaining time up: 4.3 s left shows 5, and the
		// last second shows 1.
		int timeLeft = (int)(1 + (timerStartTime + timerDuration - Time.timeSinceLevelLoad));
		if(timeLeft != lastTimeUpdate)
		{
			setClockText(timeLeft);
		}
		
		setProgressBar(percentVal);
		
		// Expiry is checked after the bar is drawn, so the bar is full before the prompt starts
		// hiding.
		if(percentVal >= 1)
		{
			timerActive = false;
			timerExpired();
		}
	}
	
	/// <summary>
	/// Does nothing while a heart-continue attempt is running; otherwise fades out and marks the
	/// continue as declined.
	/// </summary>
	public static void timerExpired()
	{
		if(attemptingContinue)
			return;
		
		hide();
		continueRejected();
		analytics.trackEvent("continue_timer_expired", -1, "");
		analytics.setCurrencyGiven("Diamond", headsUpController.diamondCount);
	}
	
	/// <summary>
	/// Skip from the skip backing or the close button. It is ignored while the store is open;
	/// otherwise it stops the countdown before fading out.
	/// </summary>
	public static void manualSkip()
	{
		if(storeVisible) // nothing to do here
			return;
		
		timerActive = false;
		hide();
		continueRejected();
		analytics.trackEvent("continue_manually_skipped", -1, "");
	}
	
	/// <summary>
	/// wasRejected, which show resets, makes the denial sound and event happen once per prompt,
	/// whether the timer or a skip got there first. Clearing continueGameAfterTransition makes
	/// hideComplete end the game.
	/// </summary>
	public static void continueRejected()
	{
		if(wasRejected)
			return;
		
		wasRejected = true;
		continueGameAfterTransition = false;
		audioController.continueDenied();
		analytics.trackEvent("continue_declined", -1, "");
	}
	
	/// <summary>
	/// Freezes the prompt: stops manageTimer, draws the bar full and shows 0 seconds.
	/// </summary>
	public static void deactivateTimer()
	{
		timerActive = false;
		setProgressBar(1);
		setClockText(0);
	}
	
	/// <summary>
	/// Handles touches on the backing, and is ignored during the panel fade or a right-button swap.
	/// With enough hearts it deducts them and fades out to continue, going through the store's
	/// fade-out first when the store is open. Without enough hearts it gives feedback and opens the
	/// store.
	/// </summary>
	public static void attemptHeartContinue()
	{
		if(animationActive)
			return;
		
		if(buttonAnimating)
			return;
		
		// Marked before anything else so that timerExpired stays blocked. The countdown is stopped
		// even when there are too few hearts.
		attemptingContinue = true;
		
		deactivateTimer();
		
		// enough hearts available
		if(headsUpController.heartCount >= numHeartsCurrentlyNeeded)
		{
			attemptingContinue = true;
			continueGameAfterTransition = true;
			headsUpController.deductHearts(numHeartsCurrentlyNeeded);
			analytics.trackEvent("spent_continue_hearts", -1, "");
			
			// With the store open, the store fades out first and storeIsHidden then calls hide, so
			// two fades run one after the other.
			if(storeVisible)
			{
				hideAfterStoreExit = true;
				hideStore();
			}
			else
				hide();
		}
		// not enough hearts
		else
		{
			// Without enough hearts the player gets a sound and a full-strength vignette hit.
			audioController.collectCoin();
			vignetteController.set_hit_feedback(1.0f);

			if(!storeVisible)
				showStore();
		}
	}
	
	/// <summary>
	/// Starts the 0.5 s store fade-in. The heart drop is stopped because setStoreState now sets the
	/// heart's position, raising it as the store appears, and the right button fades to its cancel
	/// texture.
	/// </summary>
	public static void showStore()
	{
		if(showStoreActive)
			return;
		
		showStoreActive = true;
		storeVisible = true;
		showStoreStartTime = Time.timeSinceLevelLoad;
		showStoreStartVal = 0;
		showStoreEndVal = 1;
		heartAnimationActive = false;
		hideAfterStoreExit = false;
		continueParticles.Stop();
		
		analytics.trackEvent("continue_store_shown", -1, "");
		
		switchButtonImage(2);
	}
	
	/// <summary>
	/// Reverses the store fade. The heart animation restarts so the heart returns to its end point,
	/// the particles resume, and the right button fades back to the state that
	/// getDefaultButtonState picks.
	/// </summary>
	public static void hideStore()
	{
		if(!storeVisible)
			return;
		
		print("Hiding the store...");
		
		showStoreActive = true;
		showStoreStartTime = Time.timeSinceLevelLoad;
		showStoreStartVal = 1;
		showStoreEndVal = 0;
		heartAnimationActive = true;
		continueParticles.Play();
		
		storeVisible = false;
		attemptingContinue = false;
		
		int newState = getDefaultButtonState();
		switchButtonImage(newState);
	}
	
	/// <summary>
	/// Called once the store fade-out finishes; it goes on to hide only when a heart spend asked
	/// for it.
	/// </summary>
	public static void storeIsHidden()
	{
		print("Store is hidden");
		if(hideAfterStoreExit)
		{
			print("Now hiding the rest");
			hide();
		}
	}
	
	/// <summary>
	/// Same SmoothStep pattern as manageAnimation, over 0.5 s. A fade that ends near 0 reports
	/// storeIsHidden; a fade-in ends silently.
	/// </summary>
	public static void manageStoreAnimation()
	{
		float moveDelta = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - showStoreStartTime)/storeAnimationDuration);
		float animVal = Mathf.SmoothStep(showStoreStartVal, showStoreEndVal, (Time.timeSinceLevelLoad - showStoreStartTime)/storeAnimationDuration);
		setStoreState(animVal);
		
		if(moveDelta >= 1)
		{
			showStoreActive = false;
			
			if(animVal <= 0.1f)
				storeIsHidden();
		}
	}
	
	/// <summary>
	/// state 0 shows the continue panel and 1 shows the store. The panel texts, close button, skip
	/// area and load bar take alpha 1 - state, while the tiles, free images and store texts take
	/// state. The backing and bottom buttons are left alone. The heart follows 1 - state, so at
	/// state 1 it sits at its raised start point.
	/// </summary>
	public static void setStoreState(float state)
	{
		setHeartAnimationState(1 - state);
		
		float targVal;

		targVal = Mathf.Lerp(0, 1, (1 - state));
		Color tempTextTint = continueText.renderer.material.color;
		tempTextTint.a = targVal;
		continueText.renderer.material.color = tempTextTint;
		
		targVal = Mathf.Lerp(0, 1, (1 - state));
		Color tempButtonTint = closeButton.renderer.material.color;
		tempButtonTint.a = targVal;
		closeButton.renderer.material.color = tempButtonTint;
		
		targVal = Mathf.Lerp(0, 1, (1 - state));
		Color tempSkipTintBacking = skipBacking.renderer.material.color;
		tempSkipTintBacking.a = targVal;
		skipBacking.renderer.material.color = tempSkipTintBacking;
		
		targVal = Mathf.Lerp(0, 1, (1 - state));
		Color tempTintBarFill = loadBarFill.renderer.material.color;
		tempTintBarFill.a = targVal;
		loadBarFill.renderer.material.color = tempTintBarFill;
		
		targVal = Mathf.Lerp(0, 1, (1 - state));
		Color tempTintBarProgress = loadBarProgress.renderer.material.color;
		tempTintBarProgress.a = targVal;
		loadBarProgress.renderer.material.color = tempTintBarProgress;
		
		targVal = Mathf.Lerp(0, 1, (1 - state));
		Color tempSkipTintText = skipText.renderer.material.color;
		tempSkipTintText.a = targVal;
		skipText.renderer.material.color = tempSkipTintText;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintB1 = storeBacking1.renderer.material.color;
		tempTintB1.a = targVal;
		storeBacking1.renderer.material.color = tempTintB1;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintB2 = storeBacking2.renderer.material.color;
		tempTintB2.a = targVal;
		storeBacking2.renderer.material.color = tempTintB2;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintB3 = storeBacking3.renderer.material.color;
		tempTintB3.a = targVal;
		storeBacking3.renderer.material.color = tempTintB3;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintB4 = storeBacking4.renderer.material.color;
		tempTintB4.a = targVal;
		storeBacking4.renderer.material.color = tempTintB4;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintf1 = storeitemFree1.renderer.material.color;
		tempTintf1.a = targVal;
		storeitemFree1.renderer.material.color = tempTintf1;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintf2 = storeitemFree2.renderer.material.color;
		tempTintf2.a = targVal;
		storeitemFree2.renderer.material.color = tempTintf2;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintf3 = storeitemFree3.renderer.material.color;
		tempTintf3.a = targVal;
		storeitemFree3.renderer.material.color = tempTintf3;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintf4 = storeitemFree4.renderer.material.color;
		tempTintf4.a = targVal;
		storeitemFree4.renderer.material.color = tempTintf4;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintST1 = storeTextTop1.gameObject.renderer.material.color;
		tempTintST1.a = targVal;
		storeTextTop1.gameObject.renderer.material.color = tempTintST1;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintST2 = storeTextTop2.gameObject.renderer.material.color;
		tempTintST2.a = targVal;
		storeTextTop2.gameObject.renderer.material.color = tempTintST2;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintST3 = storeTextTop3.gameObject.renderer.material.color;
		tempTintST3.a = targVal;
		storeTextTop3.gameObject.renderer.material.color = tempTintST3;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintST4 = storeTextTop4.gameObject.renderer.material.color;
		tempTintST4.a = targVal;
		storeTextTop4.gameObject.renderer.material.color = tempTintST4;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintSB1 = storeTextBottom1.gameObject.renderer.material.color;
		tempTintSB1.a = targVal;
		storeTextBottom1.gameObject.renderer.material.color = tempTintSB1;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintSB2 = storeTextBottom2.gameObject.renderer.material.color;
		tempTintSB2.a = targVal;
		storeTextBottom2.gameObject.renderer.material.color = tempTintSB2;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintSB3 = storeTextBottom3.gameObject.renderer.material.color;
		tempTintSB3.a = targVal;
		storeTextBottom3.gameObject.renderer.material.color = tempTintSB3;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintSB4 = storeTextBottom4.gameObject.renderer.material.color;
		tempTintSB4.a = targVal;
		storeTextBottom4.gameObject.renderer.material.color = tempTintSB4;
		
		targVal = Mathf.Lerp(0, 1, state);
		Color tempTintST = storeText.gameObject.renderer.material.color;
		tempTintST.a = targVal;
		storeText.gameObject.renderer.material.color = tempTintST;
		
		// storeItemsVisible limits activation changes to the moments when state reaches 0 or rises
		// above it.
		if(state <= 0 && storeItemsVisible)
			setStoreItemState(false);
		
		if(state > 0 && !storeItemsVisible)
			setStoreItemState(true);
	}
	
	public static void setStoreItemState(bool isActive)
	{
		storeText.gameObject.SetActive(isActive);
		
		// Free images are shown only to non-premium players, but they are always hidden along with
		// the rest.
		if((premiumController.isPremium == 0) || (isActive == false))
		{
			storeitemFree1.SetActive(isActive);
			storeitemFree2.SetActive(isActive);
			storeitemFree3.SetActive(isActive);
			storeitemFree4.SetActive(isActive);
		}
		
		storeBacking1.SetActive(isActive);
		storeBacking2.SetActive(isActive);
		storeBacking3.SetActive(isActive);
		storeBacking4.SetActive(isActive);
		
		storeTextTop1.gameObject.SetActive(isActive);
		storeTextTop2.gameObject.SetActive(isActive);
		storeTextTop3.gameObject.SetActive(isActive);
		storeTextTop4.gameObject.SetActive(isActive);
		storeTextBottom1.gameObject.SetActive(isActive);
		storeTextBottom2.gameObject.SetActive(isActive);
		storeTextBottom3.gameObject.SetActive(isActive);
		storeTextBottom4.gameObject.SetActive(isActive);
		
		storeItemsVisible = isActive;
	}
	
	/// <summary>
	/// Returns 0 when a video can be shown and 1 otherwise, and always 0 in the editor. Both values
	/// give the same texture and label in setButtonTexture.
	/// </summary>
	public static int getDefaultButtonState()
	{
		int retVal;
		
		if(videoController.isVideoAvailable())
			retVal = 0;
		else
			retVal = 1;
		
		if (Application.isEditor)
		{
			retVal = 0;
		}

		return retVal;
	}
	
	public static void manageButtonState()
	{
		setButtonTexture(getDefaultButtonState());
	}
	
	/// <summary>
	/// Swaps the right button's texture and label at once; switchButtonImage calls this at the
	/// midpoint of its fade.
	/// </summary>
	public static void setButtonTexture(int version)
	{
		Texture newTexture = null;
		string newButtonText = null;
		
		if(version == 0 || version == 1)
		{
			newTexture = buttonTextureB;
			newButtonText = localize.buyLives();
		}
		else
		{
			newTexture = buttonTextureC;
			newButtonText = localize.cancel();
		}
		
		buttonTextB.text = newButtonText;
		buttonRight.renderer.material.mainTexture = newTexture;
		
		currentButtonState = version;
	}
	
	/// <summary>
	/// Starts a 0.7 s fade of the right button, out and back in, that swaps to newVersion halfway.
	/// A request made while one is running is dropped, so the earlier target wins.
	/// </summary>
	public static void switchButtonImage(int newVersion)
	{
		if(buttonAnimating)
			return;
		
		buttonAnimating = true;
		buttonIsSwitched = false;
		
		buttonAnimationStartTime = Time.timeSinceLevelLoad;
		buttonNextVersion = newVersion;
	}
	
	/// <summary>
	/// firstHalf takes alpha from 1 to 0 over the first 0.35 s, and secondHalf from 0 to 1 over the
	/// next 0.35 s. moveDelta over the full 0.7 s crosses 0.5 exactly at 0.35 s because SmoothStep
	/// is symmetric, and that is where the texture changes. At 0.175 s elapsed the alpha is 0.5.
	/// </summary>
	public static void manageButtonAnimation()
	{
		float buttonAnimationHalfDuration = buttonAnimationDuration * 0.5f;
		
		float moveDelta = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - buttonAnimationStartTime)/buttonAnimationDuration);
		float firstHalf = Mathf.SmoothStep(1, 0, (Time.timeSinceLevelLoad - buttonAnimationStartTime)/buttonAnimationHalfDuration);
		float secondHalf = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - (buttonAnimationStartTime + buttonAnimationHalfDuration))/buttonAnimationHalfDuration);
		
		float alphaToSet;
		
		if(moveDelta < 0.5f)
			alphaToSet = firstHalf;
		else
		{
			if(!buttonIsSwitched)
			{
				setButtonTexture(buttonNextVersion);
				buttonIsSwitched = true;
			}
			
			alphaToSet = secondHalf;
		}
		
		Color tempTextTintA = buttonTextB.renderer.material.color;
		tempTextTintA.a	= alphaToSet;
		buttonTextB.renderer.material.color = tempTextTintA;
		
		Color tempTint = buttonRight.renderer.material.color;
		tempTint.a	= alphaToSet;
		buttonRight.renderer.material.color = tempTint;
		
		// On the last frame secondHalf is clamped at 1, so the button ends fully opaque.
		if(moveDelta >= 1)
			buttonAnimating = false;
	}
	
	/// <summary>
	/// Callback for videoController.showVideo: a completed view adds one heart, and the player
	/// still has to touch the backing to spend it.
	/// </summary>
	public static void videoViewComplete(bool wasViewed)
	{
		if(wasViewed)
			headsUpController.increaseHeartCount(1);
	}
	
	/// <summary>
	/// Video button, ignored during the panel fade, mid button swap, or while its alpha is 0 (the
	/// canContinue case). With a video available it stops the countdown and plays the video; in the
	/// editor the heart is granted without a video.
	/// </summary>
	public static void leftButtonClicked()
	{
		if(buttonAnimating)
			return;
		
		if(animationActive)
			return;
		
		// do not do the thing if the button is shown active, but set to 0 alpha
		if(buttonLeft.renderer.material.color.a == 0)
			return;
		
		if(videoController.isVideoAvailable())
		{
			deactivateTimer();
			
			if(Application.isEditor)
				videoViewComplete(true);
			else
			{
				videoController.showVideo(videoViewComplete);
				analytics.trackEvent("continue_video_view", -1, "");
			}
		}
		// should not happen
		else
		{
			// No video available: feedback only, plus one heart when running in the editor.
			audioController.flap();
			vignetteController.set_hit_feedback(1.0f);
			
			if (Application.isEditor)
			{
				headsUpController.increaseHeartCount(1);
			}
		}
	}
	
	/// <summary>
	/// States 0 and 1 stop the countdown and open the store; state 2 closes it. It uses the same
	/// guards as leftButtonClicked.
	/// </summary>
	public static void rightButtonClicked()
	{
		if(buttonAnimating)
			return;
		
		if(animationActive)
			return;
		
		// do not do the thing if the button is shown active, but set to 0 alpha
		if(buttonRight.renderer.material.color.a == 0)
			return;
		
		// buy lives popup showing
		if(currentButtonState == 0 || currentButtonState == 1)
		{
			deactivateTimer();
			audioController.collectCoin();
			
			// only show if not already shown
			if(!storeVisible)
				showStore();
		}
		else
		{
			if(storeVisible)
				hideStore();
		}
	}
}
