/*
 * Settings read across the game: the colour scheme, taken from the time of day when the game
 * starts, the platform the game runs on, and the ad and leaderboard IDs of each store.
 */
using UnityEngine;

public class GameSettings {

	public static int SCHEME_DAY = 0;
	public static int SCHEME_NIGHT = 1;

	// Day from 7 in the morning until 7 in the evening.
	public static int colourScheme = (System.DateTime.Now.Hour >= 7 && System.DateTime.Now.Hour < 19) ? SCHEME_DAY : SCHEME_NIGHT;

	public enum PlatformTypes { ios, android, web };

	public static string IOS_ADMOB_ID = "ca-app-pub-0000000000000000/1111111111";
	public static string GOOGLE_ADMOB_ID = "ca-app-pub-0000000000000000/2222222222";
	public static string IOS_LEADERBOARD = "ios_highscores";
	public static string GOOGLE_LEADERBOARD = "CgkI0000000000EAIQAQ";

	public static PlatformTypes getPlatform() {
		if(Application.platform == RuntimePlatform.Android) {
			return PlatformTypes.android;
		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			return PlatformTypes.ios;
		}
		return PlatformTypes.web;
	}
}
