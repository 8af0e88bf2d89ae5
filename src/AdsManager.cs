/*
 * Decides when an interstitial ad is shown: every gamesPerAd rounds, at the end of a round or
 * when play is pressed again, as displayMode says. When a cross-promotion pop-up is waiting it is
 * shown in the ad's place, and a round whose pop-up was shown gets no ad.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour {

	public static AdsManager instance;

	public enum AdsDisplayMode { OnOpenScreen, OnEndScreen };

	public AdsDisplayMode displayMode = AdsDisplayMode.OnEndScreen;
	public int gamesPerAd = 3;
	public bool forceCrossPromotion;
	public bool popUpDisplayed;

	private int _gamesPlayed;

	void Awake() {
		instance = this;
	}

	public AdsDisplayMode GetAdsDisplayMode() {
		return displayMode;
	}

	public bool ShouldLoadAd() {
		return (_gamesPlayed + 1) % gamesPerAd == 0;
	}

	public void EndOfGame() {
		_gamesPlayed++;
		if (displayMode == AdsDisplayMode.OnEndScreen) showAdIfDue();
	}

	public void RestartPressed() {
		if (displayMode == AdsDisplayMode.OnOpenScreen) showAdIfDue();
	}

	void showAdIfDue() {
		if (_gamesPlayed == 0 || _gamesPlayed % gamesPerAd != 0) return;
		if (popUpDisplayed) {
			popUpDisplayed = false;
			return;
		}
		CrossPromotion cp = CrossPromotion.instance;
		if (cp != null && cp.popupAd != null && !cp.GetCrossPromotionDisplayed()) {
			forceCrossPromotion = true;
		} else {
			RalnozoUtils.ShowAd();
		}
	}
}
