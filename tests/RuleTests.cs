/*
 * Tests the spawn, gap and speed rules of GameController, reading its private fields by
 * reflection. Private throws if the named field does not exist, so a renamed field makes these
 * tests fail.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The spawn and speed rules of GameController that every round rests on.
public class RuleTests
{
	static object Private(object o, string field)
	{
		return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	[Fact]
	public void TheFirstObstacleComesAfterTheCooldownAndTheGapShrinksToItsFloorOnlyAboveSpeedTwo()
	{
		using Game g = new Game();
		g.StartRound();
		// With the bear dead nothing is jumped, and the first rock appears between 148 and 152
		// frames after the round starts.
		g.Bear.isDead = true;
		g.Do("frames 148");
		Assert.Empty(g.Named("Rock"));
		g.Do("frames 4");
		Assert.Single(g.Named("Rock"));
		g.Do("frames 600");
		// At the base speed the gap stays at 2.5; it begins to shrink only once speed is set above
		// two.
		Assert.Equal(2.5f, (float)Private(g.GC, "_obsticalGap"));
		g.GC.speed = 2.5f;
		g.Do("frames 190");
		// 190 frames at speed 2.5 lower the gap by 0.02, from 2.5 to 2.48.
		Assert.Equal(2.48f, (float)Private(g.GC, "_obsticalGap"));
		for (int i = 0; i < 30; i++)
		{
			// Speed is set again before every 180-frame block, and after thirty blocks the gap
			// sits at its floor of 2.
			g.GC.speed = 2.5f;
			g.Do("frames 180");
		}
		Assert.Equal(2f, (float)Private(g.GC, "_obsticalGap"));
		Assert.DoesNotContain("exception", string.Join("\n", g.Lines));
	}

	[Fact]
	public void EachSpeedUpAddsThreeTenthsUpToFourAndRaisesTheLandingsNeeded()
	{
		using Game g = new Game();
		g.StartRound();
		// One call raises speed from 1.5 to 1.8 and the landing limit to 20; eight more would
		// reach 4.2, but speed stops at 4.
		g.GC.applyAccel();
		Assert.Equal(1.8f, g.GC.speed, 3);
		Assert.Equal(20, (int)Private(g.GC, "_accelLimit"));
		for (int i = 0; i < 8; i++) g.GC.applyAccel();
		Assert.Equal(4f, g.GC.speed);
	}

	[Fact]
	public void TheSpeedUpBallWaitsForMoreLandingsThanTheLimitAndAScoreOfTen()
	{
		using Game g = new Game();
		g.StartRound();
		GameController.score = 10;
		// Ten landings at a score of 10 are not enough; an eleventh at a score of 9 is held back,
		// while at a score of 10 it sets the speed change.
		for (int i = 0; i < 10; i++) g.GC.speedUp();
		Assert.False((bool)Private(g.GC, "_changeSpeed"));
		GameController.score = 9;
		g.GC.speedUp();
		Assert.False((bool)Private(g.GC, "_changeSpeed"));
		GameController.score = 10;
		g.GC.speedUp();
		Assert.True((bool)Private(g.GC, "_changeSpeed"));
	}

	[Fact]
	public void ScoresOfElevenAndFiveBringTheLooperAndTheSlider()
	{
		using Game g = new Game();
		g.StartRound();
		g.Bear.isDead = true;
		GameController.score = 11;
		Assert.True(g.Until(() => g.Named("Snowman").Any(), 200));
		// A score of 11 brings a snowman that loops twice.
		Assert.Equal(2, g.Named("Snowman").First().GetComponent<ObsticalBasic>().getLoops());
		g.Do("frames 100");
		GameController.score = 5;
		g.Bear.isDead = true;
		Assert.True(g.Until(() => g.Named("Penguin").Any(), 600));
		ObsticalBasic penguin = g.Named("Penguin").First().GetComponent<ObsticalBasic>();
		float x = penguin.transform.position.x;
		g.Do("frames 60");
		// A score of 5 brings a penguin that slides about one unit in 60 frames.
		Assert.Equal(1f, penguin.transform.position.x - x, 1);
	}
}
