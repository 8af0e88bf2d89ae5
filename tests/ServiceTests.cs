/*
 * Tests for what goes through the native plugin on Android, checked by searching the "plugin: ..."
 * log lines that Game records. Rounds are ended with LoseRound or by waiting for GAME_OVER, and
 * menu buttons are pressed by name. The sign-in test runs two sessions over one temporary prefs
 * file to check what carries from one start to the next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// What goes through the native plugin on Android: ads, analytics, share, leaderboards,
// achievements, sign-in and billing.
public class ServiceTests
{
	[Fact]
	public void EveryThirdRoundLoadsAndShowsAnAdAndEachRoundIsReported()
	{
		using Game g = new Game("android", server: true);
		g.ClosePopUp();
		g.LoseRound();
		string all = string.Join("\n", g.Lines);
		Assert.Contains("plugin: trackEvent Gameplay / Game Started / ", all);
		Assert.Contains("plugin: trackEventWithValue Gameplay / Game Over / score / " + GameController.score, all);
		for (int round = 2; round <= 3; round++)
		{
			// Only the lines logged from this point on are checked for the current round.
			int from = g.Lines.Count;
			g.Click("ButtonPlay");
			Assert.True(g.Until(() => g.GC.state == g.GC.GAME_OVER, 1200));
			string played = string.Join("\n", g.Lines.Skip(from));
			// Only the third round loads ads and shows an interstitial; the second does neither.
			Assert.Equal(round == 3, played.Contains("plugin: loadAds " + GameSettings.GOOGLE_ADMOB_ID));
			Assert.Equal(round == 3, played.Contains("plugin: displayInterstitial"));
			// Waits for the menu to be ready before the next Play click; the result is not
			// checked.
			g.Until(() => GameObject.FindWithTag("Menu").GetComponent<MenuControl>().isReady, 400);
		}
	}

	[Fact]
	public void GameOverSharesTheScoreAndShowsTheLeaderboard()
	{
		using Game g = new Game("android");
		g.LoseRound();
		Assert.Contains("plugin: openSharePanel I just got a score of " + GameController.score + " in ", g.Click("share"));
		Assert.Contains("plugin: showLeaderboard " + GameSettings.GOOGLE_LEADERBOARD, g.Click("scores"));
	}

	[Fact]
	public void RemoveAdsAnswersUnpaidAndNothingChanges()
	{
		using Game g = new Game("android");
		g.LoseRound();
		// Lists object names except sound channels, unnamed objects and names starting with Snow
		// or Tiny, so that the before and after lists can be compared.
		System.Func<string[]> scene = () => Engine.Objects.Where(o => !SoundManager.soundChannels.Contains(o)).Select(o => o.name)
			.Where(n => n.Length > 0 && !n.StartsWith("Snow") && !n.StartsWith("Tiny")).ToArray();
		string[] before = scene();
		string pay = g.Click("remove_ads");
		Assert.Contains("plugin: removeAds not paid", pay);
		Assert.Contains("plugin: trackEvent Marketing / Remove Ads Clicked", pay);
		Assert.Equal(g.GC.GAME_OVER, g.GC.state);
		Assert.Equal(before, scene());
		Assert.DoesNotContain("displayInterstitial", pay);
	}

	[Fact]
	public void TheDropdownSignsInAndRebuildsWithScoresAndAchievements()
	{
		using Game g = new Game("android");
		g.StartRound();
		g.JumpNext();
		g.JumpNext();
		// Two rocks are cleared and the third obstacle ends the round; the wait also requires the
		// player object to be gone.
		Assert.True(g.Until(() => g.GC.state == g.GC.GAME_OVER && GameObject.FindWithTag("Player") == null, 900));
		GameObject dropdown = Game.Find("DropdownMenu");
		Assert.True(g.Until(() => dropdown.transform.position.y < 1.33f, 200));
		Assert.Contains("sound: btn_open", g.Click(dropdown));
		g.Do("frames 30");
		// Before sign-in the dropdown has two buttons; signing in rebuilds it with four, and
		// signing out brings it back to two.
		Assert.Equal(new[] { "google_plus", "ralnozo" }, dropdown.GetComponentsInChildren<BasicButton>().Select(b => b.name));
		string signIn = g.Click(dropdown.GetComponentsInChildren<BasicButton>()[0].gameObject);
		Assert.Contains("plugin: leaderboardUserSignIn signed in", signIn);
		g.Do("frames 30");
		Assert.Equal(new[] { "google_plus", "scores", "achievements", "ralnozo" }, dropdown.GetComponentsInChildren<BasicButton>().Select(b => b.name));
		Assert.Contains("plugin: showAchievements", g.Click(dropdown.GetComponentsInChildren<BasicButton>()[2].gameObject));
		Assert.Contains("plugin: googlePlayServicesSignOut", g.Click(dropdown.GetComponentsInChildren<BasicButton>()[0].gameObject));
		g.Do("frames 30");
		Assert.Equal(2, dropdown.GetComponentsInChildren<BasicButton>().Length);
	}

	[Fact]
	public void ARefusedSignInStopsTheQuietSignInAtTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		using (Game g = new Game("android", prefs: prefs))
		{
			// The quiet sign-in at start reports no account, and a refused state clears the auto
			// sign-in flag in prefs.
			Assert.Contains("plugin: leaderboardSignIn no account", string.Join("\n", g.Lines));
			Game.Find("GooglePlaySignInListener").SendMessage("OnSignInStateChanged", "refused");
			Assert.False(SaveData.getCanAutoSignIn());
		}
		using (Game again = new Game("android", prefs: prefs))
		{
			Assert.DoesNotContain("leaderboardSignIn", string.Join("\n", again.Lines));
			again.LoseRound();
			// In the next session the quiet sign-in is skipped, and the first achievements click
			// signs in, restoring the flag; only the second click shows achievements.
			Assert.Contains("plugin: leaderboardUserSignIn signed in", again.Click("achievements"));
			Assert.True(SaveData.getCanAutoSignIn());
			Assert.Contains("plugin: showAchievements", again.Click("achievements"));
		}
		File.Delete(prefs);
	}

	[Fact]
	public void AchievementsUnlockOnceAndTheHighScoreCountsBallsJumped()
	{
		using Game g = new Game("android");
		g.StartRound();
		// Counts one ball jump, so the game over stores a ball-jump total of 1.
		Achievements.ballJumpHandler(false);
		GameController.score = 25;
		// A score of 25 unlocks the 10 and 25 achievements but not the 50 one.
		g.GC.gameOver();
		string all = string.Join("\n", g.Lines);
		Assert.Contains("plugin: reportAchievement achievement_score_10", all);
		Assert.Contains("plugin: reportAchievement achievement_score_25", all);
		Assert.DoesNotContain("achievement_score_50", all);
		Assert.Equal(1, SaveData.getAchievementScore("grind_balls_jumped"));
		int from = g.Lines.Count;
		// A later score of 30 reports no score achievement again, and tripping on the bird twice
		// reports its achievement once.
		Achievements.scoreHandler(30);
		Achievements.tripped(Achievements.id_TripBird);
		Achievements.tripped(Achievements.id_TripBird);
		string again = string.Join("\n", g.Lines.Skip(from));
		Assert.DoesNotContain("achievement_score", again);
		Assert.Single(g.Lines.Skip(from), l => l.Contains("achievement_trip_bird"));
	}
}
