/*
 * Tests for the web scores table, its submit panel and the cross-promotion pop-up, each run
 * against a Game started with its server. Table() reads the rendered score rows back as text so
 * assertions can compare whole rows. Two tests share one temporary prefs file between two Game
 * sessions in turn to check what a new session keeps, and delete it at the end. The scores tests
 * close the pop-up before losing a round.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

// What talks to the web server: the web scores table and the cross-promotion pop-up.
public class OnlineTests
{
	/// <summary>
	/// Joins the texts of every TextMesh under each cloned score line with spaces, so one row reads
	/// like "1.  PM 112"; with no table shown it returns an empty array.
	/// </summary>
	static string[] Table()
	{
		return Engine.Objects.Where(o => o.name == "HighScoreLine(Clone)")
			.Select(o => string.Join(" ", o.GetComponentsInChildren<TextMesh>().Select(t => t.text))).ToArray();
	}

	[Fact]
	public void TheWebScoresTablePagesAndTakesATypedName()
	{
		using Game g = new Game("web", server: true);
		// Submits twelve entries, with i from 1 to 12 giving names PB to PM and scores 101 to 112,
		// so PM 112 ranks first and PD 103 ranks tenth.
		using (HttpClient http = new HttpClient())
			for (int i = 1; i <= 12; i++)
				http.GetStringAsync(Game.ServerUrl + "/interchange/highscores/submit?name=P" + (char)('A' + i) + "&score=" + (100 + i)).Wait();
		g.ClosePopUp();
		g.LoseRound(scoreOne: true);
		// The local best after a one-point round, which is the score submitted later.
		int best = GameController.scoreHigh;
		g.Click("scores");
		Assert.Equal(g.GC.SCORES, g.GC.state);
		g.Do("frames 2");
		Assert.Equal("1.  PM 112", Table()[0]);
		Assert.Equal("10.  PD 103", Table()[9]);
		// The previous-page button is hidden on the first page.
		Assert.False(Game.Find("prev_score").GetComponent<Renderer>().enabled);
		g.Click("next_score");
		g.Do("frames 2");
		Assert.Equal(new[] { "11.  PC 102", "12.  PB 101" }, Table().Take(2));
		// The second page holds the two remaining entries and then a placeholder row for the next
		// free rank.
		Assert.Equal("13. ... ...", Table()[2]);
		g.Click("prev_score");
		g.Do("frames 2");
		Assert.Equal("1.  PM 112", Table()[0]);

		g.Click("SubmitPanel(Clone)");
		// Backspace after "bear7!" removes the R, so the digit and the mark are dropped rather
		// than typed, and "ry" then gives BEARY in upper case.
		g.Do("type bear7!", "key backspace", "frames 1", "type ry");
		Assert.StartsWith("BEARY", Game.Find("SubmitPanel(Clone)").GetComponentsInChildren<TextMesh>()[0].text);
		g.Click("submit_score");
		g.Do("frames 3");
		Assert.Null(Game.Find("SubmitPanel(Clone)"));
		// A submission stores the submitted best in prefs under lastScoreSubmitted.
		Assert.Equal(best, PlayerPrefs.GetInt("lastScoreSubmitted"));
		g.Click("next_score");
		g.Do("frames 2");
		Assert.Equal("13.  BEARY " + best, Table()[2]);
		g.Click("scores");
		g.Do("frames 1");
		// Pressing scores again while the table is open leaves a single table.
		Assert.Single(g.Named("Scores(Clone)"));
		g.Click("home");
		g.Do("frames 2");
		Assert.Equal(g.GC.GAME_OVER, g.GC.state);
		Assert.Empty(Table());
	}

	[Fact]
	public void TheNameTakesTwelveLettersAtMostAndTheSubmitPanelOnlyAnUnsentBest()
	{
		string prefs = Path.GetTempFileName();
		using (Game g = new Game("web", prefs: prefs, server: true))
		{
			g.ClosePopUp();
			g.LoseRound(scoreOne: true);
			g.Click("scores");
			g.Click("SubmitPanel(Clone)");
			// Seventeen letters are typed but only the first twelve are kept; TrimEnd removes the
			// trailing '|' cursor.
			g.Do("type abcdefghijklmnopq");
			Assert.Equal("ABCDEFGHIJKL", Game.Find("SubmitPanel(Clone)").GetComponentsInChildren<TextMesh>()[0].text.TrimEnd('|'));
			g.Click("submit_score");
			g.Do("frames 3");
		}
		using (Game again = new Game("web", prefs: prefs, server: true))
		{
			again.ClosePopUp();
			again.LoseRound(scoreOne: true);
			again.Click("scores");
			// The second session has the same best already stored as submitted, so no submit panel
			// appears.
			Assert.Null(Game.Find("SubmitPanel(Clone)"));
		}
		File.Delete(prefs);
	}

	[Fact]
	public void ThePopUpShowsTheSlotsImageClosesAndOpensItsLink()
	{
		using (Game g = new Game("web", server: true))
		{
			g.Do("frames 30");
			SpriteRenderer popup = Game.Find("PopupAd").GetComponent<SpriteRenderer>();
			Assert.True(popup.enabled);
			Assert.Equal("promo1", popup.sprite.name);
			Assert.True(AdsManager.instance.popUpDisplayed);
			// While the pop-up is open, space does not start a round.
			g.Do("key space", "frames 60");
			Assert.Equal(g.GC.START_MENU, g.GC.state);
			g.Click("PopupClose");
			g.Do("frames 30");
			Assert.False(popup.enabled);
			g.Do("key space");
			Assert.True(g.Until(() => g.GC.state == g.GC.ROLL_IN, 60));
		}
		using (Game open = new Game("android", server: true))
		{
			open.Do("frames 30");
			// On Android a click at the origin hits the pop-up, which logs the link it opens and a
			// tracking event.
			string click = open.Do("click 0 0");
			Assert.Contains("url: http://www.ralnozo.example/games/snowy-owl", click);
			Assert.Contains("plugin: trackEvent Marketing / Cross Promotion Clicked", click);
			Assert.Contains("plugin: getIsPackagedInstalled com.ralnozo.snowyowl false", string.Join("\n", open.Lines));
		}
	}

	[Fact]
	public void EachNewSessionPromotesTheNextSlot()
	{
		string prefs = Path.GetTempFileName();
		// With one prefs file, each new session shows the other slot, so the images alternate
		// promo1, promo2, promo1.
		foreach (string slot in new[] { "promo1", "promo2", "promo1" })
			using (Game g = new Game("web", prefs: prefs, server: true))
			{
				g.Do("frames 10");
				Assert.Equal(slot, Game.Find("PopupAd").GetComponent<SpriteRenderer>().sprite.name);
			}
		File.Delete(prefs);
	}

	[Fact]
	public void WithoutTheServerNoPopUpComes()
	{
		using Game g = new Game("web");
		g.Do("frames 30");
		Assert.False(Game.Find("PopupAd").GetComponent<SpriteRenderer>().enabled);
		// Without the server flag no pop-up sprite is shown and CrossPromotion keeps no pop-up.
		Assert.Null(CrossPromotion.instance.popupAd);
	}
}
