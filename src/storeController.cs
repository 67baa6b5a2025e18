/*
 * Drives a two-item store overlay. Awake copies inspector references into static fields so that
 * static methods called from elsewhere can reach them. setup then sizes and places the pieces from
 * a given width and height and registers touch handlers, and show or hide start a timed fade that
 * Update advances each frame. Each fade step writes one state from 0 to 1 into the alpha of every
 * piece and into the selection frames, and switches the objects off at state 0. Item choices
 * persist in PlayerPrefs under "birdColor", and item B first requires a premium purchase.
 */
using UnityEngine;

[System.Serializable]
public class storeController : MonoBehaviour
{
    public UnityEngine.GameObject _storeBacking;
    public UnityEngine.GameObject _closeButton;
    public UnityEngine.GameObject _closeButtonBacking;
    public UnityEngine.GameObject _itemA;
    public UnityEngine.GameObject _itemB;
    public UnityEngine.Transform _topTransform;
    public UnityEngine.GameObject _itemAFrame;
    public UnityEngine.GameObject _itemBFrame;
    /// <summary>
    /// Static copies filled in Awake; setup and every other static method read these, so Awake must
    /// run before any of them.
    /// </summary>
    [System.NonSerialized] public static UnityEngine.GameObject storeBacking;
    [System.NonSerialized] public static UnityEngine.GameObject closeButton;
    [System.NonSerialized] public static UnityEngine.GameObject closeButtonBacking;
    [System.NonSerialized] public static UnityEngine.GameObject itemA;
    [System.NonSerialized] public static UnityEngine.GameObject itemB;
    [System.NonSerialized] public static UnityEngine.Transform topTransform;
    /// <summary>
    /// Mirrors whether the store objects are active so that setActiveState can skip redundant
    /// SetActive calls.
    /// </summary>
    [System.NonSerialized] public static bool itemsActive;
    [System.NonSerialized] public static float guiWidth;
    [System.NonSerialized] public static float guiHeight;
    [System.NonSerialized] public static float guiPadding;
	[System.NonSerialized] public static float guiDepth;
    [System.NonSerialized] public static UnityEngine.GameObject itemAFrame;
    [System.NonSerialized] public static UnityEngine.GameObject itemBFrame;
    /// <summary>
    /// 0 selects item A and any other value selects item B, as read by updateSelectionTmp.
    /// </summary>
    [System.NonSerialized] public static int birdColor;
    /// <summary>
    /// Fade state shared by show, hide and manageAnimation: the fade runs from startAnim to endAnim
    /// over animDuration seconds, starting at animStartTime.
    /// </summary>
    [System.NonSerialized] public static bool isAnimating;
    [System.NonSerialized] public static float startAnim;
    [System.NonSerialized] public static float endAnim;
    [System.NonSerialized] public static float animStartTime;
    [System.NonSerialized] public static float animDuration = 0.35f;
    /// <summary>
    /// Frame alpha for the item that is not selected when fully shown.
    /// </summary>
    [System.NonSerialized] public static float itemOffColor = 0.10f;

    public virtual void Awake ()
    {
        storeBacking = this._storeBacking;
        closeButton = this._closeButton;
        closeButtonBacking = this._closeButtonBacking;
        itemA = this._itemA;
        itemB = this._itemB;
        topTransform = this._topTransform;
        itemAFrame = this._itemAFrame;
        itemBFrame = this._itemBFrame;
        // PlayerPrefs.GetInt returns 0 when the key is missing, so item A is the default choice.
        birdColor = PlayerPrefs.GetInt("birdColor");
        // Starts true so that the first setActiveState(false), which setup triggers, actually
        // deactivates the objects.
        itemsActive = true;
    }

    public virtual void Update()
    {
        if (isAnimating) { manageAnimation(); }
    }

