/*
 * Decides when an interstitial ad is shown: every gamesPerAd rounds, at the end of a round or
 * when play is pressed again, as displayMode says. A cross-promotion pop-up shown since the last
 * of those moments (popUpDisplayed) holds that ad back, so the two never meet on one screen.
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
		popUpDisplayed = false;
	}

	public void RestartPressed() {
		if (displayMode == AdsDisplayMode.OnOpenScreen) showAdIfDue();
		popUpDisplayed = false;
	}

	void showAdIfDue() {
		if (_gamesPlayed == 0 || _gamesPlayed % gamesPerAd != 0 || popUpDisplayed) return;
		RalnozoUtils.ShowAd();
	}
}
