/*
 * Builds, lays out and fades a full-screen interstitial panel in one of two layouts: type 0 shows
 * a tall image with one wide button, and any other type shows a square image, a button, two input
 * rows and a share icon. Awake copies the inspector references into static fields, so every other
 * method is static and works on those shared objects. setup must follow Awake; it sizes the panel,
 * and setupLayout precomputes both layouts, pairs the touchable objects with handlers, and hides
 * everything. showInterstitial activates and positions the objects, then Update drives a fade-in;
 * closeInterstitial runs the same fade in reverse, ending in hideAll.
 */
using System;


using UnityEngine;

/// <summary>
/// A second instance's Awake would overwrite every static reference, so all static calls act on
/// whichever instance woke last.
/// </summary>
[Serializable]
public class interstitialGuiController : MonoBehaviour
{
    /// <summary>
    /// Inspector slots only; Awake mirrors them into the static fields below, which are what the
    /// rest of the code reads.
    /// </summary>
    public GameObject _buttonA;
    public GameObject _buttonClose;
    public TextMesh _buttonText;
    public TextMesh _topText;
    public TextMesh _bottomText;
    public GameObject _shareIcon;
    public GameObject _inputAreaA;
    public GameObject _inputAreaB;
    public GameObject _topGraphic;
    public Shader _rgbaShader_d1;
    public Shader _rgbaShader_d2;
    public Transform _topTransform;
    public GameObject _guiBacking;
    public Texture2D _tmpAdGraphic;
    public Texture2D _tmpAwardGraphic;

    /// <summary>
    /// Image height is totalWidth times this ratio: with totalWidth 9.4 the short image is 9.4 high
    /// and the tall one 12.69.
    /// </summary>
    public static float imageAspectShort = 1;
    public static float imageAspectTall = 1.35f;
    /// <summary>
    /// showInterstitial resets both to empty each time the panel opens.
    /// </summary>
    public static string nameInput = "Name";
    public static string emailInput = "Email";
    public static GUIStyle inputGUIStyle = new GUIStyle();
    /// <summary>
    /// Overwritten by showInterstitial's animationSpeed; closeInterstitial reuses whatever value
    /// the last show set.
    /// </summary>
    public static float animationDuration = 0.25f;
    /// <summary>
    /// Seconds after animationStartTime during which accept and image taps are ignored.
    /// </summary>
    public static float thinkTime = 0.75f;
    public static GameObject buttonA;
    public static GameObject buttonClose;
    public static TextMesh buttonText;
    public static TextMesh topText;
    public static GameObject inputAreaA;
    public static GameObject inputAreaB;
    public static GameObject topGraphic;
    public static Transform topTransform;
    public static GameObject guiBacking;
    public static GameObject shareIcon;
    public static TextMesh bottomText;
    public static Texture2D tmpAdGraphic;
    public static Texture2D tmpAwardGraphic;
    public static float guiWidth;
    public static float guiHeight;
    public static float guiPadding;
    public static float totalHeight;
    public static float totalWidth;
    public static float imageHeightTall;
    public static float imageHeightShort;
    public static Vector3 imagePosTall;
    public static Vector3 imagePosShort;
    public static Shader rgbaShader_d1;
    public static Shader rgbaShader_d2;
    /// <summary>
    /// True when the space under the tall image exceeds 20% of the width, so the button, image and
    /// close button get centred as one stack.
    /// </summary>
    public static bool buildTall;
    public static Vector2 buttonASizeTall;
    public static Vector2 buttonASizeShort;
    public static Vector3 buttonAPosTall;
    public static Vector3 buttonAPosShort;
    public static Vector3 inputApos;
    public static Vector3 inputBpos;
    /// <summary>
    /// False from Awake until setupLayout has finished computing both layouts.
    /// </summary>
    public static bool guiMathEstablished;
    /// <summary>
    /// Screen-pixel rectangle of the input rows, derived from their world positions in setupLayout.
    /// </summary>
    public static float inputLeft;
    public static float inputATop;
    public static float inputBTop;
    public static float inputWidth;
    public static float inputHeight;
    /// <summary>
    /// Update animates only while this is true, and closeInterstitial refuses to start while it is
    /// true.
    /// </summary>
    public static bool animateGuiActive;
    public static float animationStartTime;
    /// <summary>
    /// 0 selects the ad layout; any other value selects the award layout.
    /// </summary>
    public static int interstitialType;
    /// <summary>
    /// Fade runs from animationStartVal to animationEndVal: 0 to 1 when showing, 1 to 0 when
    /// closing.
    /// </summary>
    public static float animationStartVal;
    public static float animationEndVal;
    public static Boo.Lang.ICallable bypassCallback;
    public static Boo.Lang.ICallable successCallback;
    public static Boo.Lang.ICallable shownCallback;
    /// <summary>
    /// True from showInterstitial until hideAll runs at the end of a fade-out.
    /// </summary>
    public static bool interstitialVisible;
    public static float closeButtonYTall;
    public static float closeButtonYShort;
    public static float closeButtonXPosA;
    public static float closeButtonXPosB;