    public static void setup(float width, float height, float interstitialDepth)
    {
        guiWidth = width;
        guiHeight = height;
        guiPadding = guiWidth * 0.03f;
		guiDepth = interstitialDepth;
        
        // Places the whole overlay at the depth the caller passes in.
        topTransform.localPosition = new Vector3(0, 0, guiDepth);

        storeBacking.transform.localScale = new Vector3(guiWidth * 1.25f, guiHeight * 1.25f, 1);
        storeBacking.transform.localPosition = new Vector3(0, 0, 0.03f);

        // Padding is 3% of the width. For width 10 that gives padding 0.3, itemWidth 9.4,
        // itemHeight 1.974 and innerItemHeight 1.374.
        float itemWidth = guiWidth - (guiPadding * 2);
        float itemHeight = itemWidth * 0.21f;
        float innerItemHeight = itemHeight - (guiPadding * 2);
        // Centres the close bar on the bottom edge, lifted by one padding.
        float buttonY = -(guiHeight * 0.5f) + (itemHeight * 0.5f) + guiPadding;

        closeButtonBacking.transform.localScale = new Vector3(itemWidth, itemHeight, 1);
        closeButtonBacking.renderer.material.color = guiController.highlightColor;

        closeButton.transform.localScale = new Vector3(innerItemHeight, innerItemHeight, innerItemHeight);

        closeButtonBacking.transform.localPosition = new Vector3(0, buttonY, 0);
        // The small negative z keeps the button icon drawn in front of its backing.
        closeButton.transform.localPosition = new Vector3(0, buttonY, -0.001f);

        touchTracker.onTouchStart(itemA, selectItemA);
        touchTracker.onTouchStart(itemB, selectItemB);
        // Touching the backing rather than the icon closes the store, so the whole bar is the hit
        // area.
        touchTracker.onTouchStart(closeButtonBacking, hide);

        // Two square items share one row with one padding between them. With itemWidth 9.4 and
        // padding 0.3 each side is 4.55.
        float itemDimension = itemWidth * 0.5f - guiPadding * 0.5f;
        itemA.transform.localScale = new Vector3(itemDimension, itemDimension, 1);
        itemB.transform.localScale = new Vector3(itemDimension, itemDimension, 1);

        itemA.renderer.material.color = new Color(1, 1, 1, 1);
        itemB.renderer.material.color = new Color(1, 1, 1, 1);

        float itemY = guiHeight * 0.5f - itemDimension * 0.5f - guiPadding;

        itemA.transform.localPosition = new Vector3(-(guiWidth * 0.5f) + (itemDimension * 0.5f) + guiPadding, itemY, 0);
        itemB.transform.localPosition = new Vector3((guiWidth * 0.5f) - (itemDimension * 0.5f) - guiPadding, itemY, 0);

        itemAFrame.renderer.material.color = new Color(1, 1, 1, 1);
        itemBFrame.renderer.material.color = new Color(1, 1, 1, 1);

        float itemFrameZOffset = -0.001f;

        // Frames sit at the origin of their parents with a small negative z so they draw in front.
        itemAFrame.transform.localPosition = new Vector3(0, 0, itemFrameZOffset);
        itemBFrame.transform.localPosition = new Vector3(0, 0, itemFrameZOffset);

        float backingAlpha = 0.9f;
        Color backingColor = storeBacking.renderer.material.color;
        backingColor.a = backingAlpha;
        storeBacking.renderer.material.color = backingColor;

        // Starts hidden: every alpha is 0 and the objects are deactivated.
        setAnimationState(0);
    }

    public static void selectItemA()
    {
        saveBirdColor(0);
        premiumController.setBirdColor();
        // Passing 1 shows the frames at full selected and unselected alpha.
        updateSelectionTmp(1);
    }

    public static void adClosed()
    {

    }

    public static void adShowComplete()
    {

    }

    public static void purchaseComplete()
    {
        premiumController.wasSuccessfullyPurchased();

        // Only a confirmed premium state re-enters selectItemB, which then takes its select branch
        // instead of purchasing again.
        if (premiumController.isPremium == 1)
        {
            selectItemB();
        }
    }

    public static void selectItemB()
    {
        // Non-premium players are sent to purchase first, and purchaseComplete finishes the
        // selection.
        if (premiumController.isPremium != 1)
        {
            IAPController.purchasePremium(purchaseComplete);
        }
        else
        {
            saveBirdColor(1);
            premiumController.setBirdColor();
            updateSelectionTmp(1);
        }
    }

    public static void saveBirdColor(int color)
    {
        birdColor = color;
        PlayerPrefs.SetInt("birdColor", color);
    }

