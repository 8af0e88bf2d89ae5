/*
 * A sprite button whose action is chosen in Start from its GameObject name. Update tracks mouse
 * hover and touch presses from InputHandler. A click fires only when a press that began inside the
 * padded sprite bounds is released still inside them. clickHandler then sounds a click and
 * dispatches by type to GameController, SoundManager, the shop and score screens, or social and
 * store helpers. The alternate sprites mirror mute state for the sound buttons.
 */
using UnityEngine;

public class BasicButton : MonoBehaviour {
	
	
	/// <summary>
	/// _type is compared against these values. Names not mapped in Start become the type directly,
	/// so such an object must be named exactly one of these strings to do anything.
	/// </summary>
	public static string PLAY = "play";
	public static string RETRY = "retry";
	public static string CONTINUE = "cont";
	public static string HOME = "home";
	public static string FACEBOOK = "facebook";
	public static string TWITTER = "twitter";
	public static string SHARE = "share";
	public static string SFX = "sfx";
	public static string MUSIC = "music";
	public static string SCORES = "scores";
	public static string ACHIEVE = "achievements";
	public static string GOOGLE_PLUS = "google_plus";
	public static string RALNOZO = "ralnozo";
	public static string COPYRIGHT = "copyright";
	public static string AVAIL_MOBILE = "avail_mobile";
	public static string STORE_APPLE = "apple_store";
	public static string STORE_GOOGLE = "google_store";
	public static string REMOVE_ADS = "remove_ads";
	public static string RESTORE_PURCHASE = "restore_purchase";
	public static string SUBMIT_SCORE = "submit_score";
	public static string SCORE_NEXT = "next_score";
	public static string SCORE_PREV = "prev_score";
	public static string SHOP = "shop";
	public static string BEAR_NEXT = "next_bear";
	public static string BEAR_PREV = "prev_bear";
	public static string SHOP_SELECT = "shop_select";
	public static string SHOP_BUY = "shop_buy";
	public static string SHOP_SELECTED = "shop_selected";
	
	
	private GameController _gc;
	private GameObject _master;
	private MenuControl _mc;
	private string _type;
	
	
	public Sprite up_sprite;
	public Sprite over_sprite;
	
	public Sprite alt_up_sprite;
	public Sprite alt_over_sprite;
	
	private bool _isOver;
	private bool _alt = false;
	/// <summary>
	/// Set while a press is held inside the bounds; a release then counts as a click only if this
	/// is still true.
	/// </summary>
	private bool _clickAvail;
	private bool _mouseEnabled = false;
	
