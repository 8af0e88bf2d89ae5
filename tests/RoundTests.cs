using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void IntroPlaysThenTheTitleComes()
	{
		using Game g = new Game("android", scene: "Intro");
		string intro = g.Do("frames 200");
		Assert.Contains("plugin: loadAds " + GameSettings.GOOGLE_ADMOB_ID, intro);
		Assert.Contains("sound: bear_gasp", intro);
		string title = g.Do("frames 500");
		Assert.Contains("scene: Game", title);
		Assert.Contains("music: menu_music", title);
		Assert.NotNull(Game.Find("TitleRoller(Clone)"));
		Assert.Equal(g.GC.START_MENU, g.GC.state);
	}

	[Fact]
	public void JumpedObstacleScoresAndStandingStillCrashes()
	{
		using Game g = new Game();
		g.StartRound();
		g.JumpNext();
		Assert.True(g.Until(() => GameController.score == 1));
		string tree = g.Do("frames 1");
		g.JumpNext();
		Assert.True(g.Until(() => g.GC.state == g.GC.GAME_OVER, 600));
	}
}
