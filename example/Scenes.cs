// The two scenes, built in code from the game's own classes: every object and prefab that the
// scripts look up or are handed, with blank placeholder sprites sized for the layout the scripts
// compute (100 pixels a unit; the screen is 4.8 by 3.2 units).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene by creating objects in code. Game fills the controller's and menus' prefab
/// fields, and some prefabs go to several owners as one shared object: the digit prefab, the tile,
/// the home button and the coin display.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Cache keyed by name, size and pivot. Asking twice for the same blank sprite returns the same
	/// Sprite object, so Button's up_sprite is the very sprite its renderer starts with, and the
	/// hill and its segment prefab share one sprite.
	/// </summary>
	static Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

	// A blank sprite, w by h units, with its pivot at (0.5, pivotY) of its height.
	public static Sprite S(string name, float w, float h, float pivotY = 0.5f)
	{
		// For example, S("coin", 0.12f, 0.12f, -9.5f) gives the key "coin0.12x0.12/-9.5", with
		// each float written by its default ToString.
		string key = name + w + "x" + h + "/" + pivotY;
		if (!_sprites.TryGetValue(key, out Sprite s))
		{
			// The texture is 100 pixels per unit, rounded, so 0.12 units gives 12 pixels and 4.8
			// gives 480. With pixelsPerUnit 100 in Sprite.Create, the sprite comes back at w by h
			// units.
			Texture2D t = new Texture2D(Mathf.RoundToInt(w * 100), Mathf.RoundToInt(h * 100)) { name = name };
			// The rect spans the whole texture. The pivot is normalised: pivotY 0 puts the
			// object's origin on the sprite's bottom edge, and values outside 0 to 1 move the
			// picture off the origin.
			_sprites[key] = s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, pivotY), 100);
		}
		return s;
	}

	/// <summary>
	/// Parenting happens before the position is set, so x and y are local offsets from the parent,
	/// or world coordinates when there is none.
	/// </summary>
	static GameObject Obj(string name, Sprite sprite = null, string tag = null, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = sprite;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Builds the object as Obj does and hands it to Engine.Prefab; what that returns is what the
	/// callers store in the scripts' PF fields.
	/// </summary>
	static GameObject Prefab(string name, Sprite sprite = null, string tag = null)
	{
		return Engine.Prefab(Obj(name, sprite, tag));
	}

	// Fills the script's empty Sprite and Sprite[] fields with blank sprites named after them.
	static T Art<T>(T script, float w, float h, int frames = 6, float pivotY = 0.5f) where T : Component
	{
		// Only public instance fields of the concrete script type are scanned. Fields already
		// holding a value are left as they are.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// The owning object's name is part of the sprite name, so the same field on two
			// objects gets two distinct cached sprites.
			string name = script.gameObject.name + "." + f.Name;
			if (f.FieldType == typeof(Sprite) && f.GetValue(script) == null) f.SetValue(script, S(name, w, h, pivotY));
			if (f.FieldType == typeof(Sprite[]) && f.GetValue(script) == null)
			{
				Sprite[] a = new Sprite[frames];
				// A Sprite[] field gets frames sprites, all the same size, named field_0 to
				// field_(frames-1). The default is 6; the shop curtain asks for 20 and the shop
				// title for 7.
				for (int i = 0; i < frames; i++) a[i] = S(name + "_" + i, w, h, pivotY);
				f.SetValue(script, a);
			}
		}
		return script;
	}

	static T Add<T>(GameObject go, float w, float h, int frames = 6, float pivotY = 0.5f) where T : Component
	{
		// Returns the typed component so callers can go on setting its fields, as Anim does with
		// oneShot.
		return Art(go.AddComponent<T>(), w, h, frames, pivotY);
	}

	/// <summary>
	/// The renderer starts on the up sprite, and the three other states get _over, _off and
	/// _off_over sprites of the same size.
	/// </summary>
	static GameObject Button(string name, float w = 0.3f, float h = 0.2f, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, S(name, w, h), null, parent, x, y);
		BasicButton b = go.AddComponent<BasicButton>();
		b.up_sprite = S(name, w, h);
		b.over_sprite = S(name + "_over", w, h);
		b.alt_up_sprite = S(name + "_off", w, h);
		b.alt_over_sprite = S(name + "_off_over", w, h);
		// Buttons with a parent stay plain child objects, as the play and pause buttons do. Only
		// parentless ones go through Engine.Prefab.
		return parent == null ? Engine.Prefab(go) : go;
	}

	/// <summary>
	/// The BasicAnim's empty sprite fields get the default six frames, all the size of the prefab's
	/// own sprite.
	/// </summary>
	static GameObject Anim(string name, float w, float h, bool oneShot = true)
	{
		GameObject go = Prefab(name, S(name, w, h));
		Add<BasicAnim>(go, w, h).oneShot = oneShot;
		return go;
	}

	/// <summary>
	/// Fills num_0 to num_9 (0.1 by 0.14) and large_0 to large_9 (0.16 by 0.22) by field name.
	/// Those sprite names carry no object name, so every Digits call shares the same twenty cached
	/// sprites.
	/// </summary>
	static GameObject Digits(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<SpriteRenderer>();
		NumberFrame nf = go.AddComponent<NumberFrame>();
		for (int i = 0; i < 10; i++)
		{
			typeof(NumberFrame).GetField("num_" + i).SetValue(nf, S("num_" + i, 0.1f, 0.14f));
			typeof(NumberFrame).GetField("large_" + i).SetValue(nf, S("large_" + i, 0.16f, 0.22f));
		}
		return go;
	}

	/// <summary>
	/// A child at (x, 0) of its parent carrying a TextMesh and its MeshRenderer. The score line
	/// puts its columns at x -0.8, -0.5 and 0.6.
	/// </summary>
	static GameObject Text(string name, GameObject parent, float x)
	{
		GameObject go = Obj(name, null, null, parent, x, 0);
		go.AddComponent<TextMesh>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// One prefab is handed to both the game over menu and the shop. Its shop_total child sits 0.12
	/// below.
	/// </summary>
	static GameObject CoinDisplay(GameObject digit)
	{
		GameObject go = Prefab("CoinsCollected");
		go.AddComponent<ShopCoinDisplay>().NumPF = digit;
		Obj("shop_total", S("shop_total", 0.3f, 0.1f), null, go, 0, -0.12f);
		return go;
	}

	/// <summary>
	/// The sprite's pivot is at its base, so the position is where the obstacle stands. The box is
	/// 80% as wide and 90% as tall and is lifted by 0.45h, spanning from the base to 0.9h. For a
	/// tree 0.2 by 0.45, the box is 0.16 by 0.405 with its centre 0.2025 up.
	/// </summary>
	static GameObject Obstacle(string name, float w, float h, SoundManager.SFXTypes sound)
	{
		GameObject go = Prefab(name, S(name, w, h, 0), "Obstical");
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w * 0.8f, h * 0.9f);
		box.offset = new Vector2(0, h * 0.45f);
		go.AddComponent<ObsticalBasic>().flySFX = sound;
		return go;
	}

	/// <summary>
	/// orthographicSize is half the view height, so 1.6 gives the 3.2 units the layout uses. At z
	/// -10 the camera sits in front of the objects at z 0.
	/// </summary>
	static GameObject Camera()
	{
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 1.6f;
		return cam;
	}

	/// <summary>
	/// The intro is only a camera and one object carrying the intro control script.
	/// </summary>
	public static void Intro()
	{
		Camera();
		GameObject intro = Obj("RalnozoIntro", S("intro", 3.2f, 2f));
		intro.AddComponent<RalnozoIntroControl>();
	}

	/// <summary>
	/// Scene objects are created here directly. Everything the scripts instantiate later is handed
	/// to them as prefabs through their public fields.
	/// </summary>
	public static void Game()
	{
		Obj("InputHandler").AddComponent<InputHandler>();
		Camera().AddComponent<CameraControl>();
		Obj("SoundManager").AddComponent<SoundManager>();
		Obj("AdsManager").AddComponent<AdsManager>();
		Obj("CrossPromotion").AddComponent<CrossPromotion>();
		Obj("HighScore").AddComponent<HighScore>();
		Obj("GooglePlaySignInListener").AddComponent<GooglePlaySignInListener>();

		// Backgrounds.
		GameObject sky = Obj("Sky");
		sky.AddComponent<SpriteRenderer>();
		// Its sprite fields are filled with blanks the size of the whole 4.8 by 3.2 screen.
		Add<ColourSchemeSpriteControl>(sky, 4.8f, 3.2f);
		sky.AddComponent<ScreenFill>();
		// At 9.6 units, the mountains are twice the screen's width.
		GameObject hills = Obj("Mountains", S("mountains", 9.6f, 1f), null, null, 0, 0.4f);
		hills.AddComponent<ScreenWrapBG>();
		Obj("Snowbank", S("snowbank", 2.4f, 0.3f), null, null, 0, -1.45f).AddComponent<ScreenFillScaleX>();
		GameObject hill = Obj("Hill", S("hill", 6.4f, 2.56f), "Hill", null, 0, -1.2f);
		hill.AddComponent<SlopeControl>().duplicate = Prefab("HillSegment", S("hill", 6.4f, 2.56f));

		// The game's controller and everything it makes.
		GameObject digit = Digits("Digit");
		// BallControl finds the controller through this tag, and so does Program's look command.
		GameObject master = Obj("GameController", null, "GameController");
		GameController gc = master.AddComponent<GameController>();
		master.AddComponent<SaveData>();

		GameObject score = Obj("Score", null, "Score");
		ScoreDisplayController sdc = score.AddComponent<ScoreDisplayController>();
		sdc.digitPF = digit;
		sdc.useLargeFont = true;
		GameObject cog = Obj("Cog", S("cog", 0.3f, 0.3f), "Cog");
		Add<CogControl>(cog, 0.3f, 0.3f);

		// The collider is 0.24 wide, narrower than the 0.3 sprite, and as tall as the sprite.
		GameObject player = Prefab("Bear", S("bear", 0.3f, 0.4f), "Player");
		Add<BearDisplay>(player, 0.3f, 0.4f);
		player.AddComponent<PlayerControl>();
		BoxCollider2D bearBox = player.AddComponent<BoxCollider2D>();
		bearBox.size = new Vector2(0.24f, 0.4f);
		gc.playerPF = player;

		GameObject ball = Prefab("Ball", S("ball", 0.96f, 0.96f), "Ball");
		// BallControl finds this child by its tag and rotates it every frame. A ball without it
		// would have no layer to turn. The sprite's 0.96 width matches BallControl's radius of
		// 0.48.
		Obj("BallRotLayer", S("ball_swirl", 0.96f, 0.96f), "BallRotLayer", ball);
		GameObject wave = Prefab("SnowWave", S("snow_wave", 0.4f, 0.2f));
		Add<SnowWaveControl>(wave, 0.4f, 0.2f);
		// BallControl makes one wave from this on Start and makes it grow big on each ballSwap.
		ball.AddComponent<BallControl>().snowWavePF = wave;
		gc.ballPF = ball;

		gc.ObBigPF1 = Obstacle("Tree", 0.2f, 0.45f, SoundManager.SFXTypes.swing_big);
		gc.ObBigPF2 = Obstacle("Moose", 0.3f, 0.45f, SoundManager.SFXTypes.cow_fly);
		// Passing 6 frames explicitly lets the pivot be set to 0, so the animation frames stand on
		// the same base as the obstacle's sprite.
		Add<MooseAnimControl>(gc.ObBigPF2, 0.3f, 0.45f, 6, 0);
		gc.ObSmallPF1 = Obstacle("Rock1", 0.2f, 0.2f, SoundManager.SFXTypes.swing_small);
		gc.ObSmallPF2 = Obstacle("Rock2", 0.2f, 0.16f, SoundManager.SFXTypes.swing_small);
		gc.ObSmallPF3 = Obstacle("Rock3", 0.16f, 0.2f, SoundManager.SFXTypes.swing_small);
		gc.ObBeaverPF = Obstacle("Beaver", 0.2f, 0.25f, SoundManager.SFXTypes.beaver_fly);
		Add<BeaverControl>(gc.ObBeaverPF, 0.2f, 0.25f, 6, 0);
		gc.ObLooper1 = Obstacle("Snowman", 0.2f, 0.3f, SoundManager.SFXTypes.snowman);
		gc.ObSlider1 = Obstacle("Penguin1", 0.2f, 0.25f, SoundManager.SFXTypes.penguin_fly);
		gc.ObSlider2 = Obstacle("Penguin2", 0.2f, 0.25f, SoundManager.SFXTypes.penguin_fly);

		// Unlike the obstacles, the bird has a centred pivot and a collider with no offset, but it
		// carries the same tag.
		GameObject bird = Prefab("Bird", S("bird", 0.25f, 0.15f), "Obstical");
		bird.AddComponent<BirdControl>();
		Add<BirdAnimDisplay>(bird, 0.25f, 0.15f);
		bird.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.12f);
		gc.ObBird1 = bird;

		// The stump stands on its base like the obstacles but gets neither a collider nor
		// ObsticalBasic.
		gc.StumpPF = Prefab("Stump", S("stump", 0.2f, 0.15f, 0), "Obstical");
		gc.StumpPF.AddComponent<StumpControl>();
		// Coins ride 1.2 above the hill, at the bear's height.
		GameObject coin = Prefab("Coin", S("coin", 0.12f, 0.12f, -9.5f), "Coin");
		coin.AddComponent<StumpControl>();
		coin.AddComponent<CoinControl>();
		BoxCollider2D coinBox = coin.AddComponent<BoxCollider2D>();
		coinBox.size = new Vector2(0.12f, 0.12f);
		// The sprite's bottom is 9.5 of its 0.12 heights, that is 1.14 units, above the origin, so
		// its centre sits at 1.14 + 0.06 = 1.2, the same height as this box's centre.
		coinBox.offset = new Vector2(0, 1.2f);
		gc.CoinPF = coin;
		gc.CoinCollectAnimPF = Anim("CoinCollect", 0.12f, 0.12f);
		gc.CoinCollectAnimPF.AddComponent<PopAndSlide>();
		gc.SparklePF = Anim("Sparkle", 0.1f, 0.1f);

		// Same name, size and pivot as the rolling ball, so it gets the same cached sprite.
		GameObject ballOb = Prefab("BallObstical", S("ball", 0.96f, 0.96f));
		BallObsticalControl boc = ballOb.AddComponent<BallObsticalControl>();
		boc.BallExplodeAnimPF = Anim("BallExplode", 1f, 1f);
		GameObject[] snowballs = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// The five snowballs grow in steps of 0.03 units, from 0.1 up to 0.22.
			snowballs[i] = Prefab("SnowBall" + (i + 1), S("snowball" + (i + 1), 0.1f + i * 0.03f, 0.1f + i * 0.03f));
			snowballs[i].AddComponent<SnowBallParticle>();
		}
		boc.snowball1PF = snowballs[0]; boc.snowball2PF = snowballs[1]; boc.snowball3PF = snowballs[2];
		boc.snowball4PF = snowballs[3]; boc.snowball5PF = snowballs[4];
		gc.BallObsticalPF = ballOb;
		gc.warningPF = Anim("Warning", 0.4f, 0.4f);

		gc.snowPart1PF = Prefab("SnowPart1", S("snow_part1", 0.06f, 0.06f));
		gc.snowPart1PF.AddComponent<ParticleControl>();
		gc.snowPart2PF = Prefab("SnowPart2", S("snow_part2", 0.04f, 0.04f));
		gc.snowPart2PF.AddComponent<ParticleControl>();
		gc.snowFlakePf = Prefab("SnowFlake", S("flake", 0.04f, 0.04f));
		Add<SnowFlakeControl>(gc.snowFlakePf, 0.04f, 0.04f);
		gc.tinySnowPartPF = Prefab("TinySnow", S("tiny_snow", 0.03f, 0.03f));
		Add<TinySnowParticleControl>(gc.tinySnowPartPF, 0.03f, 0.03f);
		gc.feetAnimPF = Prefab("Feet", S("feet", 0.3f, 0.1f));
		Add<FeetAnimController>(gc.feetAnimPF, 0.3f, 0.1f);
		gc.helpPF = Prefab("Help", S("help", 1f, 0.4f));
		gc.newHighScorePopUpPF = Prefab("NewHighScore", S("new_high_score", 1f, 0.2f));
		gc.newHighScorePopUpPF.AddComponent<PopAndSlide>();
		// Letter shares the digit sprites with Digit. The CharFrame's own empty fields get sprites
		// named Letter.field.
		GameObject letter = Digits("Letter");
		Add<CharFrame>(letter, 0.1f, 0.14f);
		gc.textPopUpPF = Prefab("TextPopUp");
		gc.textPopUpPF.AddComponent<TextMessage>().digitPF = letter;

		// Game over menu.
		GameObject coins = CoinDisplay(digit);
		GameObject menu = Prefab("Menu", S("menu_panel", 2.6f, 2f), "Menu");
		MenuControl mc = menu.AddComponent<MenuControl>();
		// The play button is a child of the menu, so it stays inside the menu prefab.
		Button("ButtonPlay", 0.6f, 0.3f, menu, 0, -0.4f).AddComponent<ButtonClickControl>();
		mc.starAnimPF = Prefab("NewStar", S("new_star", 0.3f, 0.3f));
		Add<NewStarAnim>(mc.starAnimPF, 0.3f, 0.3f);
		GameObject scoreDisplay = Prefab("ScoreDisplay");
		scoreDisplay.AddComponent<SpriteRenderer>();
		scoreDisplay.AddComponent<ScoreDisplayMenu>().digitPF = digit;
		mc.scoreDisplayPF = scoreDisplay;
		mc.btnFacebookPF = Button("btn_facebook");
		mc.btnTwitterPF = Button("btn_twitter");
		mc.btnSharePF = Button("btn_share");
		mc.btnLeaderBoardsPF = Button("btn_leaderboards");
		// The scores field and the leaderboards field hold one and the same button prefab.
		mc.scoresPF = mc.btnLeaderBoardsPF;
		mc.achievementsPF = Button("btn_achievements");
		mc.btnShopPF = Button("btn_shop");
		mc.googlePF = Button("btn_google", 0.12f, 0.12f);
		mc.splitPF = Prefab("Split", S("split", 0.02f, 0.15f));
		mc.removeAdsPF = Button("btn_remove_ads", 0.5f, 0.15f);
		mc.moreRalnozoPF = Button("btn_more_games", 0.5f, 0.15f);
		mc.availMobileBtnPF = Button("btn_avail_mobile", 0.5f, 0.15f);
		mc.appStoreApplePF = Button("btn_apple_store", 0.22f, 0.15f);
		mc.appStoreGooglePF = Button("btn_google_store", 0.22f, 0.15f);
		mc.scoreBtnPF = Button("btn_scores");
		mc.freeIconPF = Prefab("FreeIcon", S("free_icon", 0.25f, 0.25f));
		mc.freeIconPF.AddComponent<PopOn>();
		mc.CoinsCollectedPF = coins;
		mc.AlertPF = Prefab("Alert", S("alert", 0.12f, 0.12f));
		mc.AlertPF.AddComponent<PopOn>();
		gc.menuPF = menu;

		GameObject pause = Prefab("PauseMenu", S("pause_panel", 1.6f, 0.5f));
		// The three pause buttons sit side by side, 0.5 apart, inside the pause panel.
		Button("cont", 0.3f, 0.3f, pause, -0.5f, 0);
		Button("retry", 0.3f, 0.3f, pause, 0, 0);
		Button("home", 0.3f, 0.3f, pause, 0.5f, 0);
		gc.pausePF = pause;

		// The tile and the home button are each handed to the credits, the scores and the shop
		// screens.
		GameObject tile = Prefab("Tile", S("tile", 1.2f, 1.2f));
		GameObject home = Button("btn_home");
		GameObject credits = Prefab("Credits");
		CreditsControl cc = credits.AddComponent<CreditsControl>();
		cc.sfxBtnPF = Button("btn_sfx");
		cc.musicBtnPF = Button("btn_music");
		cc.homeBtnPF = home;
		cc.logoBtnPF = Button("btn_logo", 0.8f, 0.5f);
		cc.restoreBtnPF = Button("btn_restore", 0.5f, 0.15f);
		cc.tilePF = tile;
		gc.creditsPF = credits;

		GameObject scores = Prefab("Scores", null, "HighScoreTable");
		ScoresScreen ss = scores.AddComponent<ScoresScreen>();
		ss.homeBtnPF = home;
		ss.tilePF = tile;
		ss.freeIconPF = mc.freeIconPF;
		ss.availMobileBtnPF = mc.availMobileBtnPF;
		ss.appStoreApplePF = mc.appStoreApplePF;
		ss.appStoreGooglePF = mc.appStoreGooglePF;
		ss.scoreBestDisplayPF = Prefab("BestScore", S("best", 0.3f, 0.1f));
		ss.scoreBestDisplayPF.AddComponent<ScoreDisplayMenu>().digitPF = digit;
		ss.nextScorePF = Button("btn_next_scores");
		ss.prevScorePF = Button("btn_prev_scores");
		GameObject submit = Prefab("SubmitPanel", S("submit_panel", 1.4f, 0.2f));
		// The collider is 1.0 wide, narrower than the 1.4 panel.
		submit.AddComponent<BoxCollider2D>().size = new Vector2(1.0f, 0.2f);
		SubmitController sc = submit.AddComponent<SubmitController>();
		sc.submitBtnPF = Button("btn_submit", 0.25f, 0.15f);
		sc.inputTxtPF = Prefab("NameInput");
		sc.inputTxtPF.AddComponent<TextMesh>();
		sc.inputTxtPF.AddComponent<MeshRenderer>();
		sc.inputTxtPF.AddComponent<SortingLayerExposer>();
		ss.submitScorePF = submit;
		// HighScoreLine writes through GetComponent<TextMesh> on these three objects, which is why
		// Text gives each one a TextMesh.
		GameObject line = Prefab("HighScoreLine");
		HighScoreLine hsl = line.AddComponent<HighScoreLine>();
		hsl.rankTxt = Text("Rank", line, -0.8f);
		hsl.nameTxt = Text("Name", line, -0.5f);
		hsl.scoreTxt = Text("Value", line, 0.6f);
		ss.highScoreLinePF = line;
		gc.scoresPF = scores;

		GameObject shop = Prefab("Shop");
		ShopControl shc = shop.AddComponent<ShopControl>();
		shc.HomeBtnPF = home;
		shc.tilePF = tile;
		shc.BtnBuyPF = Button("btn_buy", 0.4f, 0.2f);
		shc.BtnSelectPF = Button("btn_select", 0.4f, 0.2f);
		// Unlike the other shop buttons, this is a plain sprite with no BasicButton.
		shc.BtnDummyCannotBuyPF = Prefab("btn_cannot_buy", S("btn_cannot_buy", 0.4f, 0.2f));
		shc.BtnSelectedPF = Button("btn_selected", 0.4f, 0.2f);
		shc.CoinsCollectedPF = coins;
		shc.BearPricePF = Prefab("BearPrice");
		shc.BearPricePF.AddComponent<BearPriceDisplay>().NumPF = digit;
		GameObject curtain = Obj("Curtain", S("curtain", 2f, 1.2f), null, shop, 0, 0.3f);
		Add<ShopCurtainControl>(curtain, 2f, 1.2f, 20);
		shc.curtain = curtain;
		Add<ShopTitleControl>(Obj("ShopTitle", S("shop_title", 1f, 0.2f), null, shop, 0, 0.8f), 1f, 0.2f, 7);
		Add<ShopBearAnimControl>(Obj("ShopBear", S("shop_bear", 0.5f, 0.6f), null, shop, 0, 0.2f), 0.5f, 0.6f);
		Button("ButtonNextBear", 0.25f, 0.3f, shop, 0.9f, 0.2f);
		Button("ButtonPrevBear", 0.25f, 0.3f, shop, -0.9f, 0.2f);
		gc.shopPF = shop;

		// Title.
		GameObject title = Obj("TitleMenu");
		TitleMenu tm = title.AddComponent<TitleMenu>();
		// The start prompt is a child of the title, 1.2 units below it.
		Obj("Start", S("tap_to_start", 1.2f, 0.15f), "Start", title, 0, -1.2f);
		tm.copyrightPF = Button("copyright", 1f, 0.08f);
		tm.copyrightPF.AddComponent<FadeControl>();
		GameObject titleBall = Prefab("TitleBall", S("title_ball", 1f, 1f));
		titleBall.AddComponent<TitleSliderControl>();
		Add<TitleBallControl>(titleBall, 1f, 1f);
		// The bear is a child of the title ball, 0.7 above it, so it moves with the ball.
		Add<TitleBearControl>(Obj("TitleBear", S("title_bear", 0.4f, 0.5f), null, titleBall, 0, 0.7f), 0.4f, 0.5f);
		tm.titleBallPF = titleBall;
		tm.titleRollerPF = Prefab("TitleRoller", S("title_roller", 1.6f, 0.4f));
		tm.titleRollerPF.AddComponent<TitleSliderControl>();
		tm.titlePolarPF = Prefab("TitlePolar", S("title_polar", 1.6f, 0.4f));
		tm.titlePolarPF.AddComponent<TitleSliderControl>();
		// The title reuses the game over menu's shop and Google buttons.
		tm.shopBtnPF = mc.btnShopPF;
		tm.googlePF = mc.googlePF;

		// Cross-promotion pop-up, hidden until an ad image arrives.
		GameObject popup = Obj("PopupAd", S("popup", 2f, 1.5f));
		PopupController pc = popup.AddComponent<PopupController>();
		pc.overlay = Obj("PopupOverlay", S("overlay", 4.8f, 3.2f), null, popup);
		pc.frame = Obj("PopupFrame", S("popup_frame", 2.1f, 1.6f), null, popup);
		pc.closeButton = Obj("PopupClose", S("popup_close", 0.2f, 0.2f), null, popup, 1f, 0.8f);
		pc.closeButton.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
		// The first state is the very sprite the close button starts with, since the cache returns
		// the same object.
		pc.closeButtonStates = new[] { S("popup_close", 0.2f, 0.2f), S("popup_close_down", 0.2f, 0.2f) };
		// Each of these four objects was given a sprite and so has a SpriteRenderer to disable.
		foreach (GameObject part in new[] { popup, pc.overlay, pc.frame, pc.closeButton }) part.GetComponent<Renderer>().enabled = false;
		gc.popUpAd = popup;

		GameObject dropdown = Obj("DropdownMenu", S("dropdown", 0.4f, 0.4f));
		// GooglePlaySignInListener finds this object by the name "DropdownMenu" and calls its
		// GoogleServicesStateUpdated.
		DropdownMenu dm = Add<DropdownMenu>(dropdown, 0.4f, 0.4f);
		dm.scoresPF = Button("dd_scores");
		dm.achievementsPF = Button("dd_achievements");
		dm.googlePF = Button("dd_google");
		dm.ralnozoPF = Button("dd_more_games");
	}
}
