/*
 * Drives the menus through clicks and key presses on a fresh Game per test, and checks
 * GameController's state, the printed sound, music, plugin and link lines, which objects exist and
 * what is saved. Tests about saved progress make a temporary prefs file and delete it themselves,
 * since Game deletes only a file it named; some reuse the file across two Games to prove it was
 * saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Game over, pause, shop, credits, Escape, links, colour schemes and saved progress.
public class MenuTests
{
	/// <summary>
	/// Each row gives a platform, the buttons its game over menu must show, and one button it must
	/// not show.
	/// </summary>
	[Theory]
	[InlineData("web", new[] { "avail_mobile", "apple_store", "google_store", "scores", "FreeIcon(Clone)" }, "share")]
	[InlineData("android", new[] { "share", "scores", "achievements", "shop", "google_plus", "ralnozo", "remove_ads" }, "facebook")]
	[InlineData("ios", new[] { "facebook", "twitter", "scores", "achievements", "shop", "ralnozo", "remove_ads" }, "avail_mobile")]
	public void TheGameOverMenuHasEachPlatformsButtonsAndPlaysAgain(string platform, string[] buttons, string absent)
	{
		using Game g = new Game(platform);
		g.LoseRound();
		Assert.Contains("music: menu_music", string.Join("\n", g.Lines));
		// Once the ball has stopped, one more frame lets the rolling sound drop to 0.
		Assert.True(g.Until(() => g.GC.speed <= 0, 200));
		g.Do("frames 1");
		Assert.Equal(0f, SoundManager.GetAudioSourceVol("rolling_loop"));
		foreach (string b in buttons) Assert.NotNull(Game.Find(b));
		Assert.Null(Game.Find(absent));
		// LoseRound waited for isReady, so the menu has settled at y 0.
		Assert.Equal(0f, GameObject.FindWithTag("Menu").transform.position.y);
		g.Click("ButtonPlay");
		// Click runs one frame, which is enough for Play to switch to ROLL_IN; the menu itself
		// leaves later.
		Assert.Equal(g.GC.ROLL_IN, g.GC.state);
		Assert.True(g.Until(() => GameObject.FindWithTag("Menu") == null, 200));
		Assert.True(g.Until(() => g.GC.state == g.GC.IN_GAME, 300));
		Assert.Equal(0, GameController.score);
		// Back in a round, the rolling loop plays at 0.5 again, checked to three decimals.
		Assert.Equal(0.5f, SoundManager.GetAudioSourceVol("rolling_loop"), 3);
	}

	[Fact]
	public void PauseThenContinueRemovesThePauseMenu()
	{
		using Game g = new Game();
		g.StartRound();
		Assert.Contains("music: stop main", g.Click("Cog"));
		Assert.True(g.GC.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Single(g.Named("PauseMenu"));
		g.Click("cont");
		Assert.False(g.GC.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(g.Named("PauseMenu"));
		// In a round Escape opens the pause menu, and a second press closes it.
		g.Do("key escape");
		Assert.Single(g.Named("PauseMenu"));
		g.Do("key escape");
		Assert.Empty(g.Named("PauseMenu"));
	}

	[Fact]
	public void RetryRollsANewRoundInAndHomeEndsIt()
	{
		using Game g = new Game();
		g.StartRound();
		// A nonzero score shows that retry resets it.
		GameController.score = 3;
		g.Click("Cog");
		g.Click("retry");
		Assert.Equal(g.GC.ROLL_IN, g.GC.state);
		Assert.Equal(0, GameController.score);
		Assert.Empty(g.Named("PauseMenu"));
		Assert.True(g.Until(() => g.GC.state == g.GC.IN_GAME, 300));
		g.Click("Cog");
		string home = g.Click("home");
		Assert.Contains("sound: btn_back", home);
		// Null channels are skipped; no rolling_loop source may still be playing.
		Assert.DoesNotContain(SoundManager.soundChannels, c => c != null && c.name == "rolling_loop" && c.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(g.GC.GAME_OVER, g.GC.state);
		g.Do("frames 2");
		Assert.Null(GameObject.FindWithTag("Ball"));
		Assert.Null(GameObject.FindWithTag("Player"));
		Assert.NotNull(GameObject.FindWithTag("Menu"));
		Assert.Empty(g.Named("PauseMenu"));
	}

	[Fact]
	public void OnAndroidTheTitlesGooglePlusButtonSignsInAndStartsNoRound()
	{
		using Game g = new Game("android");
		Assert.Contains("plugin: leaderboardUserSignIn signed in", g.Click("google_plus"));
		g.Do("frames 60");
		Assert.Equal(g.GC.START_MENU, g.GC.state);
	}

	[Fact]
	public void TheShopBrowsesBuysAndSelectsABear()
	{
		string prefs = Path.GetTempFileName();
		// The prefs file holds one key=value per line; 100 coins is enough for the bear bought
		// below.
		File.WriteAllText(prefs, "coins=100\n");
		using (Game g = new Game(prefs: prefs))
		{
			g.Click("shop");
			Assert.Equal(g.GC.SHOP, g.GC.state);
			Assert.NotNull(Game.Find("shop_selected"));
			g.Click("ButtonNextBear");
			Assert.True(g.Until(() => GameController.bearType == GameController.BEAR_KUALA, 60));
			g.Do("frames 2");
			Assert.NotNull(Game.Find("shop_buy"));
			string buy = g.Click("shop_buy");
			Assert.Contains("sound: bear_bought", buy);
			// 100 - 85 means the BEAR_KUALA bear cost 15 coins, the same count at which the game
			// over alert first shows in the rows further down.
			Assert.Equal(85, GameController.coins);
			Assert.True(SaveData.getBearsUnlocked(GameController.BEAR_KUALA));
			Assert.Equal(3, g.Named("Sparkle").Count());
			g.Do("frames 2");
			string select = g.Click("shop_select");
			Assert.Contains("sound: kuala_roar", select);
			Assert.Equal(g.GC.ROLL_IN, g.GC.state);
			Assert.True(g.Until(() => Game.Find("Shop(Clone)") == null, 200));
			// Replacing run2 with run lets either animation frame pass.
			Assert.StartsWith("Bear.runKualaBear", GameObject.FindWithTag("Player").GetComponent<SpriteRenderer>().sprite.name.Replace("run2", "run"));
			Assert.DoesNotContain(g.Lines, l => l.StartsWith("exception"));
		}
		// A second Game on the same file shows the coins and the unlock were saved; Game doesn't
		// delete a prefs path passed in, so the test does.
		using (Game again = new Game(prefs: prefs))
		{
			Assert.Equal(85, GameController.coins);
			Assert.True(GameController.bearsUnlocked[GameController.BEAR_KUALA]);
		}
		File.Delete(prefs);
	}

	[Fact]
	public void ABearThatCostsMoreThanTheCoinsCannotBeBoughtAndHomeKeepsTheOldBear()
	{
		using Game g = new Game();
		g.Click("shop");
		g.Click("ButtonPrevBear");
		// With a fresh prefs file BEAR_BARE costs more than the coins held, so only cannot_buy
		// shows.
		Assert.True(g.Until(() => GameController.bearType == GameController.BEAR_BARE, 60));
		g.Do("frames 2");
		Assert.NotNull(Game.Find("cannot_buy"));
		Assert.Null(Game.Find("shop_buy"));
		g.Click("home");
		Assert.Equal(g.GC.START_MENU, g.GC.state);
		// Leaving by home puts back BEAR_NORM, the bear selected before browsing.
		Assert.Equal(GameController.BEAR_NORM, GameController.bearType);
		g.Do("frames 2");
		Assert.Null(Game.Find("Shop(Clone)"));
	}

	/// <summary>
	/// 14 coins gives no alert and 15 does; 40 coins with bears 1 and 2 already unlocked gives
	/// none.
	/// </summary>
	[Theory]
	[InlineData(14, new int[0], false)]
	[InlineData(15, new int[0], true)]
	[InlineData(40, new[] { 1, 2 }, false)]
	public void TheGameOverMenuFlagsABearTheCoinsCanBuy(int coins, int[] unlocked, bool alert)
	{
		string prefs = Path.GetTempFileName();
		// Writes coins=N, then a bear_B=1 line for each unlocked bear.
		File.WriteAllLines(prefs, new[] { "coins=" + coins }.Concat(unlocked.Select(b => "bear_" + b + "=1")));
		using (Game g = new Game(prefs: prefs))
		{
			g.LoseRound();
			Assert.Equal(alert, Game.Find("Alert(Clone)") != null);
		}
		File.Delete(prefs);
	}

	[Fact]
	public void CreditsToggleMusicAndSoundRestorePurchasesAndLinkTheLogo()
	{
		using Game g = new Game("android");
		g.Do("frames 2");
		g.Click("Cog");
		// On the title screen the cog opens the credits instead of pausing.
		Assert.Equal(g.GC.CREDITS, g.GC.state);
		Assert.Contains("music: stop menu_music", g.Click("music"));
		Assert.True(SoundManager.getMusicMute());
		Assert.Equal("btn_music_off", Game.Find("music").GetComponent<SpriteRenderer>().sprite.name);
		// Sound effects are off until the second toggle, so the logo click in between prints no
		// sound line.
		g.Click("sfx");
		Assert.DoesNotContain("sound:", g.Click("ralnozo"));
		g.Click("sfx");
		// Only the last output line is checked: the result of the restore.
		Assert.Equal("plugin: removeAds not paid", g.Click("restore_purchase").Split('\n').Last());
		Assert.Contains("url: https://play.google.com/store/apps/developer?id=Ralnozo", g.Click("ralnozo"));
		g.Click("home");
		Assert.Equal(g.GC.START_MENU, g.GC.state);
		g.Do("frames 2");
		Assert.Null(Game.Find("music"));
		// The music mute outlives the credits, so starting a round prints no main music.
		Assert.DoesNotContain("music: main", g.Do("key space", "frames 60"));
	}

	[Fact]
	public void OnWebTheLinksOpenPagesAndCreditsHaveNoRestore()
	{
		using Game g = new Game("web");
		Assert.Contains("external: openExternalURL http://www.studio.example", g.Click("copyright"));
		g.Click("Cog");
		Assert.Null(Game.Find("restore_purchase"));
		Assert.Contains("external: openExternalURL http://www.studio.example", g.Click("ralnozo"));
		g.Do("key escape");
		Assert.Equal(g.GC.START_MENU, g.GC.state);
		g.LoseRound();
		// Only the start of the link, up to its ref= query, is checked.
		Assert.Contains("external: openExternalURL http://studio.example/mobile/?ref=", g.Click("avail_mobile"));
		Assert.Contains("external: openExternalURL https://itunes.apple.com/artist/ralnozo/id000000000", g.Click("apple_store"));
		Assert.Contains("external: openExternalURL https://play.google.com/store/apps/developer?id=Ralnozo", g.Click("google_store"));
	}

	[Fact]
	public void EscapeOnTheTitleAsksToExitAndTheAnswerQuits()
	{
		using Game g = new Game("android");
		// The output must end with quit and Engine.quit stays set, which also stops Game.Until
		// early.
		string exit = g.Do("frames 2", "key escape");
		Assert.Contains("plugin: showExitConfirm yes", exit);
		Assert.EndsWith("quit", exit);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AtNightTheSkyAndCameraChangeAndThePlayIsCounted()
	{
		using Game g = new Game("android", scene: "Intro");
		// The scheme is set after the Intro scene has loaded, so its 700 frames run at night.
		GameSettings.colourScheme = GameSettings.SCHEME_NIGHT;
		string night = g.Do("frames 700");
		Assert.Contains("plugin: reportAchievement achievement_play_night", night);
		Assert.Equal(CameraClearFlags.SolidColor, Camera.main.clearFlags);
		Assert.Equal("Sky.nightTime", Game.Find("Sky").GetComponent<SpriteRenderer>().sprite.name);
		Assert.StartsWith("TitleBear.sf_night", Game.Find("TitleBear").GetComponent<SpriteRenderer>().sprite.name);

		using Game day = new Game("android");
		GameSettings.colourScheme = GameSettings.SCHEME_DAY;
		// Reloads the Game scene with the day scheme; day.Lines holds the output of both the
		// constructor's load and this one.
		Engine.LoadScene("Game");
		Assert.Equal("Sky.dayTime", Game.Find("Sky").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("plugin: reportAchievement achievement_play_day", string.Join("\n", day.Lines));
	}

	[Fact]
	public void TheHighScoreAndCoinsAreSavedForTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		using (Game g = new Game(prefs: prefs))
		{
			g.StartRound();
			// The placed coin and the jump give the 1 point and 1 coin checked after the restart.
			Game.Place(g.GC.CoinPF, -1f);
			g.JumpNext();
			g.Until(() => g.GC.state == g.GC.GAME_OVER, 900);
			Assert.Equal(1, GameController.scoreHigh);
		}
		using (Game again = new Game(prefs: prefs))
		{
			Assert.Equal(1, GameController.scoreHigh);
			Assert.Equal(1, GameController.coins);
			again.StartRound();
			again.JumpNext();
			again.JumpNext();
			// Two jumps give a score of 2, above the saved high of 1, so a single NewHighScore
			// object appears.
			Assert.True(again.Until(() => GameController.score == 2, 300));
			Assert.Single(again.Named("NewHighScore"));
		}
		File.Delete(prefs);
	}
}