    public void Awake ()
    {
        buttonA = _buttonA;
        buttonClose = _buttonClose;
        buttonText = _buttonText;
        topText = _topText;
        bottomText = _bottomText;
        inputAreaA = _inputAreaA;
        inputAreaB = _inputAreaB;
        topGraphic = _topGraphic;
        rgbaShader_d1 = _rgbaShader_d1;
        rgbaShader_d2 = _rgbaShader_d2;
        topTransform = _topTransform;
        guiBacking = _guiBacking;
        shareIcon = _shareIcon;
        tmpAdGraphic = _tmpAdGraphic;
        tmpAwardGraphic = _tmpAwardGraphic;
        buildTall = false;
        guiMathEstablished = false;
        interstitialVisible = false;
        // Unity's renderer.material gives each renderer its own material instance, so these shader
        // and colour changes stay on that object.
        buttonA.renderer.material.shader = rgbaShader_d1;
        buttonText.renderer.material.shader = rgbaShader_d2;
        // Texts start fully transparent so nothing shows before the first fade; the button text is
        // black, the other two white.
        buttonText.renderer.material.color = new Color(0, 0, 0, 0);
        topText.renderer.material.shader = rgbaShader_d2;
        topText.renderer.material.color = new Color(1, 1, 1, 0);
        bottomText.renderer.material.shader = rgbaShader_d2;
        bottomText.renderer.material.color = new Color(1, 1, 1, 0);
    }

    public void Update ()
    {
        if (animateGuiActive) manageGuiAnimation();
    }

    /// <summary>
    /// Reads the statics set in Awake, so it must run after it. Example: width 10, height 16 gives
    /// padding 0.3, totalWidth 9.4 and totalHeight 15.4.
    /// </summary>
    public static void setup (float width, float height, float interstitialDepth)
    {
        guiWidth = width;
        guiHeight = height;

        guiPadding = guiWidth * 0.03f;
        totalHeight = guiHeight - guiPadding * 2;
        totalWidth = guiWidth - guiPadding * 2;

        topTransform.localPosition = new Vector3(0, 0, interstitialDepth);

        // The backing is scaled 1.3 times the panel and offset 0.05 on z from the elements, which
        // sit at z 0 or below.
        guiBacking.transform.localScale = new Vector3(guiWidth * 1.3f, guiHeight * 1.3f, 1);
        guiBacking.transform.localPosition = new Vector3(0, 0, 0.05f);

        topGraphic.renderer.material.color = new Color(1, 1, 1, 0);

        // setupLayout needs the totals and padding computed above.
        setupLayout();
    }

