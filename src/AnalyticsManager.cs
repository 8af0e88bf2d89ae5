/*
 * The game's analytics events, sent through the native plugin's event tracking.
 */
using UnityEngine;

/// <summary>
/// Events are sent as a category, an action and an optional label. Game over uses the value
/// variant, with the label "score" and the score as its value.
/// </summary>
public class AnalyticsManager {

	public static string CAT_GAMEPLAY = "Gameplay";
	public static string CAT_MARKETING = "Marketing";

	public static string GAME_STARTED = "Game Started";
	public static string GAME_OVER = "Game Over";
	public static string WHAT_KILLED_THEM = "What Killed Them";
	public static string MORE_RALNOZO_CLICKED = "More Ralnozo Clicked";
	public static string REMOVE_ADS_CLICKED = "Remove Ads Clicked";
	public static string CROSSPROMO_SHOWN = "Cross Promotion Shown";
	public static string CROSSPROMO_CLICKED = "Cross Promotion Clicked";

	/// <summary>
	/// The label is null unless one is given.
	/// </summary>
	public static void sendEvent(string category, string action, string label = null) {
		RalnozoUtils.TrackEvent(category, action, label);
	}

	public static void gameStarted() {
		sendEvent(CAT_GAMEPLAY, GAME_STARTED);
	}

	public static void gameOver(int score) {
		RalnozoUtils.TrackEventWithValue(CAT_GAMEPLAY, GAME_OVER, "score", score);
	}
}
