/*
 * Tests that play rounds by feeding Game commands such as "frames n", "key space" and "click x y".
 * Each Do returns the log lines it produced, such as "sound: ..." and "plugin: ...", and the tests
 * search that text. Until(condition, n) serves as a bounded wait that returns whether the
 * condition came true within n frames. StartRound and JumpNext move a round to play and time a
 * jump for the next obstacle, so later checks depend on the order in which obstacles arrive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A round: intro, title, start, roll-in, jumps, obstacles, scoring, coins and the speed-up ball.
public class RoundTests
{
	[Fact]
	public void IntroPlaysThenTheTitleComes()
	{
		using Game g = new Game("android", scene: "Intro");
		// After 200 frames the intro is still playing; only the next 500 frames bring the Game
		// scene.
		string intro = g.Do("frames 200");
		Assert.Contains("plugin: loadAds " + GameSettings.GOOGLE_ADMOB_ID, string.Join("\n", g.Lines));
		Assert.Contains("sound: bear_gasp", intro);
		Assert.DoesNotContain("scene: Game", intro);
		string title = g.Do("frames 500");
		Assert.Contains("scene: Game", title);
		Assert.Contains("music: menu_music", title);
		Assert.NotNull(Game.Find("TitleRoller(Clone)"));
		Assert.Equal(g.GC.START_MENU, g.GC.state);
	}

	[Fact]
	public void ATapSkipsTheIntroOnPhones()
	{
		using Game g = new Game("ios", scene: "Intro");
		// On iOS a click after ten frames loads the Game scene within the same Do call.
		Assert.Contains("scene: Game", g.Do("frames 10", "click 0 0"));
	}

	[Fact]
	public void ATapOrSpaceStartsARoundThatRollsIn()
	{
		using Game tap = new Game();
		tap.Do("frames 2", "click 0 0");
		Assert.True(tap.Until(() => tap.GC.state == tap.GC.ROLL_IN, 120));

		using Game g = new Game();
		string start = g.Do("key space", "frames 60");
		Assert.Contains("music: main", start);
		Assert.Contains("sound: rolling_loop", start);
		Assert.Equal(g.GC.ROLL_IN, g.GC.state);
		GameObject ball = GameObject.FindWithTag("Ball");
		// The ball starts to the right of x 0.5 and has rolled to x 0 by the time IN_GAME is
		// reached, with the bear resting at y 0.28.
		Assert.True(ball.transform.position.x > 0.5f);
		Assert.Null(Game.Find("TitleRoller(Clone)"));
		Assert.Null(GameObject.FindWithTag("Start"));
		Assert.True(g.Until(() => g.GC.state == g.GC.IN_GAME, 300));
		Assert.Equal(0f, ball.transform.position.x, 3);
		Assert.Equal(0.28f, g.Bear.transform.position.y, 2);
	}

	[Fact]
	public void SpaceJumpsAndASecondPressInTheAirJumpsAgain()
	{
		using Game g = new Game();
		g.StartRound();
		Assert.Contains("sound: jump", g.Do("key space", "frames 10"));
		float first = g.Bear.transform.position.y;
		Assert.True(first > 0.45f);
		// The second press comes six frames after the first jump's ten, while the bear is still
		// airborne, and lifts it at least 0.2 above the first height.
		Assert.Contains("sound: double_jump", g.Do("frames 6", "key space", "frames 14"));
		Assert.True(g.Bear.transform.position.y > first + 0.2f);
		Assert.Contains("sound: snow_land", g.Do("frames 60"));
		Assert.Equal(0.28f, g.Bear.transform.position.y, 2);
	}

	[Fact]
	public void AJumpClearsARockAndScoresWhileStandingStillCrashes()
	{
		using Game g = new Game();
		g.StartRound();
		// Only the first rock is jumped, so it scores 1 and the next obstacle ends the round with
		// the score still 1.
		g.JumpNext();
		Assert.Equal(0, GameController.score);
		Assert.True(g.Until(() => GameController.score == 1, 60));
		Assert.False(g.Bear.isDead);
		Assert.True(g.Until(() => g.GC.state == g.GC.GAME_OVER, 600));
		Assert.Equal(1, GameController.score);
	}

	[Fact]
	public void AFourDigitScoreShowsOverTheBallAndInTheGameOverMenu()
	{
		using Game g = new Game();
		g.StartRound();
		// Starting from 999, clearing one rock makes 1000, the first four-digit score.
		GameController.score = 999;
		g.JumpNext();
		Assert.True(g.Until(() => GameController.score == 1000, 60));
		Assert.Equal("large_1 large_0 large_0 large_0", Shown(Game.Find("Score")));
		Assert.True(g.Until(() => GameObject.FindWithTag("Menu") != null, 900));
		g.Do("frames 2");
		// The game-over menu holds two ScoreDisplayMenu displays, one drawn in large digits and
		// one in num digits, and both show 1000.
		Assert.Equal(new[] { "large_1 large_0 large_0 large_0", "num_1 num_0 num_0 num_0" },
			GameObject.FindWithTag("Menu").GetComponentsInChildren<ScoreDisplayMenu>().Select(d => Shown(d.gameObject)));
	}

	/// <summary>
	/// Skips renderers without a sprite, so only the digits in use are listed, in child order.
	/// </summary>
	static string Shown(GameObject display)
	{
		return string.Join(" ", display.GetComponentsInChildren<SpriteRenderer>().Where(r => r.sprite != null).Select(r => r.sprite.name));
	}

	[Fact]
	public void ADoubleJumpClearsATree()
	{
		using Game g = new Game();
		g.StartRound();
		g.JumpNext();
		g.JumpNext();
		Assert.True(g.Until(() => g.Named("Tree").Any(), 400));
		ObsticalBasic tree = g.Named("Tree").First().GetComponent<ObsticalBasic>();
		// Two rocks come before the tree, so clearing the tree by a double jump makes the score 3.
		g.JumpNext(twice: true);
		Assert.True(g.Until(() => tree.exiting, 300));
		Assert.False(g.Bear.isDead);
		Assert.Equal(3, GameController.score);
	}

	// The pattern "tree, high bird, tree pushed back", at each speed it comes at.
	[Theory]
	[InlineData(1.5f, 0)]
	[InlineData(1.8f, 1)]
	[InlineData(2.1f, 2)]
	public void TreeHighBirdTreeCanBeCleared(float speed, int ballsJumped)
	{
		using Game g = new Game();
		g.StartRound();
		// A cooldown of 100 keeps the round from spawning anything else while the test places its
		// own pattern.
		typeof(GameController).GetField("_obsticalCoolDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(g.GC, 100f);
		g.GC.speed = speed;
		// Each speed matches its count of jumped balls, since every ball adds 0.3 to the base
		// speed of 1.5.
		g.GC.numBallsJumped = ballsJumped;
		Game.Place(g.GC.ObBigPF1, -2.6f);
		g.GC.createBird(true, true);
		// The second tree is pushed back further at higher speed, for example to x -4.9 at speed
		// 1.8.
		Game.Place(g.GC.ObBigPF1, -3.1f - speed);
		g.JumpNext(twice: true);
		g.JumpNext(twice: true);
		// Both trees and the bird each score, giving 3.
		Assert.True(g.Until(() => GameController.score == 3, 200));
		Assert.False(g.Bear.isDead);
	}

	[Fact]
	public void ABirdScoresAsItPassesTheBall()
	{
		using Game g = new Game();
		g.StartRound();
		// The bird scores as it passes, with no jump.
		g.GC.createBird(true);
		Assert.True(g.Until(() => GameController.score == 1, 200));
		Assert.Contains("sound: crow", string.Join("\n", g.Lines));
	}

	[Fact]
	public void CoinsOnTheBearsPathAreCollected()
	{
		using Game g = new Game();
		g.StartRound();
		Game.Place(g.GC.CoinPF, -1f);
		Game.Place(g.GC.CoinPF, -1.4f);
		string run = g.Do("frames 120");
		Assert.Equal(2, GameController.coins);
		Assert.Contains("sound: coin_collect_1", run);
		Assert.Contains("sound: coin_collect_2", run);
		// Every collected coin is removed from the scene.
		Assert.Empty(g.Named("Coin("));
	}

	[Fact]
	public void TheSpeedUpBallComesAfterEnoughLandingsAndCanBeJumped()
	{
		using Game g = new Game("android");
		g.StartRound();
		// The bear is set dead only around the eleven speedUp calls, which with a score of 10 are
		// enough to trigger the speed-up ball.
		g.Bear.isDead = true;
		GameController.score = 10;
		for (int i = 0; i < 11; i++) g.GC.speedUp();
		g.Bear.isDead = false;
		Assert.True(g.Until(() => g.Named("BallObstical").Any(), 200));
		// The speed-up ball brings four coins with it.
		Assert.Equal(4, g.Named("Coin").Count());
		Assert.True(g.Until(() => g.Named("BallObstical").First().transform.position.x > -1.8f, 200));
		string jump = g.Do("key space", "frames 40");
		Assert.Contains("sound: snow_explosion", jump);
		Assert.Contains("plugin: reportAchievement " + Achievements.id_JumpBall, jump);
		// Jumping the ball raises the speed from 1.5 to 1.8 and counts one ball jumped.
		Assert.Equal(1.8f, g.GC.speed, 3);
		Assert.Equal(1, g.GC.numBallsJumped);
		Assert.False(g.Bear.isDead);
		// The ball swaps back in afterwards and settles at x 0.
		Assert.True(g.Until(() => !GameObject.FindWithTag("Ball").GetComponent<BallControl>().isSwapping, 300));
		Assert.Equal(0f, GameObject.FindWithTag("Ball").transform.position.x, 3);
	}

	// Every pattern is spawned by the round itself; nothing touches the bear.
	[Fact]
	public void EveryObstaclePatternComesUpTheHill()
	{
		using Game g = new Game(seed: 7);
		g.StartRound();
		// With its collider off the bear never collides, so the round runs until every kind has
		// been seen or 12000 frames pass.
		g.Bear.GetComponent<BoxCollider2D>().enabled = false;
		string[] kinds = { "Rock1", "Rock2", "Rock3", "Tree", "Moose", "Beaver", "Bird", "Snowman", "Penguin", "Coin" };
		System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 12000 && !kinds.All(k => seen.Any(s => s.StartsWith(k))); i++)
		{
			g.Do("frames 1");
			foreach (GameObject o in Engine.Objects) seen.Add(o.name);
		}
		foreach (string kind in kinds) Assert.Contains(seen, s => s.StartsWith(kind));
		Assert.Equal(g.GC.IN_GAME, g.GC.state);
	}
}