    public static void setupLayout ()
    {
        //calculate image height matching aspect ratio for total width
        imageHeightTall = totalWidth * imageAspectTall;
        imageHeightShort = totalWidth;
        // Centre y that puts the image's top at the top of the content area: 7.7 - 12.69/2 = 1.355
        // in the 10 by 16 example.
        imagePosTall = new Vector3(0, totalHeight * 0.5f - imageHeightTall * 0.5f, 0);
        imagePosShort = new Vector3(0, totalHeight * 0.5f - imageHeightShort * 0.5f, 0);
        buildTall = false;

        //calculate the size of the close button
        float closeButtonSize = totalWidth * 0.1f;
        buttonClose.transform.localScale = new Vector3(closeButtonSize, closeButtonSize, closeButtonSize);
        closeButtonYTall = totalHeight * 0.5f - closeButtonSize * 0.5f - guiPadding;
        closeButtonYShort = totalHeight * 0.5f - closeButtonSize * 0.5f - guiPadding;

        // XPosA is the left corner and XPosB the right one.
        closeButtonXPosA = -(totalWidth * 0.5f - closeButtonSize * 0.5f - guiPadding);
        closeButtonXPosB = totalWidth * 0.5f - closeButtonSize * 0.5f - guiPadding;


        // Height left under the tall image, compared with the width: 15.4 - 12.69 - 0.3 = 2.41,
        // and 2.41 / 9.4 ≈ 0.256 exceeds 0.2, so the tall branch runs with a button 1.88 high.
        float buttonAreaHeight = totalHeight - imageHeightTall - guiPadding;
        float heightRatio = buttonAreaHeight / totalWidth;
        float buttonAreaRatio = 0.2f;
        if (heightRatio > buttonAreaRatio)
        {
            //default to making the button take 20% of the width
            buttonAreaHeight = totalWidth * buttonAreaRatio;
            buildTall = true;

            // buttonTopY is the button centre just under the image; topOfButtonArea is half the
            // spare height. Subtracting it from the button, image and close button centres the
            // stack: spare (15.4 - 14.87) / 2 = 0.265 puts the button at -6.495 and the image at
            // 1.09, leaving 0.265 above and below.
            float buttonTopY = imagePosTall.y - imageHeightTall * 0.5f - buttonAreaHeight * 0.5f - guiPadding;
            float topOfButtonArea = (totalHeight - (imageHeightTall + buttonAreaHeight + guiPadding)) * 0.5f;
            buttonASizeTall = new Vector2(totalWidth, buttonAreaHeight);
            buttonAPosTall = new Vector3(0, buttonTopY - topOfButtonArea, 0);

            imagePosTall.y = imagePosTall.y - topOfButtonArea;

            closeButtonYTall = closeButtonYTall - topOfButtonArea;

        }
        else
        {
            //default to making the button take 20% of the width
            if (heightRatio < 0.1f) buttonAreaHeight = totalWidth * buttonAreaRatio;

            buttonASizeTall = new Vector2(totalWidth, buttonAreaHeight);
            buttonAPosTall = new Vector3(0, -(totalHeight * 0.5f) + buttonASizeTall[1] * 0.5f, 0);
        }

        //calculate the size based on the assumption there'll be two input boxes
        float inputBoxSize = (totalHeight - imageHeightShort - guiPadding * 3) / 3;
        buttonASizeShort = new Vector2(totalWidth, inputBoxSize);
        buttonAPosShort = new Vector3(0, -(totalHeight * 0.5f) + buttonASizeShort[1] * 0.5f, 0);

        //calculate the position of the input boxes
        inputApos = new Vector3(0, -(totalHeight * 0.5f) + buttonASizeShort[1] * 0.5f + (buttonASizeShort[1] + guiPadding) * 2, 0);
        inputBpos = new Vector3(0, -(totalHeight * 0.5f) + buttonASizeShort[1] * 0.5f + (buttonASizeShort[1] + guiPadding), 0);

        // Pairs the close button, main button and image with their handlers through touchTracker.
        touchTracker.onTouchStart(buttonClose, bypassInterstitial);
        touchTracker.onTouchStart(buttonA, acceptInterstitial);
        touchTracker.onTouchStart(topGraphic, topGraphicCB);

        inputAreaA.renderer.material.color = new Color(1, 1, 1, 0);
        inputAreaB.renderer.material.color = new Color(1, 1, 1, 0);

        //map input positions to screen coords
        inputLeft = Screen.width * (((guiPadding * 100 / guiWidth) * 0.01f));
        inputWidth = Screen.width * (((totalWidth * 100 / guiWidth) * 0.01f));
        inputHeight = Screen.height * (((buttonASizeShort[1] * 100 / guiHeight) * 0.01f));
        // Top edges are measured downward from the screen top: with Screen.height 1600 and
        // guiHeight 16, inputHeight is 170 and input A's top is 800 + 285 - 85 = 1000.
        inputATop = Screen.height * 0.5f + (Screen.height * Mathf.Abs(((inputApos[1] * 100 / guiHeight) * 0.01f))) - inputHeight * 0.5f;
        inputBTop = Screen.height * 0.5f + (Screen.height * Mathf.Abs(((inputBpos[1] * 100 / guiHeight) * 0.01f))) - inputHeight * 0.5f;

        //setup the input styles
        inputGUIStyle.fontSize = (int)(inputHeight * 0.3f);
        inputGUIStyle.normal.textColor = new Color(0, 0, 0, 1);
        inputGUIStyle.alignment = TextAnchor.MiddleCenter;

        // setActiveState below zeroes this colour's alpha, so the button keeps the highlight hue
        // but starts invisible.
        buttonA.renderer.material.color = guiController.highlightColor;

        guiMathEstablished = true;

        // The panel stays hidden until showInterstitial.
        setActiveState(false);
    }

