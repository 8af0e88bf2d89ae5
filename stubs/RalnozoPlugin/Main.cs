// Stand-in for the native Android plugin class com.ralnozo.rollerpolar.Main (not the plugin):
// no ads, analytics, sharing, Play Games or store are reached. Each call prints one line. The
// player starts signed out; sign-in and sign-out change that and report back to the game's
// sign-in listener. The store always answers that nothing was paid.
using UnityEngine;

namespace com.ralnozo.rollerpolar
{
	public static class Main
	{
		public static bool signedIn;

		static void Say(string line) { Engine.print("plugin: " + line); }

		static void Report(string state)
		{
			GameObject listener = GameObject.Find("GooglePlaySignInListener");
			if (listener != null) listener.SendMessage("OnSignInStateChanged", state);
		}

		public static void startGoogleAnalytics(string trackingId) { Say("startGoogleAnalytics " + trackingId); }
		public static void trackEvent(string category, string action, string label) { Say("trackEvent " + category + " / " + action + " / " + label); }
		public static void trackEventWithValue(string category, string action, string label, long value) { Say("trackEventWithValue " + category + " / " + action + " / " + label + " / " + value); }
		public static void reportScreenView(string screenName) { Say("reportScreenView " + screenName); }
		public static void loadAds(string adUnitId) { Say("loadAds " + adUnitId); }
		public static void displayInterstitial() { Say("displayInterstitial"); }
		public static void openSharePanel(string message) { Say("openSharePanel " + message); }
		public static void submitScore(string leaderboardId, int score) { Say("submitScore " + leaderboardId + " " + score); }
		public static void showLeaderboard(string leaderboardId) { Say("showLeaderboard " + leaderboardId); }
		public static void reportAchievement(string achievementId) { Say("reportAchievement " + achievementId); }
		public static void showAchievements() { Say("showAchievements"); }
		public static bool isPlayerSignedIn() { return signedIn; }
		public static bool getIsPackagedInstalled(string packageName) { Say("getIsPackagedInstalled " + packageName + " false"); return false; }

		// The exit dialog's yes.
		public static void showExitConfirm()
		{
			Say("showExitConfirm yes");
			GameObject.Find("GameController").SendMessage("ExternalQuit");
		}

		// The quiet sign-in finds no remembered account.
		public static void leaderboardSignIn() { Say("leaderboardSignIn no account"); }

		public static void leaderboardUserSignIn()
		{
			Say("leaderboardUserSignIn signed in");
			signedIn = true;
			Report("signedIn");
		}

		public static void googlePlayServicesSignOut()
		{
			Say("googlePlayServicesSignOut");
			signedIn = false;
			Report("signedOut");
		}

		public static void removeAds() { Say("removeAds not paid"); }
	}
}