	private SpriteRenderer _sr;
	
	
	void Start(){
		_master = GameObject.FindWithTag("GameController");
		_gc = _master.GetComponent<GameController>();
	
		_sr = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		_sr.sprite = up_sprite;
		
		_isOver = false;
		
		
		if(gameObject.name == "ButtonPlay"){
			_type = PLAY;
			// Only the play button looks up the Menu object; clickHandler reads _mc only for PLAY.
			_mc = GameObject.FindWithTag("Menu").GetComponent<MenuControl>();
		}else if(gameObject.name == "ButtonScores"){
			_type = SCORES;
		}else if(gameObject.name == "ButtonAchievements"){
			_type = ACHIEVE;
		}else if(gameObject.name == "ButtonGooglePlus"){
			_type = GOOGLE_PLUS;
		}else if(gameObject.name == "ButtonRalnozo"){
			_type = RALNOZO;
		}else if(gameObject.name == SFX){
			_type = SFX;
			
			if(SoundManager.getSFXMute()){
				_alt = true;
			}
		}else if(gameObject.name == MUSIC){
			_type = MUSIC;
			
			if(SoundManager.getMusicMute()){
				_alt = true;
			}
		}else if(gameObject.name == "ButtonNextBear"){
			_type = BEAR_NEXT;
		}else if(gameObject.name == "ButtonPrevBear"){
			_type = BEAR_PREV;
		}else{
			_type = gameObject.name;
		}
		
		updateGraphic();
		
		// Mouse hover is kept only on web; other platforms clear hover whenever no press is held.
		if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
			_mouseEnabled = true;
		}
		
	}
	
	
	
	
	void Update () {
		
		
		
		// The space key triggers play regardless of pointer position.
		if(_type==PLAY && Input.GetKeyDown("space")){
			clickHandler();
		
		}else if(_type==SHOP && !_sr.enabled && _gc.state==_gc.START_MENU){
			
			_sr.enabled = true;	
	
		}
		
		bool preOver = _isOver;
		
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(vectorIntersect(mousePos)){
			_isOver = true;
			
		}else{
			_isOver = false;
		}
		
		
		// While pressed, dragging outside the bounds disarms the click and dragging back re-arms
		// it.
		if(InputHandler.touchDown){
			
			if(vectorIntersect(InputHandler.touchPos)){
				_clickAvail = true;
			}else{
				_clickAvail = false;
			}
			
		}else if(_clickAvail || (!_mouseEnabled && !InputHandler.touchDown)){
			
			if(_clickAvail){		
				if(vectorIntersect(InputHandler.touchPos)){
					clickHandler();
				}
				
				_clickAvail = false;
			}
			
			_isOver = false;
			updateGraphic();
		}
		
		
		
		// Redraws while armed or whenever hover changed this frame.
		if(_clickAvail || preOver!=_isOver){
			updateGraphic();
		}
		
	}
	
	
	/// <summary>
	/// Axis-aligned test against the renderer's world bounds widened by 0.05 on each side; z is
	/// ignored. For example, with bounds x 1 to 2, x 2.04 hits and 2.06 misses.
	/// </summary>
	private bool vectorIntersect(Vector3 v3){
		
		// 0.05f padding
		if(v3.x < _sr.bounds.min.x-0.05f){
			return false;
		}
		if(v3.x > _sr.bounds.max.x+0.05f){
			return false;
		}
		if(v3.y < _sr.bounds.min.y-0.05f){
			return false;
		}
		if(v3.y > _sr.bounds.max.y+0.05f){
			return false;
		}
		
		return true;
		
	}
	
	/// <summary>
	/// Picks one of four sprites from hover and alternate state.
	/// </summary>
	private void updateGraphic(){
		
		if(_isOver){
			if(_alt){
				_sr.sprite = alt_over_sprite;
			}else{
				_sr.sprite = over_sprite;
			}
			
		}else{
			if(_alt){
				_sr.sprite = alt_up_sprite;
			}else{
				_sr.sprite = up_sprite;
			}
		}
	}
	
	
	private void clickHandler(){
		
		// Hidden buttons ignore clicks, including the space-key path for play.
		if(!GetComponent<SpriteRenderer>().enabled){
			return;
		}
		
		
		if(_type == PLAY){
			// Play needs the menu ready and none of the credits, scores or shop screens open.
			if(_mc.isReady && _gc.state!=_gc.CREDITS && _gc.state!=_gc.SCORES && _gc.state!=_gc.SHOP){
				SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false,false);
				_gc.startNewGameHandler();
			}
			
		}
		
		if(_type == RETRY){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			_gc.restartGame();
		}else if(_type == CONTINUE){
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			_gc.pauseToggle();
		}else if(_type == HOME){	
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_back, 1f, 1f, false, false);
			
			// Closes whichever overlay is open; leaving the shop sets the bear type with true
			// before hiding it. Otherwise the game quits and the rolling loop sound is stopped.
			if(_gc.state == _gc.CREDITS){
				_gc.hideCredits();
			}else if(_gc.state == _gc.SCORES){
				_gc.hideScores();
			}else if(_gc.state == _gc.SHOP){
				_gc.setBearType(true);
				_gc.hideShop();
			}else{
				_gc.quitGame();
				SoundManager.stopLoopingSFX(SoundManager.SFXTypes.rolling_loop);
			}
			
		}else if(_type == SFX){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			SoundManager.toggleSFX();
			
			// Reads mute state back after toggling so the sprite matches the actual setting.
			_alt = SoundManager.getSFXMute();
			updateGraphic();
		}else if(_type == MUSIC){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			SoundManager.toggleMusic();
			
			_alt = SoundManager.getMusicMute();
			updateGraphic();
		}else if(_type == FACEBOOK){
			
			// Share buttons act only on the game-over screen, and the message embeds the current
			// static score.
			if(_gc.state != _gc.GAME_OVER){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			RalnozoUtils.SocialShareWithScreenshot("facebook", "I just got a score of " + GameController.score.ToString() + " in Roller Polar! #RollerPolar #Ralnozo www.studio.example/mobile/get-app/?ref=rollerpolar");
		}else if(_type == TWITTER){
			
			if(_gc.state != _gc.GAME_OVER){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			RalnozoUtils.SocialShareWithScreenshot("twitter", "I just got a score of " + GameController.score.ToString() + " in Roller Polar! #RollerPolar #Ralnozo www.studio.example/mobile/get-app/?ref=rollerpolar");
			
		}else if(_type == SHARE){
			
			if(_gc.state != _gc.GAME_OVER){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			RalnozoUtils.SocialShareWithScreenshot("twitter", "I just got a score of " + GameController.score.ToString() + " in Roller Polar! #RollerPolar #Ralnozo www.studio.example/mobile/get-app/?ref=rollerpolar");
		
		}else if(_type == SCORES){
			
			if(_gc.state == _gc.ROLL_IN || _gc.state == _gc.SHOP || _gc.state == _gc.SCORES){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			

			// On web, openScores is called and ShowLeaderboard still runs afterwards with this
			// default identifier.
			string leaderboard = "webID";
			
			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.ios){
				leaderboard = GameSettings.IOS_LEADERBOARD;
			}else if(GameSettings.getPlatform() == GameSettings.PlatformTypes.android){
				leaderboard = GameSettings.GOOGLE_LEADERBOARD;
			}else if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				_gc.openScores();
			}
			
			
			RalnozoUtils.ShowLeaderboard (leaderboard);
			
		}else if(_type == GOOGLE_PLUS){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			
			// Acts as a sign-in toggle: signs out if signed in, otherwise starts Android sign-in.
			if(RalnozoUtils.IsPlayerSignedIn()){
				
				RalnozoUtils.ForceSignOut();
				
			}else{
				
				GooglePlaySignInListener.androidSignIn();
				
			}
			
			
		}else if(_type == SHOP){
			
			if(_gc.state != _gc.SHOP){
				SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
				
				if(_gc.state == _gc.START_MENU){
					// Hides itself only when opened from the start menu; Update re-enables it
					// after returning there.
					_sr.enabled = false;
				}
				
				_gc.showShop();
			}
			
		}else if(_type == ACHIEVE){
			
			if(_gc.state == _gc.SHOP){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			// On Android, achievements open only when signed in; otherwise the click starts
			// sign-in instead.
			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.android){
				
				if(RalnozoUtils.IsPlayerSignedIn()){
					RalnozoUtils.ShowAchievements();
				}else{
					GooglePlaySignInListener.androidSignIn();
				}
				
			}else{
				RalnozoUtils.ShowAchievements();
			}
			
			
		}else if(_type == RALNOZO){
			
			if(_gc.state == _gc.SCORES || _gc.state == _gc.SHOP){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			// Web builds call the page's openExternalURL function through the browser. Other
			// platforms use CrossPromotion, and the analytics label records which path ran.
			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				
				Application.ExternalCall("openExternalURL", "http://www.studio.example");
				
				AnalyticsManager.sendEvent(AnalyticsManager.CAT_MARKETING, AnalyticsManager.MORE_RALNOZO_CLICKED, "web");

			}else{

				CrossPromotion.instance.OpenMoreRalnozo();
				
				AnalyticsManager.sendEvent(AnalyticsManager.CAT_MARKETING, AnalyticsManager.MORE_RALNOZO_CLICKED, "mobile");

				
			}
			
		}else if(_type == AVAIL_MOBILE){
			
			if(_gc.state == _gc.SCORES || _gc.state == _gc.SHOP){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			// The click sound plays everywhere, but only web builds open anything.
			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				
				Application.ExternalCall("openExternalURL", "http://studio.example/mobile/?ref=rollerpolar");
			}
			
		}else if(_type == STORE_APPLE){
			
			if(_gc.state == _gc.SCORES || _gc.state == _gc.SHOP){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				
				Application.ExternalCall("openExternalURL", "https://itunes.apple.com/artist/ralnozo/id000000000");
				
			}else{
				
				CrossPromotion.instance.OpenMoreRalnozo();
				
			}
			
		}else if(_type == STORE_GOOGLE){
			
			if(_gc.state == _gc.SCORES || _gc.state == _gc.SHOP){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);

			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				
				Application.ExternalCall("openExternalURL", "https://play.google.com/store/apps/developer?id=Ralnozo");
				
			}else{
				
				CrossPromotion.instance.OpenMoreRalnozo();
				
			}
			
		}else if(_type == REMOVE_ADS){

			if(_gc.state == _gc.SCORES || _gc.state == _gc.SHOP){
				return;
			}
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			RalnozoUtils.RemoveAdsInApp();
			
			
			AnalyticsManager.sendEvent(AnalyticsManager.CAT_MARKETING, AnalyticsManager.REMOVE_ADS_CLICKED);
			
		}else if(_type == RESTORE_PURCHASE){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			RalnozoUtils.RestoreInApp();
	
		}else if(_type == SUBMIT_SCORE){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			// The score table is looked up by tag on each click, so a HighScoreTable object must
			// exist while these buttons are usable.
			GameObject.FindWithTag("HighScoreTable").GetComponent<ScoresScreen>().submitScore();
			
		}else if(_type == SCORE_NEXT){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			GameObject.FindWithTag("HighScoreTable").GetComponent<ScoresScreen>().viewNextScores();
		
		}else if(_type == SCORE_PREV){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			GameObject.FindWithTag("HighScoreTable").GetComponent<ScoresScreen>().viewPrevScores();
		
		}else if(_type == COPYRIGHT){
			
			
			// Both the sound and the link are web-only.
			if(GameSettings.getPlatform() == GameSettings.PlatformTypes.web){
				
				SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
				
				Application.ExternalCall("openExternalURL", "http://www.studio.example");
			}
		}else if(_type == BEAR_NEXT){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			// The bear arrows call ShopControl on their parent object, so they must sit directly
			// under it.
			gameObject.transform.parent.gameObject.GetComponent<ShopControl>().changeToNextBearType();
			
		}else if(_type == BEAR_PREV){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			gameObject.transform.parent.gameObject.GetComponent<ShopControl>().changeToPrevBearType();
			
		}else if(_type == SHOP_BUY){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false ,false);
			
			// Marks the bear at the shop's current index unlocked in memory and saves that index.
			// It then calls payForBear, flags the shop animation to refresh, and adds sparkles.
			GameController.bearsUnlocked[ShopControl.typeIndex] = true;
			
			SaveData.saveBearsUnlocked(ShopControl.typeIndex);
			
			ShopControl.payForBear();
			
			ShopBearAnimControl.bearPurchaseUpdate = true;
			
			_gc.addSparkles();
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.bear_bought, 1f, 1f, false ,false);
			
		}else if(_type == SHOP_SELECT){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			// Select and selected run the same steps: set the bear type with false, close the
			// shop, then start a new game.
			_gc.setBearType(false);
			
			_gc.hideShop();
			
			_gc.startNewGameHandler();
			
		}else if(_type == SHOP_SELECTED){
			
			SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f, false, false);
			
			_gc.setBearType(false);
			
			_gc.hideShop();
			
			_gc.startNewGameHandler();
			
		}
		
	}
	
	
	
	
}