    /// <summary>
    /// Alphas are zeroed whether showing or hiding, so every show starts transparent and the fade
    /// has something to raise.
    /// </summary>
    public static void setActiveState (bool isActive)
    {
        buttonA.SetActive(isActive);
        buttonClose.SetActive(isActive);
        buttonText.gameObject.SetActive(isActive);
        shareIcon.gameObject.SetActive(isActive);
        topText.gameObject.SetActive(isActive);
        bottomText.gameObject.SetActive(isActive);
        inputAreaA.SetActive(isActive);
        inputAreaB.SetActive(isActive);
        topGraphic.SetActive(isActive);
        guiBacking.SetActive(isActive);

        buttonA.renderer.material.color = buttonA.renderer.material.color.WithAlpha(0f);
        buttonClose.renderer.material.color = buttonClose.renderer.material.color.WithAlpha(0f);
        buttonText.renderer.material.color = buttonText.renderer.material.color.WithAlpha(0f);
        shareIcon.renderer.material.color = shareIcon.renderer.material.color.WithAlpha(0f);
        topText.renderer.material.color = topText.renderer.material.color.WithAlpha(0f);
        bottomText.renderer.material.color = bottomText.renderer.material.color.WithAlpha(0f);
        inputAreaA.renderer.material.color = inputAreaA.renderer.material.color.WithAlpha(0f);
        inputAreaB.renderer.material.color = inputAreaB.renderer.material.color.WithAlpha(0f);
        topGraphic.renderer.material.color = topGraphic.renderer.material.color.WithAlpha(0f);
        guiBacking.renderer.material.color = guiBacking.renderer.material.color.WithAlpha(0f);
    }

