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
	public static float backingFinalOpacity = (float)0.75;
	[NonSerialized]
	public static float backingSepFinalOpacity = (float)0.3;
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
	public static Color leaderboardBackingColor = new Color((float)0, (float)0, (float)0, scoreboardController.backingFinalOpacity);
	[NonSerialized]
	public static Color leaderboardSepColor = new Color((float)1, (float)1, (float)1, scoreboardController.backingSepFinalOpacity);
	[NonSerialized]
	public static float guiWidth = (float)0;
	[NonSerialized]
	public static float guiHeight = (float)0;
	[NonSerialized]
	public static float headerHeight = (float)0;
	[NonSerialized]
	public static float footerHeight = (float)0;
	[NonSerialized]
	public static float guiPadding = (float)0;
	[NonSerialized]
	public static float totalHeight = (float)0;
	[NonSerialized]
	public static float totalWidth = (float)0;
	[NonSerialized]
	public static float centerOffset = (float)0;
	[NonSerialized]
	public static float topScoreCenterPoint = (float)0;
	[NonSerialized]
	public static float leaderboardCenterPoint = (float)0;
	[NonSerialized]
	public static float topScoreHeight = (float)0;
	[NonSerialized]
	public static float leaderboardHeight = (float)0;
	[NonSerialized]
	public static int numLeaderRows = (int)10;
	[NonSerialized]
	public static TextMesh[] leaderboardNames = new TextMesh[0];
	[NonSerialized]
	public static TextMesh[] leaderboardScores = new TextMesh[0];
	[NonSerialized]
	public static GameObject[] leaderboardSeps = new GameObject[0];
	[NonSerialized]
	public static int postShowObject = (int)0;
	[NonSerialized]
	public static bool videoAvailable = false;
	[NonSerialized]
	public static float earnHeartsRatio = (float)2.403756;
	[NonSerialized]
	public static float videoUnavailableOpacity = (float)0.3;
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
	/// Entry point for laying out the whole panel; it must run after Awake has copied the inspector
	/// references into the statics, or the layout steps dereference null.
	/// </summary>
	public static void setup(float width, float height, float header, float footer, float padding, float guiDepth)
	{
		scoreboardController.guiWidth = width;
		scoreboardController.guiHeight = height;
		scoreboardController.headerHeight = header;
		scoreboardController.footerHeight = footer;
		scoreboardController.guiPadding = padding;
		// Height left for the two bars once four paddings, the footer and 38% of the header are
		// taken off, e.g. height 10, padding 0.2, footer 1, header 2 gives 10 - 0.8 - 1 - 0.76 =
		// 7.44.
		scoreboardController.totalHeight = scoreboardController.guiHeight - scoreboardController.guiPadding * (float)4 - scoreboardController.footerHeight - scoreboardController.headerHeight * (float)38 / (float)100;
		scoreboardController.totalWidth = scoreboardController.guiWidth - scoreboardController.guiPadding * (float)2;
		// The top-score bar takes 12% of the usable height and the leaderboard takes the rest
		// minus one padding, so with 7.44 the bar is about 0.89 and the board about 6.35.
		scoreboardController.topScoreHeight = scoreboardController.totalHeight * (float)12 / (float)100;
		scoreboardController.leaderboardHeight = scoreboardController.totalHeight - scoreboardController.topScoreHeight - scoreboardController.guiPadding;
		scoreboardController.centerOffset = -scoreboardController.guiPadding * (float)11 / (float)10;
		// The bar sits above the shared offset by half the leaderboard plus half a padding, and
		// the board sits below it by half the bar plus half a padding, so the two never overlap
		// and keep one padding between them.
		scoreboardController.topScoreCenterPoint = scoreboardController.centerOffset + scoreboardController.leaderboardHeight * (float)5 / (float)10 + scoreboardController.guiPadding * (float)5 / (float)10;
		scoreboardController.leaderboardCenterPoint = scoreboardController.centerOffset - scoreboardController.topScoreHeight * (float)5 / (float)10 - scoreboardController.guiPadding * (float)5 / (float)10;
		// Both layout steps read the sizes computed above, so all of them must be assigned before
		// these calls.
		setupTopScoreBar();
		setupLeaderboard();
		ratingController.setup(scoreboardController.totalWidth, scoreboardController.leaderboardHeight, guiDepth, scoreboardController.leaderboardCenterPoint);
	}
	public static void setupTopScoreBar()
	{
		// Icons are square and fit inside the bar with one padding above and below.
		float dim = scoreboardController.topScoreHeight - scoreboardController.guiPadding * (float)2;
		scoreboardController.topScoreBacking.transform.localScale = new Vector3(scoreboardController.totalWidth, scoreboardController.topScoreHeight, (float)1);
		// A small negative z puts the backing a little in front of the other panel parts at z 0.
		scoreboardController.topScoreBacking.transform.localPosition = new Vector3((float)0, scoreboardController.topScoreCenterPoint, -0.001f);
		scoreboardController.trophyIcon.transform.localScale = new Vector3(dim, dim, dim);
		scoreboardController.gamesIconA.transform.localScale = new Vector3(dim, dim, dim);
		scoreboardController.gamesIconB.transform.localScale = new Vector3(dim, dim, dim);
		// The trophy and the first games icon share the left slot, and only one of them is ever
		// made visible, depending on platform.
		scoreboardController.trophyIcon.transform.localPosition = new Vector3(-scoreboardController.totalWidth * (float)5 / (float)10 + dim * (float)5 / (float)10 + scoreboardController.guiPadding, scoreboardController.topScoreCenterPoint, (float)0);
		// Slightly further forward than the trophy so it draws on top where both share the slot.
		scoreboardController.gamesIconA.transform.localPosition = new Vector3(-scoreboardController.totalWidth * (float)5 / (float)10 + dim * (float)5 / (float)10 + scoreboardController.guiPadding, scoreboardController.topScoreCenterPoint, -0.005f);
		scoreboardController.gamesIconB.transform.localPosition = new Vector3(scoreboardController.totalWidth * (float)5 / (float)10 - dim * (float)5 / (float)10 - scoreboardController.guiPadding, scoreboardController.topScoreCenterPoint, -0.005f);
		// The text bundle is scaled at 1.5 times the bar height.
		float num = scoreboardController.topScoreHeight * (float)15 / (float)10;
		scoreboardController.topScoreTextBundle.transform.localPosition = new Vector3((float)0, scoreboardController.topScoreCenterPoint, (float)0);
		scoreboardController.topScoreTextBundle.transform.localScale = new Vector3(num, num, num);
		scoreboardController.highScoreTextTop.renderer.material.shader = scoreboardController.textSortShader;
		scoreboardController.highScoreTextBottom.renderer.material.shader = scoreboardController.textSortShader;
		scoreboardController.topScoreBacking.renderer.material.color = guiController.highlightColor;
		// The whole top bar acts as a button that opens the external leaderboard page.
		touchTracker.onTouchStart(scoreboardController.topScoreBacking, scoreboardController.showLeaderboard);
		touchTracker.onTouchStart(scoreboardController.earnLivesButton, scoreboardController.watchVideo);
		touchTracker.onTouchStart(scoreboardController.gamesIconA, scoreboardController.manageGameCenterCB);
		touchTracker.onTouchStart(scoreboardController.gamesIconB, scoreboardController.manageGPServicesCB);
	}
	public static void manageGameCenterCB()
	{
		MonoBehaviour.print("SHOW GAME CENTER");
		googlePlayServices.showGameCenterLeaderboard();
		analytics.trackEvent("game_center_shown", (int)-1, string.Empty);
	}
	public static void manageGPServicesCB()
	{
		MonoBehaviour.print("Show google play leaderboard");
		analytics.trackEvent("google_leaderboard_shown", (int)-1, string.Empty);
	}
	/// <summary>
	/// The button is shown fully opaque when a video can play and dimmed otherwise; the dimmed
	/// state only plays a sound instead of a video.
	/// </summary>
	public static void watchVideo()
	{
		if(videoController.isVideoAvailable())
		{
			scoreboardController.videoAvailable = true;
			int num = (int)1;
			Color color = scoreboardController.earnLivesButton.renderer.material.color;
			color.a = (float)num;
			scoreboardController.earnLivesButton.renderer.material.color = color;
			videoController.showVideo(scoreboardController.videoViewComplete);
			analytics.trackEvent("leaderboard_video_view", (int)-1, string.Empty);
		}
		else
		{
			scoreboardController.videoAvailable = false;
			float num3 = scoreboardController.videoUnavailableOpacity;
			Color color3 = scoreboardController.earnLivesButton.renderer.material.color;
			color3.a = num3;
			scoreboardController.earnLivesButton.renderer.material.color = color3;
			audioController.flap();
		}
	}
	/// <summary>
	/// One heart is granted only when the video reports it was watched to the end.
	/// </summary>
	public static void videoViewComplete(bool wasViewed)
	{
		if(wasViewed)
		{
			headsUpController.increaseHeartCount((int)1);
		}
	}
	public static void showLeaderboard()
	{
		Application.OpenURL("http://www.gamestudio.example/game-leaderboard");
		analytics.trackEvent("external_leaderboard_clicked", (int)-1, string.Empty);
	}
	public static void setupLeaderboard()
	{
		scoreboardController.leaderboardBacking.transform.localScale = new Vector3(scoreboardController.guiWidth - scoreboardController.guiPadding * (float)2, scoreboardController.leaderboardHeight, (float)1);
		scoreboardController.leaderboardBacking.transform.localPosition = new Vector3((float)0, scoreboardController.leaderboardCenterPoint, -0.001f);
		scoreboardController.leaderboardBacking.renderer.material.color = scoreboardController.leaderboardBackingColor;
		// Each of the rows gets an equal slice of the board height, and text is scaled to 15% of
		// one slice.
		float num = scoreboardController.leaderboardHeight / (float)scoreboardController.numLeaderRows;
		float num2 = num * (float)15 / (float)100;
		scoreboardController.leaderboardNames = new TextMesh[scoreboardController.numLeaderRows];
		scoreboardController.leaderboardScores = new TextMesh[scoreboardController.numLeaderRows];
		// One fewer separator than rows, since separators go only between rows.
		scoreboardController.leaderboardSeps = new GameObject[scoreboardController.numLeaderRows - 1];
		// This is the centre of the last row, e.g. with 10 rows it is the ninth slice below the
		// first, so the earn-lives button takes that row's place.
		float num3 = scoreboardController.leaderboardCenterPoint - (float)(scoreboardController.numLeaderRows - 1) * num + scoreboardController.leaderboardHeight * (float)5 / (float)10 - num * (float)5 / (float)10;
		// The button is 90% of a row tall and keeps its width-to-height ratio from
		// earnHeartsRatio.
		float num4 = num * (float)9 / (float)10;
		scoreboardController.earnLivesButton.renderer.material.color = new Color((float)1, (float)1, (float)1, (float)1);
		scoreboardController.earnLivesButton.transform.localScale = new Vector3(num4 * scoreboardController.earnHeartsRatio, num4, (float)1);
		scoreboardController.earnLivesButton.transform.localPosition = new Vector3((float)0, num3, (float)0);
		for(int num5 = (int)0; num5 < scoreboardController.numLeaderRows; num5++)
		{
			TextMesh textMesh = (TextMesh)UnityEngine.Object.Instantiate(scoreboardController.leaderboardNamePrefab, new Vector3((float)0, (float)0, (float)0), Quaternion.identity);
			TextMesh textMesh2 = (TextMesh)UnityEngine.Object.Instantiate(scoreboardController.leaderboardScorePrefab, new Vector3((float)0, (float)0, (float)0), Quaternion.identity);
			scoreboardController.leaderboardNames[num5] = textMesh;
			scoreboardController.leaderboardScores[num5] = textMesh2;
			// Row 0 is at the top: half a row below the board's top edge, with each later row one
			// slice lower.
			float num6 = scoreboardController.leaderboardCenterPoint - (float)num5 * num + scoreboardController.leaderboardHeight * (float)5 / (float)10 - num * (float)5 / (float)10;
			textMesh.text = "--";
			textMesh2.text = "--";
			textMesh.transform.parent = scoreboardController.leaderboardParent;
			textMesh2.transform.parent = scoreboardController.leaderboardParent;
			textMesh.transform.localPosition = new Vector3(-scoreboardController.totalWidth * (float)5 / (float)10 + scoreboardController.guiPadding, num6, (float)0);
			textMesh2.transform.localPosition = new Vector3(scoreboardController.totalWidth * (float)5 / (float)10 - scoreboardController.guiPadding, num6, (float)0);
			textMesh.transform.localScale = new Vector3(num2, num2, num2);
			textMesh2.transform.localScale = new Vector3(num2, num2, num2);
			textMesh.renderer.material.shader = scoreboardController.textSortShader;
			textMesh2.renderer.material.shader = scoreboardController.textSortShader;
			if(num5 != scoreboardController.numLeaderRows - 1)
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(scoreboardController.leaderboardSepPrefab, new Vector3((float)0, (float)0, (float)0), Quaternion.identity);
				gameObject.transform.parent = scoreboardController.leaderboardParent;
				// Each separator sits on the lower edge of its row.
				gameObject.transform.localPosition = new Vector3((float)0, num6 - num * (float)5 / (float)10, (float)0);
				gameObject.transform.localScale = new Vector3(scoreboardController.totalWidth - scoreboardController.guiPadding * (float)2, scoreboardController.totalWidth * (float)5 / (float)1000, (float)1);
				gameObject.renderer.material.shader = scoreboardController.transparentDepthShader;
				gameObject.renderer.material.color = scoreboardController.leaderboardSepColor;
				scoreboardController.leaderboardSeps[num5] = gameObject;
			}
		}
		// The prefabs are destroyed once copies exist, so calling this setup a second time would
		// have nothing to copy from.
		UnityEngine.Object.Destroy(scoreboardController.leaderboardSepPrefab);
		UnityEngine.Object.Destroy(scoreboardController.leaderboardNamePrefab);
		UnityEngine.Object.Destroy(scoreboardController.leaderboardScorePrefab);
	}
	/// <summary>
	/// t runs from 0 (hidden) to 1 (fully shown); every part is eased toward its own final opacity
	/// rather than to full.
	/// </summary>
	public static void setGuiFadeTime(float t)
	{
		scoreboardController.setScoreTextFadeTime(t);
		float a = Mathf.Lerp((float)0, scoreboardController.backingFinalOpacity, t);
		Color color = scoreboardController.leaderboardBacking.renderer.material.color;
		color.a = a;
		scoreboardController.leaderboardBacking.renderer.material.color = color;
		float a2 = Mathf.Lerp((float)0, scoreboardController.backingFinalOpacity, t);
		Color color3 = scoreboardController.topScoreBacking.renderer.material.color;
		color3.a = a2;
		scoreboardController.topScoreBacking.renderer.material.color = color3;
		if(scoreboardController.videoAvailable)
		{
			float a3 = Mathf.Lerp((float)0, (float)1, t);
			Color color7 = scoreboardController.earnLivesButton.renderer.material.color;
			color7.a = a3;
			scoreboardController.earnLivesButton.renderer.material.color = color7;
		}
		else
		{
			float a4 = Mathf.Lerp((float)0, scoreboardController.videoUnavailableOpacity, t);
			Color color9 = scoreboardController.earnLivesButton.renderer.material.color;
			color9.a = a4;
			scoreboardController.earnLivesButton.renderer.material.color = color9;
		}
		float a5 = Mathf.Lerp((float)0, (float)1, t);
		Color color11 = scoreboardController.highScoreTextTop.renderer.material.color;
		color11.a = a5;
		scoreboardController.highScoreTextTop.renderer.material.color = color11;
		float a6 = Mathf.Lerp((float)0, (float)1, t);
		Color color13 = scoreboardController.highScoreTextBottom.renderer.material.color;
		color13.a = a6;
		scoreboardController.highScoreTextBottom.renderer.material.color = color13;
		// The second games icon is kept fully transparent at every fade step.
		int num7 = (int)0;
		Color color15 = scoreboardController.gamesIconB.renderer.material.color;
		color15.a = (float)num7;
		scoreboardController.gamesIconB.renderer.material.color = color15;
		// On iOS the games icon is faded in in place of the trophy; on other platforms the reverse
		// happens.
		if(coreController.isIos)
		{
			int num9 = (int)0;
			Color color17 = scoreboardController.trophyIcon.renderer.material.color;
			color17.a = (float)num9;
			scoreboardController.trophyIcon.renderer.material.color = color17;
			float a7 = Mathf.Lerp((float)0, (float)1, t);
			Color color19 = scoreboardController.gamesIconA.renderer.material.color;
			color19.a = a7;
			scoreboardController.gamesIconA.renderer.material.color = color19;
		}
		else
		{
			int num12 = (int)0;
			Color color21 = scoreboardController.gamesIconA.renderer.material.color;
			color21.a = (float)num12;
			scoreboardController.gamesIconA.renderer.material.color = color21;
			float a8 = Mathf.Lerp((float)0, (float)1, t);
			Color color23 = scoreboardController.trophyIcon.renderer.material.color;
			color23.a = a8;
			scoreboardController.trophyIcon.renderer.material.color = color23;
		}
	}
	/// <summary>
	/// Fades the row texts to full opacity and the separators only up to their final separator
	/// opacity.
	/// </summary>
	public static void setScoreTextFadeTime(float t)
	{
		int num = (int)0;
		TextMesh[] array = scoreboardController.leaderboardNames;
		int num2 = array.Length;
		for(; ; )
		{
			num2--;
			if(num2 < 0)
			{
				break;
			}
			float a = Mathf.Lerp((float)0, (float)1, t);
			Color color = array[num].GetComponent<Renderer>().material.color;
			color.a = a;
			array[num].GetComponent<Renderer>().material.color = color;
			num++;
		}
		int num4 = (int)0;
		TextMesh[] array2 = scoreboardController.leaderboardScores;
		int num5 = array2.Length;
		for(; ; )
		{
			num5--;
			if(num5 < 0)
			{
				break;
			}
			float a2 = Mathf.Lerp((float)0, (float)1, t);
			Color color3 = array2[num4].GetComponent<Renderer>().material.color;
			color3.a = a2;
			array2[num4].GetComponent<Renderer>().material.color = color3;
			num4++;
		}
		int num7 = (int)0;
		GameObject[] array3 = scoreboardController.leaderboardSeps;
		int num8 = array3.Length;
		for(; ; )
		{
			num8--;
			if(num8 < 0)
			{
				break;
			}
			float a3 = Mathf.Lerp((float)0, scoreboardController.backingSepFinalOpacity, t);
			Color color5 = array3[num7].renderer.material.color;
			color5.a = a3;
			array3[num7].renderer.material.color = color5;
			num7++;
		}
	}
	/// <summary>
	/// Also shows or hides the hidden icon of each platform pair, matching the choice made during
	/// the fade.
	/// </summary>
	public static void setActiveState(bool isActive)
	{
		int num = (int)0;
		TextMesh[] array = scoreboardController.leaderboardNames;
		int num2 = array.Length;
		for(; ; )
		{
			num2--;
			if(num2 < 0)
			{
				break;
			}
			array[num].gameObject.SetActive(isActive);
			num++;
		}
		int num3 = (int)0;
		TextMesh[] array2 = scoreboardController.leaderboardScores;
		int num4 = array2.Length;
		for(; ; )
		{
			num4--;
			if(num4 < 0)
			{
				break;
			}
			array2[num3].gameObject.SetActive(isActive);
			num3++;
		}
		int num5 = (int)0;
		GameObject[] array3 = scoreboardController.leaderboardSeps;
		int num6 = array3.Length;
		for(; ; )
		{
			num6--;
			if(num6 < 0)
			{
				break;
			}
			array3[num5].gameObject.SetActive(isActive);
			num5++;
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
	/// postShowObject picks the follow-up step: 0 does nothing, 1 opens the rating panel, and any
	/// other value is ignored.
	/// </summary>
	public static void guiShown()
	{
		int num = scoreboardController.postShowObject;
		if(num == 0)
		{
			return;
		}
		if(num == 1)
		{
			ratingController.show();
		}
	}
	/// <summary>
	/// Refreshes the scores and checks whether a video is available before the fade starts, so the
	/// fade uses the right dim level for the button.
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
	public static void setScoreData()
	{
		// With fewer than five scores the labels are left as they were, which is "--" after setup.
		if(dataController.highScoreValues.Length < (int)5)
		{
			return;
		}
		// Entry 0 goes to the top bar and entries 1 onward fill the rows; with fewer than
		// numLeaderRows + 1 entries the rows past the last entry keep their labels.
		scoreboardController.highScoreTextTop.text = Convert.ToString(dataController.highScoreValues[0]);
		scoreboardController.highScoreTextBottom.text = dataController.highScoreNames[0];
		for(int num = (int)0; num < scoreboardController.numLeaderRows && num + 1 < dataController.highScoreValues.Length; num++)
		{
			scoreboardController.leaderboardNames[num].text = dataController.highScoreNames[num + 1];
			scoreboardController.leaderboardScores[num].text = Convert.ToString(dataController.highScoreValues[num + 1]);
		}
		// The last row is emptied because the earn-lives button sits there.
		scoreboardController.leaderboardNames[scoreboardController.numLeaderRows - 1].text = string.Empty;
		scoreboardController.leaderboardScores[scoreboardController.numLeaderRows - 1].text = string.Empty;
	}
	public static void setInterstitialFadeProgress(float t)
	{
		scoreboardController.setGuiFadeTime(t);
	}
}
