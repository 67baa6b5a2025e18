/*
 * Runs a five-star rating panel through static state, so other code can call show, hide and setup
 * without holding an instance. Awake copies the inspector references into static fields, and setup
 * then lays out the close button, stars, text and rate button from a given width and wires the
 * star and touch callbacks. show and hide start a timed fade that Update advances through
 * manageAnimation, which calls manageAnimationState each frame to set every element's alpha. While
 * the panel is visible and no star has been tapped, the stars sweep up and down on their own.
 * After a tap, the rate button counts the lit stars to pick what to open. Awake must run before
 * setup, because setup reads the static references.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ratingController : MonoBehaviour {
	
	public Color _buttonColor;
	[System.NonSerialized]
	public static Color buttonColor;
	
	public GameObject _buttonBacking;
	[System.NonSerialized]
	public static GameObject buttonBacking;
	
	public Transform _topTransform; 
	[System.NonSerialized]
	public static Transform topTransform;
	
	public GameObject _closeButton;
	[System.NonSerialized]
	public static GameObject closeButton;
	
	public TextMesh _topText;
	[System.NonSerialized]
	public static TextMesh topText;
	
	public TextMesh _buttonText;
	[System.NonSerialized]
	public static TextMesh buttonText;
	
	public GameObject _star1;
	[System.NonSerialized]
	public static GameObject star1;
	[System.NonSerialized]
	public static starController star1Controller;
	public GameObject _star2;
	[System.NonSerialized]
	public static GameObject star2;
	[System.NonSerialized]
	public static starController star2Controller;
	public GameObject _star3;
	[System.NonSerialized]
	public static GameObject star3;
	[System.NonSerialized]
	public static starController star3Controller;
	public GameObject _star4;
	[System.NonSerialized]
	public static GameObject star4;
	[System.NonSerialized]
	public static starController star4Controller;
	public GameObject _star5;
	[System.NonSerialized]
	public static GameObject star5;
	[System.NonSerialized]
	public static starController star5Controller;
	/// <summary>
	/// Index order is star1 to star5, and setup and setStarInt rely on slot i of both arrays being
	/// the same star.
	/// </summary>
	[System.NonSerialized]
	public static GameObject[] allStars = new GameObject[5];
	[System.NonSerialized]
	public static starController[] allStarControllers = new starController[5];
	
	public Shader _textSortShader;
	[System.NonSerialized]
	public static Shader textSortShader;
	
	// Animation properties.
	[System.NonSerialized]
	public static float animationStartTime;
	[System.NonSerialized]
	public static bool animationActive;
	/// <summary>
	/// The fade eases from animationStart to animationEnd, 0 to 1 on show and 1 to 0 on hide, and
	/// animationType 0 or 1 picks guiShown or guiHidden at the end.
	/// </summary>
	[System.NonSerialized]
	public static float animationStart;
	[System.NonSerialized]
	public static float animationEnd;
	[System.NonSerialized]
	public static int animationType;
	/// <summary>
	/// Measured in seconds of Time.timeSinceLevelLoad.
	/// </summary>
	[System.NonSerialized]
	public static float animationDuration = 0.25f;
	
	[System.NonSerialized]
	public static bool isVisible;
	
	[System.NonSerialized]
	public static float guiWidth;
	[System.NonSerialized]
	public static float guiHeight;
	[System.NonSerialized]
	public static float guiDepth;
	
	[System.NonSerialized]
	public static float guiPadding;
	
	[System.NonSerialized]
	public static bool usermanipulated;
	
	/// <summary>
	/// Holds the last value passed to setStarInt, from -1 to 5, and both -1 and 5 leave every star
	/// unlit.
	/// </summary>
	[System.NonSerialized]
	public static int lastAutoHeartInt;
	
	[System.NonSerialized]
	public static bool contentVisible;
	
	/// <summary>
	/// Adapts a C# lambda to Boo's ICallable, which starController.onChange and
	/// touchTracker.onTouchStart accept, and Call forwards the argument array unchanged.
	/// </summary>
	public sealed class callbackWrapper : ICallable {
		private readonly System.Func<object[], object> target;
		
		public callbackWrapper(System.Func<object[], object> target) {
			this.target = target;
		}
		
		public object Call(object[] args) {
			return target(args);
		}
	}
	
	/// <summary>
	/// Each star object must carry a starController. Both text meshes get textSortShader on their
	/// materials.
	/// </summary>
	public virtual void Awake() {
		
		animationActive = false;
		
		isVisible = false;
		
		usermanipulated = false;
		
		contentVisible = true;
		
		buttonBacking = _buttonBacking;
		
		topTransform = _topTransform;
				
		buttonText = _buttonText;
		
		topText = _topText;
		
		closeButton = _closeButton;
		
		textSortShader = _textSortShader;
		
		star1 = _star1;
		star1Controller = (starController)star1.GetComponent(typeof(starController));
		star2 = _star2;
		star2Controller = (starController)star2.GetComponent(typeof(starController));
		star3 = _star3;
		star3Controller = (starController)star3.GetComponent(typeof(starController));
		star4 = _star4;
		star4Controller = (starController)star4.GetComponent(typeof(starController));
		star5 = _star5;
		star5Controller = (starController)star5.GetComponent(typeof(starController));
		
		buttonColor = _buttonColor;
		
		allStars[0] = star1;
		allStars[1] = star2;
		allStars[2] = star3;
		allStars[3] = star4;
		allStars[4] = star5;
		
		allStarControllers[0] = star1Controller;
		allStarControllers[1] = star2Controller;
		allStarControllers[2] = star3Controller;
		allStarControllers[3] = star4Controller;
		allStarControllers[4] = star5Controller;
		
		
		buttonText.renderer.material.shader = textSortShader;
		topText.renderer.material.shader = textSortShader;
	}
	
	/// <summary>
	/// isVisible stays true through a hide fade until guiHidden runs, so the auto sweep continues
	/// while the panel fades out.
	/// </summary>
	public virtual void Update() {
		
		if(animationActive) {
			manageAnimation();
		}
		
		if(isVisible && !usermanipulated) {
			manageStarAnimation();
		}
		
	}
	
	/// <summary>
	/// A call made mid-fade is ignored. isVisible is set at once, so the sweep starts during the
	/// fade-in.
	/// </summary>
	public static void show() {
		if(animationActive) {
			return;
		}
		
		animationStartTime = Time.timeSinceLevelLoad;
		animationActive = true;
		animationStart = 0;
		animationEnd = 1;
		animationType = 0;
		
		isVisible = true;
		
		prepForShow();
	}
	
	/// <summary>
	/// The rating-screen flag on guiController clears at once, but isVisible clears only when the
	/// fade completes.
	/// </summary>
	public static void hide() {
		if(animationActive) {
			return;
		}
		
		guiController.showRatingScreen = false;
		
		animationStartTime = Time.timeSinceLevelLoad;
		animationActive = true;
		animationStart = 1;
		animationEnd = 0;
		animationType = 1;
	}
	
	public static void manageAnimation() {
		// SmoothStep clamps, so after 0.125 s of 0.25 the ratio is 0.5 and both values are 0.5,
		// and past 0.25 s they hold at their ends. percentPosition always runs 0 to 1, so the
		// completion check works in either direction.
		float percentPosition = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animationStartTime)/animationDuration);
		float animationState = Mathf.SmoothStep(animationStart, animationEnd, ((Time.timeSinceLevelLoad - animationStartTime)/animationDuration));
	
		manageAnimationState(animationState, true);
		
		if(percentPosition >= 1) {
			if(animationType == 0) {
				guiShown();
			}
			if(animationType == 1) {
				guiHidden();
			}
			animationActive=false;
		}
	}
	
	/// <summary>
	/// Example width 10: padding 0.3, close button size 1 at x 4.2, heartWidth (10 - 0.6) / 5 =
	/// 1.88, and startPosX 3.76, so the stars sit at -3.76, -1.88, 0, 1.88 and 3.76, centred.
	/// </summary>
	public static void setup(float width, float height, float depth, float offsetPosY) {
		guiWidth = width;
		guiHeight = height;
		guiDepth = depth;
		
		guiPadding = guiWidth * 0.03f;
		
		// Setup pos of the top section.
		topTransform.localPosition = new Vector3(0, offsetPosY, guiDepth);
				
		// Setup the close button.
		float closeButtonWidth = guiWidth * 0.1f;
		closeButton.transform.localPosition = new Vector3((guiWidth * 0.5f) - (closeButtonWidth * 0.5f) - guiPadding, (guiHeight * 0.5f) - (closeButtonWidth * 0.5f) - guiPadding,  0);
		closeButton.transform.localScale = new Vector3(closeButtonWidth, closeButtonWidth, closeButtonWidth);
		
		
		// Setup the hearts.
		float heartWidth = (guiWidth - (guiPadding * 2)) / 5.0f;
		float startPosX = (guiWidth * 0.5f) - (heartWidth * 0.5f) - guiPadding;
		
		float heartDepth = -0.001f;
		
		int heartInt = 0;
		foreach(GameObject heart in allStars) {
			heart.transform.localScale = new Vector3(heartWidth, heartWidth, heartWidth);
			heart.transform.localPosition = new Vector3(-startPosX + (heartInt * heartWidth), 0, heartDepth);
			
			starController controller = allStarControllers[heartInt];
			
			controller.onChange(new callbackWrapper(args => { starChanged((starController)args[0]); return null; }));
			
			// Gives each star its index 0 to 4, which starChanged reads back through getInt.
			controller.setInt(heartInt);
			
			heartInt++;
		}
		
		// Setup Top text.
		
		float topTextScale = guiWidth * 0.013f;
		
		topText.transform.localScale = new Vector3(topTextScale, topTextScale, topTextScale);
		topText.transform.localPosition = new Vector3(0, (heartWidth * 0.5f) + guiPadding, 0);
		
		// Setup the button.
		
		float buttonHeight = heartWidth;
		// Puts the button below the stars, half a star plus two paddings plus half a button under
		// the centre line.
		float buttonPosY = -((heartWidth * 0.5f) + (guiPadding * 2) + (buttonHeight * 0.5f));
		
		buttonBacking.transform.localScale = new Vector3(guiWidth - (guiPadding * 2), buttonHeight, 1);
		buttonBacking.transform.localPosition = new Vector3(0, buttonPosY, -0.001f);
	
		buttonText.transform.localScale = new Vector3(topTextScale, topTextScale, topTextScale);
		buttonText.transform.localPosition = new Vector3(0, buttonPosY, -0.002f); 
		
		buttonBacking.renderer.material.color = buttonColor;
		
		buttonText.renderer.material.color = new Color(0, 0, 0, 1);
		
		// Setup button touch events.
		
		touchTracker.onTouchStart(closeButton, new callbackWrapper(args => { manageCloseButton(); return null; }));
		touchTracker.onTouchStart(buttonBacking, new callbackWrapper(args => { manageRateButton(); return null; }));
		
		// Setup Text.
		topText.text = localize.getLoveText();
		buttonText.text = localize.getRateText();
		
		// State 0 leaves everything transparent and, with contentVisible true from Awake,
		// deactivates topTransform. autoFade is false, so the scoreboard text is left alone here.
		manageAnimationState(0, false);
		
	}
	
	public static void manageCloseButton() {
		hide();
	}
	
	public static void manageRateButton() {
		// Like show and hide, a tap mid-fade is dropped, so a rating is given once.
		if(animationActive) {
			return;
		}
		// Until a star has been tapped, the button only plays a sound.
		if(usermanipulated == false) {
			audioController.flap();
			return;
		}
		
		int selectedHearts = 0;
		
		foreach(starController controller in allStarControllers) {
			if(controller.isActive()) {
				selectedHearts++;
			}
		}
		
		// Four or five lit stars add one heart and open one page, and fewer open the other. Either
		// way the panel hides and coreController is told the player rated.
		if(selectedHearts >= 4) {
			headsUpController.increaseHeartCount(1);
			Application.OpenURL("http://j.mp/example");
		}
		else {
			Application.OpenURL("http://feedback.example/flappy3d/");
		}
	
		hide();
		
		coreController.playerDidRate();
	}
	
	public static void manageStarAnimation() {
		
		float animationRate = 2.7f;
		// The sine is mapped to 0 to 1, and Lerp to 0 to 6 then truncation gives 0 to 5, with 6
		// only at exactly 1. Minus one yields -1 to 5, cycling about every 2.3 seconds at 2.7
		// radians per second.
		float percentPosition = (1 + Mathf.Sin(Time.time * animationRate)) * 0.5f;
		
		int percentInt = (int)Mathf.Lerp(0, 6, percentPosition);
		percentInt = percentInt - 1;
		
		// Stars are updated only when the step changes, not every frame.
		if(percentInt != lastAutoHeartInt) {
			setStarInt(percentInt);
		}
	}
	
	/// <summary>
	/// Any tap stops the auto sweep for good. If the tapped star reports active, stars up to its
	/// index light, and otherwise stars up to the one before it light. For example, tapping index 2
	/// active lights 0 to 2, inactive lights 0 to 1, and index 0 inactive gives -1 with none lit.
	/// </summary>
	public static void starChanged(starController changedController) {
		usermanipulated = true;
		
		int activeInt = changedController.getInt();
		
		if(changedController.isActive() != true) {
			activeInt = activeInt - 1;
		}
		
		setStarInt(activeInt);
		
	}
	
	public static void setStarInt(int activeInt) {
		int index = 0;
		
		foreach(starController controller in allStarControllers) {
			// Without this case 5 would light all five stars. With it the sweep's top step goes
			// dark, as does -1 at the bottom.
			if(activeInt == 5) {
				controller.setActiveState(false);
			}
			else {
				if(index <= activeInt) {
					controller.setActiveState(true);
				}
				else {
					controller.setActiveState(false);
				}
			}
			
			index++;
		}
		
		lastAutoHeartInt = activeInt;
	}
	
	public static void prepForShow() {
		
	}
	
	public static void guiShown() {
		// Plays when the show fade completes.
		audioController.newPersonalBest();
	}
	
	public static void guiHidden() {
		isVisible = false;
	}
	
	public static void setStarOpacity(float state) {
		foreach(starController controller in allStarControllers) {
			controller.setOpacity(state);
		}
	}
	
	/// <summary>
	/// Lerp(0, 1, state) is state clamped to 0 to 1, and it becomes the alpha of the close button,
	/// backing, button text and stars.
	/// </summary>
	public static void manageAnimationState(float state, bool autoFade) {
		// Handle close button fade.
		float closeButtonFade = Mathf.Lerp(0, 1, state);
		Color closeButtonColor = closeButton.renderer.material.color;
		closeButtonColor.a = closeButtonFade;
		closeButton.renderer.material.color = closeButtonColor;
		
		// Handle background fade.
		float backgroundFade = Mathf.Lerp(0, 1, state);
		Color backgroundColor = buttonBacking.renderer.material.color;
		backgroundColor.a = backgroundFade;
		buttonBacking.renderer.material.color = backgroundColor;
		
		// Handle button text fade.
		float buttonTextFade = Mathf.Lerp(0, 1, state);
		Color buttonTextColor = buttonText.gameObject.renderer.material.color;
		buttonTextColor.a = buttonTextFade;
		buttonText.gameObject.renderer.material.color = buttonTextColor;
		
		// Handle stars fade.
		setStarOpacity(Mathf.Lerp(0, 1, state));
		
		// Handle score fade.
		if(autoFade == true) {
			// The score text fades opposite to the panel.
			scoreboardController.setScoreTextFadeTime(1 - state);
		}
		
		//Handle fade full away.
		if(contentVisible == true && state <= 0) {
			hideAll();
		}
		
		//Handle fade full back in.
		if(contentVisible == false && state > 0) {
			showAll();
		}
		
	}
	
	public static void hideAll() {
		topTransform.gameObject.SetActive(false);
		contentVisible = false;
	}
	
	public static void showAll() {
		topTransform.gameObject.SetActive(true);
		contentVisible = true;
	}
	
	public virtual void Main() {
	}
}