    public static void setupGuiForType ()
    {
        // The award layout keeps the close button on the right; only the ad layout randomises it.
        float closeButtonX = closeButtonXPosB;
        float buttonTextSizeModifier = 0.06f;
        string buttonCopyText = null;
        string topCopyText = string.Empty;
        if (interstitialType == 0)
        {
            //Watch ad
            topCopyText = localize.getAdButtonText_1();
            buttonCopyText = localize.getAdCopy();

            //randomize the position of the close button
            if (UnityEngine.Random.Range(0, 100) > 50) closeButtonX = closeButtonXPosA;
            else closeButtonX = closeButtonXPosB;
    
            topGraphic.transform.localScale = new Vector3(totalWidth, imageHeightTall, totalWidth);
            topGraphic.transform.localPosition = imagePosTall;
            buttonA.transform.localScale = new Vector3(buttonASizeTall[0], buttonASizeTall[1], 1);
            buttonA.transform.localPosition = buttonAPosTall;
            inputAreaA.SetActive(false);
            inputAreaB.SetActive(false);

            // Text scale follows the button height: 1.88 * 0.06 ≈ 0.113.
            float buttonTextSize = buttonASizeTall[1] * buttonTextSizeModifier;
            buttonText.transform.localScale = new Vector3(buttonTextSize, buttonTextSize, buttonTextSize);
            buttonText.transform.localPosition = new Vector3(buttonAPosTall.x, buttonAPosTall.y, -0.001f);

            float topTextSize = totalWidth * 0.007f;
            topText.transform.localScale = new Vector3(topTextSize, topTextSize, topTextSize);
            // The top text shares the close button's row.
            topText.transform.localPosition = new Vector3(0, closeButtonYTall, -0.001f);

            float bottomTextScale = 1.5f;
            bottomText.transform.localScale = new Vector3(buttonTextSize * bottomTextScale, buttonTextSize * bottomTextScale, buttonTextSize * bottomTextScale);
            // Anchored at its lower centre, the bottom text's baseline sits two paddings above the
            // button's top edge.
            bottomText.transform.localPosition = new Vector3(0, buttonAPosTall.y + buttonASizeTall[1] * 0.5f + guiPadding * 2, -0.001f);

            topText.anchor = TextAnchor.MiddleCenter;
            bottomText.anchor = TextAnchor.LowerCenter;

            inputAreaA.SetActive(false);
            inputAreaB.SetActive(false);

            topGraphic.renderer.material.mainTexture = tmpAdGraphic;

            buttonClose.transform.localPosition = new Vector3(closeButtonX, closeButtonYTall, -0.002f);
            // topCopyText goes to the button and buttonCopyText to the top text.
            buttonText.text = topCopyText;
            topText.text = buttonCopyText;
            bottomText.text = localize.getPremiumPrice();
            shareIcon.SetActive(false);
        }
        else
        {
            //Congrats on awards
            topGraphic.transform.localScale = new Vector3(totalWidth, imageHeightShort, totalWidth);
            topGraphic.transform.localPosition = imagePosShort;
            buttonA.transform.localScale = new Vector3(buttonASizeShort[0], buttonASizeShort[1], 1);
            inputAreaA.transform.localScale = new Vector3(buttonASizeShort[0], buttonASizeShort[1], 1);
            inputAreaB.transform.localScale = new Vector3(buttonASizeShort[0], buttonASizeShort[1], 1);
            buttonA.transform.localPosition = buttonAPosShort;
            inputAreaA.transform.localPosition = inputApos;
            inputAreaB.transform.localPosition = inputBpos;
            float buttonTextSize = buttonASizeShort[1] * buttonTextSizeModifier;
            buttonText.transform.localScale = new Vector3(buttonTextSize, buttonTextSize, buttonTextSize);
            buttonText.transform.localPosition = new Vector3(buttonAPosShort.x, buttonAPosShort.y, -0.001f);
            // The top text starts on input A's row and is raised by yModifier below.
            float topTextSize = totalWidth * 0.018f;

            topText.transform.localPosition = inputApos;

            float yModifier = 0;
            // Wider panels move the text higher and shrink it: aspect up to 0.665 shifts 2.5% of
            // width; up to 0.77 shifts 5.5% at 0.75 scale; beyond that shifts 8% at half scale. 10
            // by 16 gives 0.625, the narrowest case.
            float aspect = guiWidth / guiHeight;
            float bottomTextSize = totalWidth * 0.015f;

            if (aspect > 0.665f)
            {
                print("Manage size");
                if (aspect > 0.77f)
                {
                    print("manage super wide");
                    yModifier = totalWidth * 0.08f;
                    bottomTextSize *= .5f;
                    topTextSize *= .5f;
                }
                else
                {
                    print("manage wide");
                    yModifier = totalWidth * 0.055f;
                    bottomTextSize *= 0.75f;
                    topTextSize *= 0.75f;
                }
            }
            else yModifier = totalWidth * 0.025f;
            print("ASPECT: " + aspect);
            topText.transform.localScale = new Vector3(topTextSize, topTextSize, topTextSize);
            bottomText.transform.localScale = new Vector3(bottomTextSize, bottomTextSize, bottomTextSize);
            // WithY is needed because localPosition returns a copy whose fields cannot be assigned
            // in place.
            float topYPos = topText.transform.localPosition.y + yModifier;
            topText.transform.localPosition = topText.transform.localPosition.WithY(topYPos);
            bottomText.transform.localPosition = inputBpos;
            topText.anchor = TextAnchor.UpperCenter;
            bottomText.anchor = TextAnchor.LowerCenter;
            topGraphic.renderer.material.mainTexture = tmpAwardGraphic;
            buttonClose.transform.localPosition = new Vector3(closeButtonX, closeButtonYShort, -0.002f);

            shareIcon.SetActive(true);
            // The icon is 75% of the button height and sits at z -0.002, in front of the button.
            float shareIconSize = buttonASizeShort[1] * 0.75f;
            shareIcon.transform.localPosition = buttonAPosShort;
            shareIcon.transform.localPosition = shareIcon.transform.localPosition.WithZ(-0.002f);
            shareIcon.transform.localScale = new Vector3(shareIconSize, shareIconSize, shareIconSize);

            // Shows the best count followed by the upper-cased localized word and an exclamation
            // mark.
            topCopyText = coreController.numPassedBest + " " + localize.getPipesText().ToUpper() + "!";
            bottomText.text = localize.getNewHighScore();
            buttonText.text = string.Empty;
            topText.text = topCopyText;
        }
    }

