/*
 * Each test places obstacle prefabs on the slope above the ball with Game.Place, or sets up
 * another threat, then runs frames until PlayerControl marks the bear dead and checks the printed
 * analytics and achievement lines, where the bear ends up and the game over. The last two tests
 * check instead that the bear is spared. Each test builds its own Game, whose constructor resets
 * the statics, so no state carries from one test to the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each kind of crash PlayerControl knows, reached by an obstacle the ball knocks over its top.
public class CrashTests
{
	[Theory]
	[InlineData("ObBigPF1", "tree", null, false)]
	[InlineData("ObBigPF2", "Moose", null, false)]
	[InlineData("ObSmallPF1", "rock", null, true)]
	[InlineData("ObSlider1", "penguin", "achievement_trip_penguin", true)]
	[InlineData("ObBeaverPF", "beaver", null, true)]
	public void AnObstacleOverTheBallTripsTheBear(string prefab, string label, string achievement, bool rolledUp)
	{
		using Game g = new Game("android");
		g.StartRound();
		// The prefab argument names a public GameController field, read by reflection; x = -0.5
		// puts the copy at y = -0.5 × 0.2 - 0.88 = -0.98.
		Game.Place((GameObject)typeof(GameController).GetField(prefab).GetValue(g.GC), -0.5f);
		Assert.True(g.Until(() => g.Bear.isDead, 200));
		string crash = g.Do("frames 30");
		Assert.Contains("plugin: trackEvent Gameplay / What Killed Them / " + label, string.Join("\n", g.Lines));
		if (achievement != null) Assert.Contains("plugin: reportAchievement " + achievement, string.Join("\n", g.Lines));
		// Rolled up in the ball, or thrown off ahead of it.
		Vector3 p = g.Bear.transform.position;
		// Assert.Equal with precision 1 rounds both values to one decimal: 0.48 × 1.35 = 0.648
		// gives 0.6, so the bear's distance from (0, -0.4) must also round to 0.6.
		if (rolledUp) Assert.Equal(0.48 * 1.35, System.Math.Sqrt(p.x * p.x + (p.y + 0.4) * (p.y + 0.4)), 1);
		else Assert.True(p.x < -0.3f);
		Assert.True(g.Until(() => g.GC.state == g.GC.GAME_OVER, 400));
		// The bear never jumped, so the leaderboard is sent a score of 0.
		Assert.Contains("plugin: submitScore " + GameSettings.GOOGLE_LEADERBOARD + " 0", string.Join("\n", g.Lines));
	}

	[Fact]
	public void ABirdKnocksTheBearBackOffTheScreen()
	{
		using Game g = new Game("android");
		g.StartRound();
		// At y 0.28 the bird is well above the slope, which lies at y -1.18 for x -1.5.
		Object.Instantiate(g.GC.ObBird1, new Vector3(-1.5f, 0.28f, 0), Quaternion.identity);
		Assert.True(g.Until(() => g.Bear.isDead, 200));
		Assert.Contains("plugin: reportAchievement achievement_trip_bird", string.Join("\n", g.Lines));
		g.Do("frames 20");
		Assert.True(g.Bear.transform.position.x > 0.2f);
		Assert.True(g.Until(() => g.GC.state == g.GC.GAME_OVER, 300));
		Assert.Null(GameObject.FindWithTag("Player"));
	}

	[Fact]
	public void ALoopingSnowmanThrowsTheBearButOnItsLastTurnTripsIt()
	{
		using Game g = new Game("android");
		g.StartRound();
		// With two loops set, this snowman kills the bear without the hat achievement.
		Game.Place(g.GC.ObLooper1, -1f).GetComponent<ObsticalBasic>().setLoops(2);
		Assert.True(g.Until(() => g.Bear.isDead, 200));
		Assert.True(g.Until(() => g.GC.state == g.GC.GAME_OVER, 400));
		Assert.DoesNotContain("achievement_trip_hat", string.Join("\n", g.Lines));

		using Game last = new Game("android");
		last.StartRound();
		Game.Place(last.GC.ObLooper1, -1f);
		Assert.True(last.Until(() => last.Bear.isDead, 200));
		Assert.Contains("plugin: reportAchievement achievement_trip_hat", string.Join("\n", last.Lines));
	}

	[Fact]
	public void ALoopingSnowmanComesRoundOnceALoop()
	{
		using Game g = new Game();
		g.StartRound();
		// A bear already marked dead can't be tripped, so the snowman can be followed through both
		// loops: 2, then 1, then 0, then exiting.
		g.Bear.isDead = true;
		ObsticalBasic snowman = Game.Place(g.GC.ObLooper1, -1f).GetComponent<ObsticalBasic>();
		snowman.setLoops(2);
		Assert.True(g.Until(() => snowman.hitball, 100));
		Assert.True(g.Until(() => snowman.getLoops() == 1, 160));
		Assert.False(snowman.exiting);
		Assert.True(g.Until(() => snowman.getLoops() == 0, 130));
		Assert.True(g.Until(() => snowman.exiting, 60));
	}

	[Fact]
	public void ASpeedUpBallHittingAStandingBearThrowsIt()
	{
		using Game g = new Game("android");
		g.StartRound();
		g.GC.createBird(true, true);
		GameController.score = 10;
		// Eleven speedUp calls with the score at 10; the bear then has 600 frames in which to be
		// killed by the ball.
		for (int i = 0; i < 11; i++) g.GC.speedUp();
		Assert.True(g.Until(() => g.Bear.isDead, 600));
		string all = string.Join("\n", g.Lines);
		Assert.Contains("What Killed Them / snowball", all);
		Assert.Contains("plugin: reportAchievement achievement_superman", all);
	}

	[Fact]
	public void ABeaverThatHasSunkSparesTheBear()
	{
		using Game g = new Game("android");
		g.StartRound();
		ObsticalBasic beaver = Game.Place(g.GC.ObBeaverPF, -2.1f).GetComponent<ObsticalBasic>();
		Assert.Contains("sound: beaver_alarm", g.Do("frames 60"));
		// Once the beaver has sunk, 120 more frames follow in which it must neither reach the ball
		// nor kill the bear.
		Assert.True(g.Until(() => beaver.exiting, 60));
		g.Do("frames 120");
		Assert.False(g.Bear.isDead);
		Assert.False(beaver.hitball);
	}

	[Fact]
	public void AnObstacleLeftOnTheBallSparesTheNextRoundsBear()
	{
		using Game g = new Game();
		g.StartRound();
		ObsticalBasic rock = Game.Place(g.GC.ObSmallPF1, -1f).GetComponent<ObsticalBasic>();
		g.JumpNext();
		// JumpNext times the jump for a quarter turn after the pickup, so the rock is near the top
		// (|x| < 0.05) and still on the ball when the round is retried.
		Assert.True(g.Until(() => rock.hitball && System.Math.Abs(rock.transform.position.x) < 0.05f, 200));
		g.Click("Cog");
		g.Click("retry");
		Assert.True(g.Until(() => g.GC.state == g.GC.IN_GAME, 300));
		Assert.False(g.Bear.isDead);
	}
}
