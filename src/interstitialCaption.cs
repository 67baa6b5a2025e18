using System;

/// <summary>
/// The layouts interstitialGuiController.showInterstitial takes as its int type: 0 is the premium
/// offer, any other value the award.
/// </summary>
public class interstitialCaption {
	public const int DOUBLE_SCORE = 0;
	public const int WORLD_RECORD = 1;
}