    /// <summary>
    /// Order matters: setActiveState zeroes the alphas before layout, then the fade from 0 to 1
    /// starts on the next Update. The callbacks are replaced on every show.
    /// </summary>
    public static void showInterstitial (int type, float animationSpeed, Boo.Lang.ICallable _bypassCallback, Boo.Lang.ICallable _successCallback, Boo.Lang.ICallable _shownCallback)
    {
        interstitialType = type;
        nameInput = string.Empty;
        emailInput = string.Empty;

        setActiveState(true);

        setupGuiForType();

        animateGuiActive = true;
        interstitialVisible = true;
        animationStartTime = Time.timeSinceLevelLoad;
        animationStartVal = 0;
        animationEndVal = 1;
        animationDuration = animationSpeed;

        bypassCallback = _bypassCallback;
        successCallback = _successCallback;
        shownCallback = _shownCallback;
    }

    /// <summary>
    /// Wraps each Action in touchTracker.ActionCallable so both overloads fill the same callable
    /// fields.
    /// </summary>
    public static void showInterstitial (int type, float animationSpeed, System.Action _bypassCallback, System.Action _successCallback, System.Action _shownCallback)
    {
        showInterstitial(type, animationSpeed, new touchTracker.ActionCallable(_bypassCallback), new touchTracker.ActionCallable(_successCallback), new touchTracker.ActionCallable(_shownCallback));
    }

