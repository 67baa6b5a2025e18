/*
 * Lays out and drives the end-of-game scoreboard: a top-score bar with a trophy and two
 * game-service icons, a leaderboard of numLeaderRows rows, and an earn-lives video button. Awake
 * copies the inspector references into static fields, so every other member is static. setup must
 * run once to compute the layout from the GUI size and build the rows, because it destroys the row
 * prefabs afterwards. Before each show, guiPrepForShow activates the objects, fills the score text
 * and records whether a video is available. setGuiFadeTime then fades the alphas in, guiShown may
 * call ratingController.show, and guiHidden deactivates everything.
 */
using System;
using UnityEngine;
[Serializable]
public class scoreboardController : MonoBehaviour
{
	public GameObject _leaderboardBacking;
	public GameObject _topScoreBacking;
	public GameObject _trophyIcon;
	public Transform _topScoreTextBundle;
	public Shader _textSortShader;
	public Shader _transparentDepthShader;
	public TextMesh _highScoreTextTop;
	public TextMesh _highScoreTextBottom;
	public GameObject _earnLivesButton;
	public GameObject _gamesIconA;
	public GameObject _gamesIconB;
	[NonSerialized]
	public static GameObject gamesIconA = null;
	[NonSerialized]
	public static GameObject gamesIconB = null;
	public GameObject _leaderboardSepPrefab;
	public TextMesh _leaderboardNamePrefab;
	public TextMesh _leaderboardScorePrefab;
	public Transform _leaderboardParent;
	[NonSerialized]
	public static float backingFinalOpacity = 0.75f;
	[NonSerialized]
	public static float backingSepFinalOpacity = 0.3f;
	[NonSerialized]
	public static GameObject leaderboardBacking = null;
	[NonSerialized]
	public static GameObject topScoreBacking = null;
	[NonSerialized]
	public static GameObject trophyIcon = null;
	[NonSerialized]
	public static Transform topScoreTextBundle = null;
	[NonSerialized]
	public static Shader textSortShader = null;
	[NonSerialized]
	public static TextMesh highScoreTextTop = null;
	[NonSerialized]
	public static TextMesh highScoreTextBottom = null;
	[NonSerialized]
	public static Shader transparentDepthShader = null;
	[NonSerialized]
	public static GameObject earnLivesButton = null;
	[NonSerialized]
	public static GameObject leaderboardSepPrefab = null;
	[NonSerialized]
	public static TextMesh leaderboardNamePrefab = null;
	[NonSerialized]
	public static TextMesh leaderboardScorePrefab = null;
	[NonSerialized]
	public static Transform leaderboardParent = null;
	[NonSerialized]
	public static Color leaderboardBackingColor = new Color(0f, 0f, 0f, scoreboardController.backingFinalOpacity);
	[NonSerialized]
	public static Color leaderboardSepColor = new Color(1f, 1f, 1f, scoreboardController.backingSepFinalOpacity);
	[NonSerialized]
	public static float guiWidth = 0f;
	[NonSerialized]
	public static float guiHeight = 0f;
	[NonSerialized]
	public static float headerHeight = 0f;
	[NonSerialized]
	public static float footerHeight = 0f;
	[NonSerialized]
	public static float guiPadding = 0f;
	[NonSerialized]
	public static float totalHeight = 0f;
	[NonSerialized]
	public static float totalWidth = 0f;
	[NonSerialized]
	public static float centerOffset = 0f;
	[NonSerialized]
	public static float topScoreCenterPoint = 0f;
	[NonSerialized]
	public static float leaderboardCenterPoint = 0f;
	[NonSerialized]
	public static float topScoreHeight = 0f;
	[NonSerialized]
	public static float leaderboardHeight = 0f;
	[NonSerialized]
	public static int numLeaderRows = 10;
	[NonSerialized]
	public static TextMesh[] leaderboardNames = new TextMesh[0];
	[NonSerialized]
	public static TextMesh[] leaderboardScores = new TextMesh[0];
	[NonSerialized]
	public static GameObject[] leaderboardSeps = new GameObject[0];
	/// <summary>
	/// Set by guiPrepForShow and read by guiShown. A value of 1 shows the rating prompt; 0 or any
	/// other value does nothing.
	/// </summary>
	[NonSerialized]
	public static int postShowObject = 0;
	[NonSerialized]
	public static bool videoAvailable = false;
	[NonSerialized]
	public static float earnHeartsRatio = 2.403756f;
	[NonSerialized]
	public static float videoUnavailableOpacity = 0.3f;
	/// <summary>
	/// Publishes the inspector references as statics so the static methods can reach them. If more
	/// than one instance exists, the last Awake to run wins. Also resets videoAvailable until
	/// guiPrepForShow or watchVideo checks again.
	/// </summary>
	public virtual void Awake()
	{
		scoreboardController.leaderboardBacking = this._leaderboardBacking;
		scoreboardController.topScoreBacking = this._topScoreBacking;
		scoreboardController.trophyIcon = this._trophyIcon;
		scoreboardController.topScoreTextBundle = this._topScoreTextBundle;
		scoreboardController.textSortShader = this._textSortShader;
		scoreboardController.highScoreTextTop = this._highScoreTextTop;
		scoreboardController.highScoreTextBottom = this._highScoreTextBottom;
		scoreboardController.leaderboardSepPrefab = this._leaderboardSepPrefab;
		scoreboardController.leaderboardNamePrefab = this._leaderboardNamePrefab;
		scoreboardController.leaderboardScorePrefab = this._leaderboardScorePrefab;
		scoreboardController.leaderboardParent = this._leaderboardParent;
		scoreboardController.transparentDepthShader = this._transparentDepthShader;
		scoreboardController.gamesIconA = this._gamesIconA;
		scoreboardController.gamesIconB = this._gamesIconB;
		scoreboardController.earnLivesButton = this._earnLivesButton;
		scoreboardController.videoAvailable = false;
	}
	public virtual void Update()
	{
	}
	/// <summary>
	/// Stores the GUI dimensions, derives the layout for both boxes, then builds them. guiDepth is
	/// used only by ratingController, which gets the leaderboard's width, height and center so it
	/// can overlay that area.
	/// </summary>
	public static void setup(float width, float height, float header, float footer, float padding, float guiDepth)
	{
		scoreboardController.guiWidth = width;
		scoreboardController.guiHeight = height;
		scoreboardController.headerHeight = header;
		scoreboardController.footerHeight = footer;
		scoreboardController.guiPadding = padding;
		// Usable height removes four paddings, the footer and 38% of the header. Example: width
		// 100, height 200, header 20, footer 10 and padding 2 give totalHeight 200 - 8 - 10 - 7.6
		// = 174.4 and totalWidth 96.
		scoreboardController.totalHeight = scoreboardController.guiHeight - scoreboardController.guiPadding * 4f - scoreboardController.footerHeight - scoreboardController.headerHeight * 38f / 100f;
		scoreboardController.totalWidth = scoreboardController.guiWidth - scoreboardController.guiPadding * 2f;
		// The top bar gets 12% of the height and the leaderboard gets the rest minus one padding
		// gap: 20.928 and 151.472 in the example.
		scoreboardController.topScoreHeight = scoreboardController.totalHeight * 12f / 100f;
		scoreboardController.leaderboardHeight = scoreboardController.totalHeight - scoreboardController.topScoreHeight - scoreboardController.guiPadding;
		scoreboardController.centerOffset = -scoreboardController.guiPadding * 11f / 10f;
		// Each center sits half a box plus half a padding from centerOffset, so the boxes end up
		// exactly one padding apart. In the example, topScoreCenterPoint is 74.536 (bottom edge
		// 64.072) and leaderboardCenterPoint is -13.664 (top edge 62.072).
		scoreboardController.topScoreCenterPoint = scoreboardController.centerOffset + scoreboardController.leaderboardHeight * 5f / 10f + scoreboardController.guiPadding * 5f / 10f;
		scoreboardController.leaderboardCenterPoint = scoreboardController.centerOffset - scoreboardController.topScoreHeight * 5f / 10f - scoreboardController.guiPadding * 5f / 10f;
		// Both helpers read the layout statics computed just above, so they must run after them.
		setupTopScoreBar();
		setupLeaderboard();
		ratingController.setup(scoreboardController.totalWidth, scoreboardController.leaderboardHeight, guiDepth, scoreboardController.leaderboardCenterPoint);
	}
	public static void setupTopScoreBar()
	{
		// Icons are squares that fill the bar height less one padding at the top and one at the
		// bottom.
		float dim = scoreboardController.topScoreHeight - scoreboardController.guiPadding * 2f;
		scoreboardController.topScoreBacking.transform.localScale = new Vector3(scoreboardController.totalWidth, scoreboardController.topScoreHeight, 1f);
		scoreboardController.topScoreBacking.transform.localPosition = new Vector3(0f, scoreboardController.topScoreCenterPoint, -0.001f);
		scoreboardController.trophyIcon.transform.localScale = new Vector3(dim, dim, dim);
		scoreboardController.gamesIconA.transform.localScale = new Vector3(dim, dim, dim);
		scoreboardController.gamesIconB.transform.localScale = new Vector3(dim, dim, dim);
		// The trophy and icon A share the left slot, inset by one padding; setGuiFadeTime and
		// setActiveState show only one of them per platform. Icon B takes the mirrored right slot.
		scoreboardController.trophyIcon.transform.localPosition = new Vector3(-scoreboardController.totalWidth * 5f / 10f + dim * 5f / 10f + scoreboardController.guiPadding, scoreboardController.topScoreCenterPoint, 0f);
		scoreboardController.gamesIconA.transform.localPosition = new Vector3(-scoreboardController.totalWidth * 5f / 10f + dim * 5f / 10f + scoreboardController.guiPadding, scoreboardController.topScoreCenterPoint, -0.005f);
		scoreboardController.gamesIconB.transform.localPosition = new Vector3(scoreboardController.totalWidth * 5f / 10f - dim * 5f / 10f - scoreboardController.guiPadding, scoreboardController.topScoreCenterPoint, -0.005f);
		// The text bundle is scaled to 1.5 times the bar height.
		float textScale = scoreboardController.topScoreHeight * 15f / 10f;
		scoreboardController.topScoreTextBundle.transform.localPosition = new Vector3(0f, scoreboardController.topScoreCenterPoint, 0f);
		scoreboardController.topScoreTextBundle.transform.localScale = new Vector3(textScale, textScale, textScale);
		scoreboardController.highScoreTextTop.renderer.material.shader = scoreboardController.textSortShader;
		scoreboardController.highScoreTextBottom.renderer.material.shader = scoreboardController.textSortShader;
		scoreboardController.topScoreBacking.renderer.material.color = guiController.highlightColor;
		// Tapping the backing opens the external leaderboard page, and tapping the earn-lives
		// button tries to play a video.
		touchTracker.onTouchStart(scoreboardController.topScoreBacking, scoreboardController.showLeaderboard);
		touchTracker.onTouchStart(scoreboardController.earnLivesButton, scoreboardController.watchVideo);
		touchTracker.onTouchStart(scoreboardController.gamesIconA, scoreboardController.manageGameCenterCB);
		touchTracker.onTouchStart(scoreboardController.gamesIconB, scoreboardController.manageGPServicesCB);
	}
	/// <summary>
	/// Tap handler for icon A, the icon left visible on iOS. It opens the leaderboard through
	/// googlePlayServices and logs an analytics event.
	/// </summary>
	public static void manageGameCenterCB()
	{
		MonoBehaviour.print("SHOW GAME CENTER");
		googlePlayServices.showGameCenterLeaderboard();
		analytics.trackEvent("game_center_shown", -1, string.Empty);
	}
	/// <summary>
	/// Tap handler for icon B: it prints a message and logs an analytics event.
	/// </summary>
	public static void manageGPServicesCB()
	{
		MonoBehaviour.print("Show google play leaderboard");
		analytics.trackEvent("google_leaderboard_shown", -1, string.Empty);
	}
	/// <summary>
	/// Checks availability at tap time instead of trusting videoAvailable, then updates that flag
	/// and the button alpha to match. When no video is ready, the button dims to
	/// videoUnavailableOpacity and a flap sound plays.
	/// </summary>
	public static void watchVideo()
	{
		if(videoController.isVideoAvailable())
		{
			scoreboardController.videoAvailable = true;
			Color color = scoreboardController.earnLivesButton.renderer.material.color;
			color.a = 1f;
			scoreboardController.earnLivesButton.renderer.material.color = color;
			videoController.showVideo(scoreboardController.videoViewComplete);
			analytics.trackEvent("leaderboard_video_view", -1, string.Empty);
		}
		else
		{
			scoreboardController.videoAvailable = false;
			Color color = scoreboardController.earnLivesButton.renderer.material.color;
			color.a = scoreboardController.videoUnavailableOpacity;
			scoreboardController.earnLivesButton.renderer.material.color = color;
			audioController.flap();
		}
	}
	/// <summary>
	/// Callback passed to videoController.showVideo. It grants one heart when the video was watched
	/// and does nothing otherwise.
	/// </summary>
	public static void videoViewComplete(bool wasViewed)
	{
		if(wasViewed)
		{
			headsUpController.increaseHeartCount(1);
		}
	}
	/// <summary>
	/// Tap handler for the top-score backing. It opens an external leaderboard page via
	/// Application.OpenURL and logs the click.
	/// </summary>
	public static void showLeaderboard()
	{
		Application.OpenURL("http://www.gamestudio.example/game-leaderboard");
		analytics.trackEvent("external_leaderboard_clicked", -1, string.Empty);
	}
	/// <summary>
	/// Creates a name and a score text for each row, plus numLeaderRows - 1 separators, all under
	/// leaderboardParent, and places the earn-lives button in the last row. It destroys the three
	/// prefabs at the end, so a second call would have nothing to instantiate from.
	/// </summary>
	public static void setupLeaderboard()
	{
		scoreboardController.leaderboardBacking.transform.localScale = new Vector3(scoreboardController.guiWidth - scoreboardController.guiPadding * 2f, scoreboardController.leaderboardHeight, 1f);
		scoreboardController.leaderboardBacking.transform.localPosition = new Vector3(0f, scoreboardController.leaderboardCenterPoint, -0.001f);
		scoreboardController.leaderboardBacking.renderer.material.color = scoreboardController.leaderboardBackingColor;
		// Example: a leaderboardHeight of 100 with 10 rows gives a rowHeight of 10 and a text
		// scale of 1.5.
		float rowHeight = scoreboardController.leaderboardHeight / (float)scoreboardController.numLeaderRows;
		float textScale = rowHeight * 15f / 100f;
		scoreboardController.leaderboardNames = new TextMesh[scoreboardController.numLeaderRows];
		scoreboardController.leaderboardScores = new TextMesh[scoreboardController.numLeaderRows];
		scoreboardController.leaderboardSeps = new GameObject[scoreboardController.numLeaderRows - 1];
		// Uses the same formula as rowCenter for row numLeaderRows - 1. For a height of 100
		// centered at 0, row 0 sits at 45 and row 9 at -45, where the button goes.
		float lastRowCenter = scoreboardController.leaderboardCenterPoint - (float)(scoreboardController.numLeaderRows - 1) * rowHeight + scoreboardController.leaderboardHeight * 5f / 10f - rowHeight * 5f / 10f;
		// The button is 90% of a row tall; at rowHeight 10 it is 9 high and about 21.6 wide.
		float buttonHeight = rowHeight * 9f / 10f;
		// Starts opaque white; later code changes only its alpha.
		scoreboardController.earnLivesButton.renderer.material.color = new Color(1f, 1f, 1f, 1f);
		scoreboardController.earnLivesButton.transform.localScale = new Vector3(buttonHeight * scoreboardController.earnHeartsRatio, buttonHeight, 1f);
		scoreboardController.earnLivesButton.transform.localPosition = new Vector3(0f, lastRowCenter, 0f);
		for(int row = 0; row < scoreboardController.numLeaderRows; row++)
		{
			TextMesh nameText = (TextMesh)UnityEngine.Object.Instantiate(scoreboardController.leaderboardNamePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			TextMesh scoreText = (TextMesh)UnityEngine.Object.Instantiate(scoreboardController.leaderboardScorePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			scoreboardController.leaderboardNames[row] = nameText;
			scoreboardController.leaderboardScores[row] = scoreText;
			// Row 0 is the top row, and each following row is one rowHeight lower.
			float rowCenter = scoreboardController.leaderboardCenterPoint - (float)row * rowHeight + scoreboardController.leaderboardHeight * 5f / 10f - rowHeight * 5f / 10f;
			// Placeholder text until setScoreData writes real entries.
			nameText.text = "--";
			scoreText.text = "--";
			nameText.transform.parent = scoreboardController.leaderboardParent;
			scoreText.transform.parent = scoreboardController.leaderboardParent;
			// Names sit at the left edge and scores at the right edge, each inset by one padding.
			nameText.transform.localPosition = new Vector3(-scoreboardController.totalWidth * 5f / 10f + scoreboardController.guiPadding, rowCenter, 0f);
			scoreText.transform.localPosition = new Vector3(scoreboardController.totalWidth * 5f / 10f - scoreboardController.guiPadding, rowCenter, 0f);
			nameText.transform.localScale = new Vector3(textScale, textScale, textScale);
			scoreText.transform.localScale = new Vector3(textScale, textScale, textScale);
			nameText.renderer.material.shader = scoreboardController.textSortShader;
			scoreText.renderer.material.shader = scoreboardController.textSortShader;
			// A separator goes on the bottom edge of every row except the last, so the index row
			// stays inside the numLeaderRows - 1 array.
			if(row != scoreboardController.numLeaderRows - 1)
			{
				GameObject separator = (GameObject)UnityEngine.Object.Instantiate(scoreboardController.leaderboardSepPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
				separator.transform.parent = scoreboardController.leaderboardParent;
				separator.transform.localPosition = new Vector3(0f, rowCenter - rowHeight * 5f / 10f, 0f);
				// Separator thickness is 0.5% of totalWidth.
				separator.transform.localScale = new Vector3(scoreboardController.totalWidth - scoreboardController.guiPadding * 2f, scoreboardController.totalWidth * 5f / 1000f, 1f);
				separator.renderer.material.shader = scoreboardController.transparentDepthShader;
				separator.renderer.material.color = scoreboardController.leaderboardSepColor;
				scoreboardController.leaderboardSeps[row] = separator;
			}
		}
		// The templates are no longer needed once every row exists.
		UnityEngine.Object.Destroy(scoreboardController.leaderboardSepPrefab);
		UnityEngine.Object.Destroy(scoreboardController.leaderboardNamePrefab);
		UnityEngine.Object.Destroy(scoreboardController.leaderboardScorePrefab);
	}
	/// <summary>
	/// Fades every scoreboard element by t, which Mathf.Lerp clamps to 0..1. Each alpha runs from 0
	/// to its target: the backings to backingFinalOpacity, the texts to 1, and the button to 1 or
	/// videoUnavailableOpacity. At t = 0.5 the backings reach 0.375 and a dimmed button reaches
	/// 0.15.
	/// </summary>
	public static void setGuiFadeTime(float t)
	{
		scoreboardController.setScoreTextFadeTime(t);
		Color backingColor = scoreboardController.leaderboardBacking.renderer.material.color;
		backingColor.a = Mathf.Lerp(0f, scoreboardController.backingFinalOpacity, t);
		scoreboardController.leaderboardBacking.renderer.material.color = backingColor;
		Color topBackingColor = scoreboardController.topScoreBacking.renderer.material.color;
		topBackingColor.a = Mathf.Lerp(0f, scoreboardController.backingFinalOpacity, t);
		scoreboardController.topScoreBacking.renderer.material.color = topBackingColor;
		if(scoreboardController.videoAvailable)
		{
			Color buttonColor = scoreboardController.earnLivesButton.renderer.material.color;
			buttonColor.a = Mathf.Lerp(0f, 1f, t);
			scoreboardController.earnLivesButton.renderer.material.color = buttonColor;
		}
		else
		{
			Color buttonColor = scoreboardController.earnLivesButton.renderer.material.color;
			buttonColor.a = Mathf.Lerp(0f, scoreboardController.videoUnavailableOpacity, t);
			scoreboardController.earnLivesButton.renderer.material.color = buttonColor;
		}
		Color topTextColor = scoreboardController.highScoreTextTop.renderer.material.color;
		topTextColor.a = Mathf.Lerp(0f, 1f, t);
		scoreboardController.highScoreTextTop.renderer.material.color = topTextColor;
		Color bottomTextColor = scoreboardController.highScoreTextBottom.renderer.material.color;
		bottomTextColor.a = Mathf.Lerp(0f, 1f, t);
		scoreboardController.highScoreTextBottom.renderer.material.color = bottomTextColor;
		// Icon B is held fully transparent whatever t is.
		Color iconBColor = scoreboardController.gamesIconB.renderer.material.color;
		iconBColor.a = 0f;
		scoreboardController.gamesIconB.renderer.material.color = iconBColor;
		// Per platform, only one of the trophy and icon A fades in; the other stays pinned at
		// alpha 0.
		if(coreController.isIos)
		{
			Color trophyColor = scoreboardController.trophyIcon.renderer.material.color;
			trophyColor.a = 0f;
			scoreboardController.trophyIcon.renderer.material.color = trophyColor;
			Color iconAColor = scoreboardController.gamesIconA.renderer.material.color;
			iconAColor.a = Mathf.Lerp(0f, 1f, t);
			scoreboardController.gamesIconA.renderer.material.color = iconAColor;
		}
		else
		{
			Color iconAColor = scoreboardController.gamesIconA.renderer.material.color;
			iconAColor.a = 0f;
			scoreboardController.gamesIconA.renderer.material.color = iconAColor;
			Color trophyColor = scoreboardController.trophyIcon.renderer.material.color;
			trophyColor.a = Mathf.Lerp(0f, 1f, t);
			scoreboardController.trophyIcon.renderer.material.color = trophyColor;
		}
	}
	/// <summary>
	/// Row text fades to 1 and separators fade to backingSepFinalOpacity. Before setupLeaderboard
	/// has run, the arrays are empty and the loops do nothing.
	/// </summary>
	public static void setScoreTextFadeTime(float t)
	{
		foreach(TextMesh nameText in scoreboardController.leaderboardNames)
		{
			Color color = nameText.GetComponent<Renderer>().material.color;
			color.a = Mathf.Lerp(0f, 1f, t);
			nameText.GetComponent<Renderer>().material.color = color;
		}
		foreach(TextMesh scoreText in scoreboardController.leaderboardScores)
		{
			Color color = scoreText.GetComponent<Renderer>().material.color;
			color.a = Mathf.Lerp(0f, 1f, t);
			scoreText.GetComponent<Renderer>().material.color = color;
		}
		foreach(GameObject separator in scoreboardController.leaderboardSeps)
		{
			Color color = separator.renderer.material.color;
			color.a = Mathf.Lerp(0f, scoreboardController.backingSepFinalOpacity, t);
			separator.renderer.material.color = color;
		}
	}
	/// <summary>
	/// Switches every scoreboard object together, except that the trophy on iOS and icon A on other
	/// platforms always stay inactive. This matches the platform choice in setGuiFadeTime.
	/// </summary>
	public static void setActiveState(bool isActive)
	{
		foreach(TextMesh nameText in scoreboardController.leaderboardNames)
		{
			nameText.gameObject.SetActive(isActive);
		}
		foreach(TextMesh scoreText in scoreboardController.leaderboardScores)
		{
			scoreText.gameObject.SetActive(isActive);
		}
		foreach(GameObject separator in scoreboardController.leaderboardSeps)
		{
			separator.SetActive(isActive);
		}
		scoreboardController.gamesIconB.SetActive(isActive);
		scoreboardController.topScoreBacking.SetActive(isActive);
		scoreboardController.earnLivesButton.SetActive(isActive);
		if(coreController.isIos)
		{
			scoreboardController.trophyIcon.SetActive(false);
			scoreboardController.gamesIconA.SetActive(isActive);
		}
		else
		{
			scoreboardController.gamesIconA.SetActive(false);
			scoreboardController.trophyIcon.SetActive(isActive);
		}
		scoreboardController.highScoreTextTop.gameObject.SetActive(isActive);
		scoreboardController.highScoreTextBottom.gameObject.SetActive(isActive);
	}
	public static void guiHidden()
	{
		scoreboardController.setActiveState(false);
	}
	/// <summary>
	/// Runs after the show and acts on the postShowObject that guiPrepForShow recorded.
	/// </summary>
	public static void guiShown()
	{
		if(scoreboardController.postShowObject == 0)
		{
			return;
		}
		if(scoreboardController.postShowObject == 1)
		{
			ratingController.show();
		}
	}
	/// <summary>
	/// Must run before the fade-in: it activates the objects, refreshes the text and sets
	/// videoAvailable, which setGuiFadeTime reads to choose the button's target alpha.
	/// </summary>
	public static void guiPrepForShow(int postShow)
	{
		scoreboardController.setActiveState(true);
		scoreboardController.setScoreData();
		if(videoController.isVideoAvailable())
		{
			scoreboardController.videoAvailable = true;
		}
		else
		{
			scoreboardController.videoAvailable = false;
		}
		scoreboardController.postShowObject = postShow;
	}
	/// <summary>
	/// Reads highScoreNames and highScoreValues as parallel arrays by index. With fewer than 5
	/// values it returns and leaves whatever text is already shown.
	/// </summary>
	public static void setScoreData()
	{
		if(dataController.highScoreValues.Length < 5)
		{
			return;
		}
		// Entry 0 goes to the top bar and entries 1 onward fill the rows; with fewer than
		// numLeaderRows + 1 entries the rows past the last entry keep their labels.
		scoreboardController.highScoreTextTop.text = Convert.ToString(dataController.highScoreValues[0]);
		scoreboardController.highScoreTextBottom.text = dataController.highScoreNames[0];
		for(int row = 0; row < scoreboardController.numLeaderRows && row + 1 < dataController.highScoreValues.Length; row++)
		{
			scoreboardController.leaderboardNames[row].text = dataController.highScoreNames[row + 1];
			scoreboardController.leaderboardScores[row].text = Convert.ToString(dataController.highScoreValues[row + 1]);
		}
		// The last row is always blanked because the earn-lives button is placed on it.
		scoreboardController.leaderboardNames[scoreboardController.numLeaderRows - 1].text = string.Empty;
		scoreboardController.leaderboardScores[scoreboardController.numLeaderRows - 1].text = string.Empty;
	}
	/// <summary>
	/// The interstitial fade uses the same fade as the GUI.
	/// </summary>
	public static void setInterstitialFadeProgress(float t)
	{
		scoreboardController.setGuiFadeTime(t);
	}
}