    public static void updateSelectionTmp(float state)
    {
        // The chosen frame fades from 0 to 1 and the other fades from 0 to itemOffColor. At state
        // 0.5 the chosen frame gets 0.5 and the other gets 0.05.
        if (birdColor == 0)
        {
            float alphaA = Mathf.Lerp(0, 1, state);
            Color colorA = itemAFrame.renderer.material.color;
            colorA.a = alphaA;
            itemAFrame.renderer.material.color = colorA;

            float alphaB = Mathf.Lerp(0, itemOffColor, state);
            Color colorB = itemBFrame.renderer.material.color;
            colorB.a = alphaB;
            itemBFrame.renderer.material.color = colorB;
        }
        else
        {
            float alphaA = Mathf.Lerp(0, itemOffColor, state);
            Color colorA = itemAFrame.renderer.material.color;
            colorA.a = alphaA;
            itemAFrame.renderer.material.color = colorA;

            float alphaB = Mathf.Lerp(0, 1, state);
            Color colorB = itemBFrame.renderer.material.color;
            colorB.a = alphaB;
            itemBFrame.renderer.material.color = colorB;
        }
    }

    public static void show()
    {
        // Calls that arrive during a running fade are ignored rather than reversing it.
        if (isAnimating) { return; }

        isAnimating = true;
        startAnim = 0;
        endAnim = 1;
        animStartTime = Time.timeSinceLevelLoad;
    }

    public static void hide()
    {
        if (isAnimating) { return; }

        isAnimating = true;
        startAnim = 1;
        endAnim = 0;
        animStartTime = Time.timeSinceLevelLoad;
    }

    public static void manageAnimation()
    {
        // SmoothStep clamps its fraction, so after 0.35 seconds lerpedValue lands exactly on
        // endAnim. This lets setAnimationState see exactly 0 when a hide finishes.
        float lerpedValue = Mathf.SmoothStep(startAnim, endAnim, (Time.timeSinceLevelLoad - animStartTime) / animDuration);
        // Eased progress from 0 to 1, used only to detect the end of the fade.
        float timeDone = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animStartTime) / animDuration);
        setAnimationState(lerpedValue);

        if (timeDone >= 1) { isAnimating = false; }
    }

    public static void setAnimationState(float state)
    {
        // The backing fades only up to 0.75, while the other pieces fade up to full opacity.
        float storeBackingAlpha = Mathf.Lerp(0, 0.75f, state);
        Color storeBackingColor = storeBacking.renderer.material.color;
        storeBackingColor.a = storeBackingAlpha;
        storeBacking.renderer.material.color = storeBackingColor;

        float closeButtonAlpha = state;
        Color closeButtonColor = closeButton.renderer.material.color;
        closeButtonColor.a = closeButtonAlpha;
        closeButton.renderer.material.color = closeButtonColor;

        float closeButtonBackingAlpha = state;
        Color closeButtonBackingColor = closeButtonBacking.renderer.material.color;
        closeButtonBackingColor.a = closeButtonBackingAlpha;
        closeButtonBacking.renderer.material.color = closeButtonBackingColor;

        float itemAAlpha = state;
        Color itemAColor = itemA.renderer.material.color;
        itemAColor.a = itemAAlpha;
        itemA.renderer.material.color = itemAColor;

        float itemBAlpha = state;
        Color itemBColor = itemB.renderer.material.color;
        itemBColor.a = itemBAlpha;
        itemB.renderer.material.color = itemBColor;

        updateSelectionTmp(state);

        // Passes the inverse of the store state, so a fully shown store sends 0 and a hidden store
        // sends 1.
        scoreboardController.setGuiFadeTime(1 - state);

        // Only an exact 0 deactivates, so the objects stay active throughout a fade and switch off
        // at the last hide step.
        if (state == 0)
        {
            setActiveState(false);
        }
        else
        {
            setActiveState(true);
        }
    }

    public static void setActiveState(bool isActive)
    {
        // Skips repeated calls made on each animation frame when the state has not changed.
        if (isActive == itemsActive) { return; }

        storeBacking.SetActive(isActive);
        closeButton.SetActive(isActive);
        closeButtonBacking.SetActive(isActive);
        itemA.SetActive(isActive);
        itemB.SetActive(isActive);
        topTransform.gameObject.SetActive(isActive);

        if (isActive) { itemsActive = true; }
        else { itemsActive = false; }
    }
}