    /// <summary>
    /// Mathf.SmoothStep clamps its progress to 0 to 1. alphaVal always measures progress, while
    /// dimVal runs in the current direction: with duration 0.25 and 0.125 elapsed both are 0.5.
    /// When progress reaches 1, a fade-out ends below 0.25 and hides everything; a fade-in ends at
    /// 1 and fires the shown callback.
    /// </summary>
    public static void manageGuiAnimation ()
    {
        float alphaVal = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animationStartTime) / animationDuration);
        float dimVal = Mathf.SmoothStep(animationStartVal, animationEndVal, (Time.timeSinceLevelLoad - animationStartTime) / animationDuration);

        setAnimationState(dimVal);

        if (alphaVal >= 1)
        {
            if (dimVal < 0.25f) hideAll();
            if (dimVal >= 1) transitionInFinished();
            animateGuiActive = false;
        }
    }

    /// <summary>
    /// Calls the shown callback with an empty argument array.
    /// </summary>
    public static void transitionInFinished ()
    {
        shownCallback.Call(new object[0]);
    }

    /// <summary>
    /// Most elements take state as alpha; the input rows stay at 0, the backing rises to 0.7, and
    /// the share icon appears only in the award layout. The scoreboard is faded the opposite way
    /// when guiController.guiVisible is set.
    /// </summary>
    public static void setAnimationState (float state)
    {
        float dim = Mathf.Lerp(0, 1, state);
        topGraphic.renderer.material.color = topGraphic.renderer.material.color.WithAlpha(dim);
        buttonClose.renderer.material.color = buttonClose.renderer.material.color.WithAlpha(dim);
        buttonText.renderer.material.color = buttonText.renderer.material.color.WithAlpha(dim);
        topText.renderer.material.color = topText.renderer.material.color.WithAlpha(dim);
        bottomText.renderer.material.color = bottomText.renderer.material.color.WithAlpha(dim);
        buttonA.renderer.material.color = buttonA.renderer.material.color.WithAlpha(dim);
        dim = Mathf.Lerp(0, 0, state);
        inputAreaA.renderer.material.color = inputAreaA.renderer.material.color.WithAlpha(dim);
        inputAreaB.renderer.material.color = inputAreaB.renderer.material.color.WithAlpha(dim);

        dim = Mathf.Lerp(0, 0.7f, state);
        guiBacking.renderer.material.color = guiBacking.renderer.material.color.WithAlpha(dim);

        if (interstitialType == 0)
        {
            dim = Mathf.Lerp(0, 0, state);
            shareIcon.renderer.material.color = shareIcon.renderer.material.color.WithAlpha(dim);
        }
        else
        {
            dim = Mathf.Lerp(0, 1, state);
            shareIcon.renderer.material.color = shareIcon.renderer.material.color.WithAlpha(dim);
        }

        if (guiController.guiVisible) scoreboardController.setInterstitialFadeProgress(1 - state);
    }

    /// <summary>
    /// Ignored while hidden or mid-fade, so a tap during the fade-in cannot reverse it. It reuses
    /// the last animationDuration.
    /// </summary>
    public static void closeInterstitial ()
    {
        if (!interstitialVisible) return;
        if (animateGuiActive) return;

        animateGuiActive = true;
        animationStartTime = Time.timeSinceLevelLoad;
        animationStartVal = 1;
        animationEndVal = 0;
    }

    /// <summary>
    /// The bypass callback runs first and runs even when closeInterstitial then ignores the
    /// request.
    /// </summary>
    public static void bypassInterstitial ()
    {
        bypassCallback.Call(new object[0]);
        closeInterstitial();
    }

    public static void hideAll ()
    {
        interstitialVisible = false;
        setActiveState(false);
    }

    /// <summary>
    /// Only fires the success callback; it does not close the panel. closeInterstitial also resets
    /// animationStartTime, so taps in the first thinkTime of a fade-out are ignored too.
    /// </summary>
    public static void acceptInterstitial ()
    {
        if (Time.timeSinceLevelLoad < animationStartTime + thinkTime) return;
        successCallback.Call(new object[0]);
    }

    /// <summary>
    /// Taps on the image count as accepting only in the ad layout.
    /// </summary>
    public static void topGraphicCB ()
    {
        if (Time.timeSinceLevelLoad < animationStartTime + thinkTime) return;
        if (interstitialType == 0) acceptInterstitial();
    }
}

/// <summary>
/// Color and Vector3 are structs, so these helpers change a copy and return it, letting a property
/// such as material.color be reassigned in one expression.
/// </summary>
static class interstitialGuiExtensions
{
    public static Color WithAlpha (this Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }

    public static Vector3 WithY (this Vector3 vector, float y)
    {
        vector.y = y;
        return vector;
    }

    public static Vector3 WithZ (this Vector3 vector, float z)
    {
        vector.z = z;
        return vector;
    }
}

// interstitialGuiController.cs ends here
