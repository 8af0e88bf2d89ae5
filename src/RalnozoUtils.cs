/*
 * Static wrappers that pass ad, analytics, sharing, leaderboard, sign-in and purchase calls to
 * static methods of a Java class named packageName plus ".Main" through AndroidJavaClass. They
 * therefore work only in an Android build where that class exists. Each call creates a new
 * AndroidJavaClass. Two ad queries return fixed values without calling Java, and GetCorner works
 * out screen corners from the main orthographic camera.
 */
using UnityEngine;
using System;

#pragma warning disable

public class RalnozoUtils : MonoBehaviour
{
    /// <summary>
    /// Java package of the native plugin; ".Main" is added to it to name the class each wrapper
    /// calls, so it must match the plugin's package.
    /// </summary>
    protected static string packageName = "com.ralnozo.rollerpolar";

    /// <summary>
    /// Selects which screen corner GetCorner returns.
    /// </summary>
    public enum Corner
    {
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft
    }

    public static void StartGoogleAnalytics(string trackingId)
    {
        // Starts analytics on the Java side with the given tracking ID.
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("startGoogleAnalytics", trackingId);
    }

    public static void TrackEvent(string category, string action, string label)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("trackEvent", category, action, label);
    }

    public static void TrackEventWithValue(string category, string action, string label, double value)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // The double is truncated toward zero before it is sent as a Java long: 3.9 becomes 3 and
        // -2.5 becomes -2.
        pluginClass.CallStatic("trackEventWithValue", category, action, label, (long)value);
    }

    public static void TrackScreenView(string screenName)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // The Java method name is reportScreenView, not the name of this wrapper.
        pluginClass.CallStatic("reportScreenView", screenName);
    }

    /* 
     * Admob methods
     */

    public static void LoadAd(string adUnitId)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // Asks the plugin to load an interstitial ad for the given ad unit ID; the intro screen
        // calls this with the platform's ID.
        pluginClass.CallStatic("loadAds", adUnitId);
    }

    public static void ShowAd()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // Shows the interstitial through the plugin's displayInterstitial method.
        pluginClass.CallStatic("displayInterstitial");
    }

    public static bool IsAdLoaded()
    {
        // Always returns true without asking the plugin.
        return true;
    }

    public static bool IsAdDisplayed()
    {
        // Always returns false without asking the plugin.
        return false;
    }

    public static void ShowExitConfirm()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("showExitConfirm");
    }

    /* 
     * Social network methods
     */

    public static void SocialShare(String service, String message)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("openSharePanel", message);
    }

    public static void SocialShareWithScreenshot(String service, String message)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("openSharePanel", message);
    }

    /* 
     * Leaderboard methods
     */

    public static void SubmitScore(string leaderboardId, int score)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // The score is sent as a Java int.
        pluginClass.CallStatic("submitScore", leaderboardId, score);
    }

    public static void ShowLeaderboard(string leaderboardId)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("showLeaderboard", leaderboardId);
    }

    public static void ReportAchievement(string achievementId)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("reportAchievement", achievementId);
    }

    public static void ShowAchievements()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("showAchievements");
    }

    public static bool IsPlayerSignedIn()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // The Java boolean result comes back as a C# bool.
        return pluginClass.CallStatic<bool>("isPlayerSignedIn");
    }

    public static void GooglePlayServicesUserSignIn()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // Calls the same Java method as GooglePlayServicesSignIn below.
        pluginClass.CallStatic("leaderboardSignIn");
    }

    public static void GooglePlayServicesSignIn()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("leaderboardSignIn");
    }

    public static void ForceSignIn()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // Calls leaderboardUserSignIn, a different Java method from the two sign-in wrappers
        // above.
        pluginClass.CallStatic("leaderboardUserSignIn");
    }

    public static void ForceSignOut()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // Signs out through googlePlayServicesSignOut on the Java side.
        pluginClass.CallStatic("googlePlayServicesSignOut");
    }

    public static void RemoveAdsInApp()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("removeAds");
    }

    public static void FetchInAppProducts()
    {

    }

    public static void RestoreInApp()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        pluginClass.CallStatic("removeAds");
    }
    public static bool IsAppInstalled(string pkg)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(packageName + ".Main");
        // Passes the given package name to the plugin and returns whether the plugin reports that
        // package as installed.
        return pluginClass.CallStatic<bool>("getIsPackagedInstalled", pkg);
    }

    /// <summary>
    /// Half the height is orthographicSize and half the width is orthographicSize times width over
    /// height. Size 5 at 1920x1080 gives about (±8.89, ±5). The multiplication happens first in
    /// float, so there is no integer division. The values ignore where the camera is, so they are
    /// world corners only when the camera is centred on the origin.
    /// </summary>
    public static Vector2 GetCorner(Corner corner)
    {
        switch (corner)
        {
            case Corner.TopRight: return new Vector2(Camera.main.orthographicSize * Screen.width / Screen.height, Camera.main.orthographicSize);
            case Corner.TopLeft: return new Vector2(-Camera.main.orthographicSize * Screen.width / Screen.height, Camera.main.orthographicSize);
            case Corner.BottomRight: return new Vector2(Camera.main.orthographicSize * Screen.width / Screen.height, -Camera.main.orthographicSize);
            case Corner.BottomLeft: return new Vector2(-Camera.main.orthographicSize * Screen.width / Screen.height, -Camera.main.orthographicSize);
        }

        // Reached only for an integer cast to Corner that matches none of the four cases.
        return Vector2.zero;
    }
}
