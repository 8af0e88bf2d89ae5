/*
 * Runs each round of the downhill game: it loads saved progress, places the snowball and bear, and
 * then, while the state is IN_GAME, spawns obstacle and coin patterns each time a cooldown runs
 * out. All spawn positions derive from the screen edges (set in Awake) and the hill's slope ratio
 * (set in init), so those must exist before anything spawns. Speed only changes through speedUp,
 * createObstical and applyAccel, and speed in turn scales pattern spacing, pattern size and snow
 * spray. Menus, shop, credits and scores swap the shared state value and restore it from a single
 * saved slot. Ad display is polled every frame to mute sound and to defer a pending game start.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

	/// <summary>
	/// State codes compared against state; START_MENU is 0. They are public instance fields, so
	/// values set in the inspector replace these and must stay distinct.
	/// </summary>
	public int IN_GAME = 1;
	public int GAME_OVER = 2;
	public int ROLL_IN = 3;
	public int CREDITS = 4;
	public int SCORES = 5;
	public int SHOP = 6;

	public GameObject popUpAd;			//pop up ad banner
	public bool adDisplayed;
	/// <summary>
	/// Set by startNewGameHandler and cleared by startNewGame; while set, Update starts the game
	/// once no ad is showing in OnOpenScreen mode.
	/// </summary>
	private bool _startGameFlag;		//used to delay start game action until add disappears

	public bool isPaused;

	private CameraControl _cc;
	public GameObject playerPF;
	public GameObject ballPF;
	public GameObject feetAnimPF;
	public GameObject textPopUpPF;
	public GameObject newHighScorePopUpPF;
	public GameObject menuPF;
	public GameObject pausePF;
	private GameObject _pauseMenu;
	public GameObject creditsPF;
	public GameObject scoresPF;
	public GameObject shopPF;
	private GameObject _ball;			//the snowBall
	private GameObject _player;
	public GameObject warningPF;

	public GameObject helpPF;
	private GameObject _help;
	/// <summary>
	/// Static, so both help flags survive round restarts; addHelp spawns help only while either is
	/// false, and nothing here sets them.
	/// </summary>
	public static bool singleHelpDone = false;
	public static bool doubleHelpDone = false;
	public bool isHelping;

	public GameObject snowPart1PF;		//snow particle prefabs
	public GameObject snowPart2PF;
	public GameObject snowFlakePf;		//weather flake prefab
	public GameObject tinySnowPartPF;
	/// <summary>
	/// Recycling pools read from the front with RemoveAt(0); this class only takes objects out of
	/// them.
	/// </summary>
	public List<GameObject> snowCache = new List<GameObject>();
	public List<GameObject> snowFlakeCache = new List<GameObject>();
	public List<GameObject> tinySnowPartCache = new List<GameObject>();

	/// <summary>
	/// One slot shared by shop, credits and scores. Opening one of them while another is open
	/// overwrites the state to return to.
	/// </summary>
	private int _prevState;				//store state whilst other state menu is up
	public int state;				// 1==> in game, 2 ==> game over, 3==> Roll in
	public int START_MENU = 0;
	/// <summary>
	/// Static, so score, high score, coins and bear choice stay the same across rounds and scene
	/// reloads within one run.
	/// </summary>
	public static int score;			//user's score
	public static int scoreHigh;
	private GameObject _scoreDisplay;	//reference to ScoreDisplayController
	private ScoreDisplayController _sdc;
	public bool newHighScore = false;

	/// <summary>
	/// Shifts the random pattern window in createObstical and shortens bird push-back in
	/// createBird; only read here.
	/// </summary>
	public int numBallsJumped;
	private bool _changeSpeed;			//used to delay speed change


	/// <summary>
	/// Counts speedUp calls since the last applyAccel; once it passes _accelLimit, a speed-change
	/// obstacle is queued.
	/// </summary>
	private int _accel;					//used to hold accelleration barrier
	private int _accelLimit;
	public float speed;
	/// <summary>
	/// Half the hill's height divided by its width. Moving a spawn point back along the slope by d
	/// lowers y by slopeRatio*d.
	/// </summary>
	public float slopeRatio;			//size ratio between slope length and height
	public float spinRatio;				//varias speed with spin values
	public float speedBoost;			//used when adding multiple speed boosts
	public float edgeRight;				//screen edges
	public float edgeLeft;
	public float edgeTop;
	public float edgeBtm;

	private float _timer;				//used to control incline / gap decrease

	//obstical stuff

	public GameObject ObBigPF1;
	public GameObject ObBigPF2;
	public GameObject ObSmallPF1;
	public GameObject ObSmallPF2;
	public GameObject ObSmallPF3;
	public GameObject ObLooper1;
	public GameObject ObSlider1;
	public GameObject ObSlider2;
	public GameObject ObBird1;
	public GameObject ObBeaverPF;
	public GameObject StumpPF;
	public GameObject CoinPF;
	public GameObject CoinCollectAnimPF;
	public GameObject SparklePF;

	public GameObject BallObsticalPF;
	private bool _speedUpAvail;				//only allow speed up obstical every 6 speed incremenets

	/// <summary>
	/// Seconds until the next createObstical; patterns add to it to make room for themselves.
	/// </summary>
	private float _obsticalCoolDown;
	private float _obsticalGap;				//gap between obsticals
	/// <summary>
	/// _obStart is the slope point just off the left edge; _altObStart sits 0.5 further back along
	/// the same slope.
	/// </summary>
	private Vector3 _obStart;
	private Vector3 _altObStart;
	private Vector3 _birdStart;
	private Vector3 _playerStart;
	public Vector3 ballStart;
	private float _leftBuffer;
	/// <summary>
	/// Last pattern index, so the same pattern is not picked twice in a row.
	/// </summary>
	private int _lastRI;					//last Random index obstical

	//SFX

	private float _sfxTime;					//weather SFX countdown
	private float startTime;

	//coins stuff

	public static int coins = 0;			//collected coins
	/// <summary>
	/// Seconds spent in game with no coin queued, capped at 8; a higher value makes a coin easier
	/// to trigger.
	/// </summary>
	private float _coinFreq;				//used to control frequency of coins
	private bool _coinAvail;
	/// <summary>
	/// Cycles 1 to 4 to pick rising coin-collect sounds within one coin run.
	/// </summary>
	private int _coinPitch = 1;					//for coin SFX

	//character stuff

	public static int bearType = 0;
	public static int lastBearType = 0;

	public static int BEAR_NORM	  = 0;
  public static int BEAR_KUALA	  = 1;
  public static int BEAR_GUMMY	  = 2;
  public static int BEAR_TEDDY	  = 3;
  public static int BEAR_PANDA	  = 4;
  public static int BEAR_GRIZZLY	  = 5;
  public static int BEAR_BARE	  = 6;

	/// <summary>
	/// Indexed by the BEAR_ constants; index 0 is free and always unlocked, the rest are loaded
	/// from SaveData in init.
	/// </summary>
	public static int[] bearPrices =  {0,15,40,80,125,200,300};
	public static bool[] bearsUnlocked =  {true,false,false,false,false,false,false};

	//=========================================================

	void  Awake (){
		// Awake runs before any Start, so the screen edges are ready before init uses them to
		// build spawn points.
		Application.targetFrameRate = 60;
		getScreenEdges();
	}

	// Use this for initialization
	void  Start (){
		// Needs an object tagged Score with a ScoreDisplayController and a main camera with
		// CameraControl; without them the lookups below fail.
		_scoreDisplay = GameObject.FindWithTag("Score");
		_sdc = _scoreDisplay.GetComponent<ScoreDisplayController>();
		_cc = Camera.main.GetComponent<CameraControl>();
		init ();
	}

	void  init (){
		// The unlock loop starts at 1 because the default bear stays unlocked without being saved.
		coins = SaveData.getSavedCoins();
		for(int i =1; i<bearsUnlocked.Length; i++){
			bearsUnlocked[i] = SaveData.getBearsUnlocked(i);
		}
		_startGameFlag = false;
		scoreHigh = SaveData.getHighScore(); 			//retrieve high  score

		_lastRI = 0;
		spinRatio = 120;				//varias speed with spin values
		resetVars ();
		// Must come after getScreenEdges and before the spawn points below, since the obstacle
		// start points use slopeRatio. With edgeLeft -3 and slopeRatio 0.2, _obStart is (-3.2,
		// -1.52).
		getSlopeIncline();
		_leftBuffer = -0.2f;
		float xStart = edgeLeft+_leftBuffer;
		float y = xStart*slopeRatio-0.88f;
		_obStart = new Vector3(xStart,y,0);				//flag start point for obstical
		_altObStart = _obStart;
		_altObStart.x-= 0.5f;
		_altObStart.y-= slopeRatio*0.5f;
		_birdStart = new Vector3(edgeLeft,0.28f,0);		//flag start point for bird
		_playerStart = new Vector3(0,0.28f,0);			//the intial point for start of game
		ballStart = new Vector3(0,-0.4f,0);				//the snowBall's intial point for start of game
		state = START_MENU;
		createsnowFlakes(20);


		//================ START DAY NIGHT SCENE SETUP =============================

		if(GameSettings.colourScheme == GameSettings.SCHEME_DAY){
	    Achievements.setPlayDay(true);
		}else {
		  Achievements.setPlayDay(false);
		}

	}

	/// <summary>
	/// Per-round values. Called from init, startNewGame and restartGame so every round starts at
	/// speed 1.5 with a 2.5 s obstacle gap.
	/// </summary>
	void 	resetVars (){
		//list of global vars here that are used a lot and needs reset
		_changeSpeed = false;
		_speedUpAvail = true;
		_accel = 0;
		_accelLimit = 10;
		_timer = 0;
		score = 0;
		_coinFreq = 0;
		_coinPitch = 1;
		_coinAvail = false;
		speed = 1.5f;
		_obsticalGap = 2.5f;
		_obsticalCoolDown = _obsticalGap;
		newHighScore = false;
	}

	void 	getScreenEdges (){

		// Viewport (1,1) is the top-right corner and (0,0) the bottom-left, giving world-space
		// bounds for the main camera.
		Vector3 rightEdge = Camera.main.ViewportToWorldPoint(new Vector3(1,1,0));
		edgeRight = rightEdge.x;
		edgeTop = rightEdge.y;

		Vector3 leftEdge = Camera.main.ViewportToWorldPoint(new Vector3(0,0,0));
		edgeLeft = leftEdge.x;
		edgeBtm = leftEdge.y;

	}

	//get the slope height to width ratio

	void 	getSlopeIncline (){
		GameObject slope = GameObject.FindWithTag("Hill");
		// A hill 10 units wide and 4 tall gives 4*0.5/10 = 0.2.
		slopeRatio = slope.GetComponent<Renderer>().bounds.size.y*0.5f / slope.GetComponent<Renderer>().bounds.size.x;
	}

	/// <summary>
	/// Places ball and bear for the roll-in. startTime is read before PlayMusic, so the main track
	/// continues from the current music time instead of restarting.
	/// </summary>
	public void startNewGame (){
		_startGameFlag = false;
		resetVars ();
		addBall();
		addPlayer() ;
		playRoarSFX();
		startTime = SoundManager.GetMusicTime();
		SoundManager.PlayMusic(SoundManager.SoundMusicTypes.mainTrack, 1f,startTime);
		AnalyticsManager.gameStarted();

	}

	/// <summary>
	/// Restores the bear saved by showShop; with false the current bearType is kept.
	/// </summary>
	public void setBearType(bool revertToLastBear = true){
		if(revertToLastBear){
			bearType = lastBearType;
		}
	}

	/// <summary>
	/// In OnEndScreen mode the game starts at once; otherwise _startGameFlag stays set and Update
	/// starts it when OnOpenScreen mode finds no ad on screen.
	/// </summary>
	public void startNewGameHandler(){
		AdsManager.instance.RestartPressed();
		_startGameFlag = true;
		if( AdsManager.instance.GetAdsDisplayMode() == AdsManager.AdsDisplayMode.OnEndScreen){
			startNewGame();
		}
	}

	/// <summary>
	/// Called from startGameplay, so an ad is requested at the start of play only when AdsManager
	/// asks for one, with the platform's own ad ID.
	/// </summary>
	void loadAdInMemory(){
		if(AdsManager.instance.ShouldLoadAd()){
			// Loading our ad as soon as we enter the play screen.
			if( GameSettings.getPlatform() == GameSettings.PlatformTypes.ios ){
				RalnozoUtils.LoadAd(GameSettings.IOS_ADMOB_ID);
			}else if( GameSettings.getPlatform() == GameSettings.PlatformTypes.android ){
			  RalnozoUtils.LoadAd(GameSettings.GOOGLE_ADMOB_ID);
			}

		}
	}

	void muteWhileAdDisplayed(){
		SoundManager.stopMusic();
		SoundManager.PlaySFX(SoundManager.SFXTypes.trip);
	}

	void unmuteWhileAdDisplayed(){
		SoundManager.restartMusic();
	}


	//TWEAK SNOW STUFF //

	void createsnowFlakes(int num){
		// true makes each flake start at a random height, filling the sky at scene start instead
		// of only entering from the top.
		for(int i = 0; i<num; i++){
			createsnowFlake(true);
		}
	}

	public void createsnowFlake(bool virgin){

			 // Random.Range(-10,10) yields -10..9, so x is the screen width times -1.0..0.9.
			 float x = (edgeRight-edgeLeft) *  (Random.Range(-10,10)*0.1f);
			 float y = edgeTop;
			if(virgin){
				y = (edgeTop-edgeBtm) *  (Random.Range(-10,10)*0.1f);
			}else{
			   // A recycled flake starts at the top. If it would land within one unit of the right
			   // edge, it moves to the left edge at a random height.
			   if(x>edgeRight-1){
			   x = edgeLeft;
			   y = (edgeTop-edgeBtm) *  (Random.Range(-10,10)*0.1f);
			      }
			}

			 Vector3 pos = new Vector3(x,y,0);

			GameObject gO ;
			if(snowFlakeCache.Count>0){
			gO = snowFlakeCache[0];
			snowFlakeCache. RemoveAt(0);
			}else{
			gO  = Instantiate(snowFlakePf) as GameObject;
			}
			// setUp runs on both new and reused flakes before positioning.
			gO.GetComponent<SnowFlakeControl>().setUp();
			gO.transform.position = pos;
	}

	public void createTinySnowParticle(Vector3 pos,Vector2 vels){
		  GameObject gO ;
          // Only reused particles get setUp; new instances receive just the position and
          // velocities set below.
          if(tinySnowPartCache.Count>0){
              gO = tinySnowPartCache[0];
              tinySnowPartCache. RemoveAt(0);
              gO.GetComponent<TinySnowParticleControl>().setUp();
          }else{
          gO  = Instantiate(tinySnowPartPF) as GameObject;
          }
          gO.transform.position = pos;
          gO.GetComponent<TinySnowParticleControl>().setVels(vels.x,vels.y);

	}

	// Update is called once per frame

	void  Update () {

		// Edge detection: mute once when an ad appears and unmute once when it goes, rather than
		// every frame.
		if(!adDisplayed){
			if(RalnozoUtils.IsAdDisplayed()){
				adDisplayed = true;
				muteWhileAdDisplayed();
			}
		}else{
			if(!RalnozoUtils.IsAdDisplayed()){
				// Ad is not displayed, so maybe the user tapped no thanks! We want to undo our mutes
				adDisplayed = false;
				unmuteWhileAdDisplayed();
			}
		}

		// Checks AdsManager.instance before use. startNewGame clears the flag, so this fires at
		// most once per request.
		if(_startGameFlag && AdsManager.instance){
			if(AdsManager.instance.GetAdsDisplayMode() == AdsManager.AdsDisplayMode.OnOpenScreen && !RalnozoUtils.IsAdDisplayed()){
				startNewGame();
			}
		}

		// SHOP, SCORES and ROLL_IN ignore Escape. In game it toggles, so a second press also
		// unpauses, because state stays IN_GAME while paused.
		if(Input.GetKeyDown(KeyCode.Escape)){

			if(state == START_MENU || state == GAME_OVER){
				RalnozoUtils.ShowExitConfirm();
			}else if(state == CREDITS){
				hideCredits();
			}else if(state == IN_GAME){
				pauseToggle();
			}
		}

		if((state == GAME_OVER || state == CREDITS || state == START_MENU || state == SHOP)){
			// Subtracting 2 rather than resetting keeps the 2 s wind cadence even when a frame
			// overshoots. _sfxTime starts at 0, so the first gust plays at once.
			_sfxTime -= Time.deltaTime;
			if(_sfxTime <= 0){
				_sfxTime += 2;
				SoundManager.PlaySFX(SoundManager.SFXTypes.wind, 0.2f);
			}
		}

		if(_ball != null){

		// Time.timeScale 0 does not stop Update, so isPaused is checked explicitly. Spray appears
		// when speed*20 beats a random 28..39: at speed 1.5 (30) only on some frames, from speed 2
		// (40) on every frame.
		if(!isPaused){

			int flakeMinSpd = Random.Range(28,40);
			float gameSpd = speed*20;
			if(gameSpd > flakeMinSpd)
				addSnowParticles();

			}

		}

		if(state == IN_GAME){

			// Coin pressure builds only while no coin is queued; createObstical caps and consumes
			// it.
			if(!_coinAvail){
					_coinFreq += Time.deltaTime;

				}

				_obsticalCoolDown -= Time.deltaTime;
				// Adding the gap rather than assigning it keeps the leftover time. Patterns may
				// already have raised the cooldown inside createObstical.
				if(_obsticalCoolDown <0){
					createObstical();
					_obsticalCoolDown += _obsticalGap;
				}


		_timer+= Time.deltaTime;

		// Every 3 seconds, but only once speed exceeds 2, the gap shrinks by 0.02. Reaching the
		// floor of 2 from 2.5 takes 25 steps, or 75 seconds.
		if( _timer>3){

			if(speed > 2)
				reduceGap();

			_timer-=3;

		}

		}else if(state == GAME_OVER){

			// Slows 0.01 per frame, not per second, and clamps at 0. At 60 fps a speed of 4 stops
			// in about 400 frames.
			if(speed>0)
			speed-=0.01f;
			else
			speed = 0;
		}
	}

	/// <summary>
	/// Requires a live _ball, since addSnowParticles reads its position.
	/// </summary>
	public void addSnowClump(int total){
		for(int i = 0; i<total;i++){
			addSnowParticles();
		}

	}

	/// <summary>
	/// Spray spawns 0.35 below the ball and 0.2 or 0.4 to its right. At speed 2, vx is 0.2..1.8 and
	/// vy is 2.5, 3.0 or 3.5.
	/// </summary>
	void addSnowParticles (){

		Vector3 pos = _ball.transform.position;
		pos.y-=0.35f;
		pos.x += (Random.Range(1,3)*0.2f);
		GameObject bit = getSnowParticle ();
		bit.transform.position = pos;
		ParticleControl pC = bit.GetComponent<ParticleControl>();
		pC.vx = speed * (Random.Range(1,10)*0.1f);
		pC.vy = speed * (Random.Range(5,8)*0.25f);

	}

	GameObject getSnowParticle(){

		 // The prefab choice only matters when a new particle is created (snowPart1PF one time in
		 // three); a pooled one is reset and reused whatever its type.
		 int val = Random.Range(0,3);
		 GameObject bit ;
		 if(snowCache.Count>0){
		 	 bit = snowCache[0];
		 	  bit.GetComponent<ParticleControl>().reset();
		 	 snowCache.RemoveAt(0);

		 }else{

		 if(val == 0){
			 bit = Instantiate(snowPart1PF) as GameObject;
		 }else{
			 bit = Instantiate(snowPart2PF) as GameObject;
		 		}
		 	}

		return bit;

	}

	/// <summary>
	/// Each call adds 0.3 up to a cap of 4, so from 1.5 speed hits the cap on the ninth call. It
	/// also makes the next speed-up need 10 more speedUp calls and re-enables speedUp.
	/// </summary>
	public void applyAccel(){

		speed+=0.3f;
		_accel = 0;
		_accelLimit+=10;

	if(speed > 4){
			speed = 4;
	}
		_speedUpAvail = true;
	}


	/// <summary>
	/// Ignored while a speed change is pending. The change needs more than _accelLimit calls and a
	/// score of at least 10; otherwise counting continues.
	/// </summary>
	public void speedUp(){

	  if(!_speedUpAvail)
	    return;

		_accel+=1;


	  if(_accel > _accelLimit){
	      if(score>9){
	        _changeSpeed = true;
	        _speedUpAvail =  false;
	      }
	  }

	}


	void reduceGap (){
	 // Rounding to two decimals stops float drift, so 2.5 becomes exactly 2.48, then 2.46.
	 _obsticalGap= Utils.roundToDecimalPlace(_obsticalGap - 0.02f,2);
		if(_obsticalGap < 2 )
			_obsticalGap = 2;
	}

	void createObstical (){
        if(state == GAME_OVER)
          return;

		 // The speed-change pattern replaces this spawn only while the player is alive. The flag
		 // is cleared either way, and speedUp stays locked until applyAccel.
		 if(_changeSpeed){
			 _changeSpeed = false;
			 if(_player != null && !_player.GetComponent<PlayerControl>().isDead){
				 createBallObstical();
				 createGroupOfCoins(4,4); // total,dist away
				 _obsticalCoolDown +=3;
			 return;

		 	}
		}

		// Fixed openers: score 0 always gives the small obstacle ObSmallPF1 (see
		// getSmallObstical), and score 1 gives a tree.
		if(score == 0)	{
			createRock();
			return;
		}
		if(score == 1)	{
		  createTree();
			return;
		}
	  // These are checked on every spawn, so while the score stays at a multiple of 11 or 5, each
	  // spawn repeats the looper or slider. 55 gives a looper because 11 is tested first.
	  if(score % 11 == 0){
      createLooper();
      return;
	  }

	  if(score % 5 == 0){
	    if(Utils.randomPosOrNeg() > 0){
	     createBird(false,false,false);
	    }
      createSlider();
      return;

	 }

     // A coin is queued when a draw from Utils.randomDistribution(1,10,1) falls below _coinFreq;
     // the longer without a coin, the higher that threshold.
     if(!_coinAvail){ // only do this check if a coin isn't already out

        if(_coinFreq > 8)
          _coinFreq = 8;

          if(Utils.randomDistribution(1,10,1) < _coinFreq){
          _coinAvail = true;
          _coinFreq = 0;
          }
      }
			// Random.Range excludes maxVal. With numBallsJumped 0, ri is 0..4, and a repeat
			// becomes 5. With 2, ri is 4..8, and a repeat becomes 9. Values above 11 reach the
			// final else.
			int maxVal = 5+numBallsJumped*2;
			int minVal = numBallsJumped*2;
			int ri = Random .Range(minVal,maxVal);
			if(_lastRI == ri){
				ri = maxVal;
			}

			_lastRI = ri;

			if(ri == 0)	{
				createRock();
				if(_coinAvail){
				  createCoin(_altObStart);
				}
				}

			else if(ri == 1)	{
			  createTree();

			  if(_coinAvail){
			    createCoin(_altObStart);
			  }
			}

		else if (ri == 2) {
			createBird (false, false, true);
			// Birds alone need less room, so the next spawn comes a second sooner.
			_obsticalCoolDown -= 1;
			if (_coinAvail) {
				createGroupOfCoins (3, 0);
			}

		}

		else if (ri == 3) {
			// Coins use the same spacing as the rocks but start 0.52 ahead, so each sits just in
			// front of a rock. RoundToInt rounds halves to even. At speed 2 there are 4 rocks and
			// 4 coins, and each call adds 2 s of cooldown.
			createLineOfRocks (Mathf.RoundToInt (speed * 2));
			if (_coinAvail) {
				createLineOfCoins (Mathf.RoundToInt (speed * 2));
			}
		}
		else if (ri == 4) {
			//2 conscuative patterns for variation
			Instantiate (getSmallObstical (), _obStart, Quaternion.identity);
			// The small obstacle spawns at _obStart and the big one 0.5 further back along the
			// slope at _altObStart.
			Instantiate (getBigObstical (), _altObStart, Quaternion.identity);
			}

		else if(ri == 5){
	      //check that spacing is enough ... large spacing is spd/2
	      //random size obsticals
	      Vector3 temp = _altObStart;
	      // The second tree is pushed back by the current speed, and the cooldown grows by the
	      // same amount so the pair fits. The coin sits 0.5 behind _altObStart, between the trees.
	      float pushBackDist = speed;

	      temp.x -= pushBackDist;
	      temp.y -= slopeRatio*pushBackDist;
	      Instantiate(getBigObstical(),_obStart,Quaternion.identity);
	      createBird(true,true); // force high, push back
	      Vector3 temp2 = _altObStart;
	      temp2.x -= 0.5f;
	      temp2.y -= slopeRatio*0.5f;
	     if(_coinAvail){
	      createCoin(temp2);
	     }
	      Instantiate(getBigObstical(),temp,Quaternion.identity);
	      _obsticalCoolDown += speed;

	    }else if(ri == 6){
	      //large set of trees - using trees from here on in as they are quicker than rocks/beavers
	     // large size set of obsticals

	    createLineOfTrees(Mathf.RoundToInt(speed*2));
	    // The coins sit 1.0 behind each tree except the last, one per gap, because the trees are
	    // spaced speed+0.4 apart.
	    if(_coinAvail){
      // create line of coins and maneouver them inside gaps
      createLineOfCoinsInTrees(Mathf.RoundToInt(speed*2)-1);
	    }

	    }else if(ri == 7){
	      // change to large number of rocks instead on spd :)
	      createBird();
	      // Rocks packed 0.4 apart; at speed 2 this gives round(3) = 3 rocks.
	      createGroupOfRocks(Mathf.RoundToInt(speed*1.5f));

	    }else if(ri == 8){
	      // 2 conscuative patterns for variation COMBO
	      createBird(false,false,true);
	      // A bird that may fly off, plus a big and a small obstacle; any queued coin goes 0.5
	      // further back than the small one.
	      Instantiate(getBigObstical(),_obStart,Quaternion.identity);
	      Instantiate(getSmallObstical(),_altObStart,Quaternion.identity);
	      Vector3 temp = _altObStart;
	      float pushBackDist = 0.5f;
	      temp.x -= pushBackDist;
	      temp.y -= slopeRatio*pushBackDist;

	     if(_coinAvail){
	      createCoin(temp);
	     }
	    }else if(ri == 9){

	      createGroupOfCoins(3,0);
	    }else if(ri == 10){

	      //higher rez than rocks so useful to create larger groups
	      createGroupOfTrees(Mathf.RoundToInt(speed*1.15f));
	    }else if(ri == 11){

	      //mixture of coin lines and small hazards
	      createMixedLine(Mathf.RoundToInt(speed*1.5f));
	    }else{
	      // Fallback for ri of 12 or more, reached once numBallsJumped widens the window.
	      createBird(false,false,true);
	      createMixedLine(Mathf.RoundToInt(speed*2f));
	    }

		}


	/// <summary>
	/// Random.Range(1,5) gives 1..4. For scores 0..2 the score also forces an earlier branch, so
	/// score 0 always yields ObSmallPF1.
	/// </summary>
	Object getSmallObstical (){
		int val = Random.Range(1,5);
		if(val == 1 || score == 0){
			return ObSmallPF1;
		} else if(val == 2 || score == 1){
			return ObSmallPF2;
		} else if(val == 3 || score == 2){
			return ObSmallPF3;
		}else{
		  return ObBeaverPF;
		}

	}

	Object getBigObstical(){
			// 50/50 between the two big prefabs.
			int val = Random.Range(1,3);
			if(val == 1){
				return ObBigPF1;
			}else{
				return ObBigPF2;
			}

	}

	Object getLoopingObstical(){
		return ObLooper1;

	}

	Object getSlidingObstical (){

		int val = Random.Range(1,3);
			if(val == 1){
				return ObSlider1;
			}else{
				return ObSlider2;
			}

	}



	/// <summary>
	/// pushBack moves only x, by speed*2 - numBallsJumped*0.5: 4 at speed 2 with no jumps. A bird
	/// that will fly away never gets the 0.5 height raise; otherwise forceHigh or a coin flip
	/// raises it.
	/// </summary>
	public void createBird (bool forceHigh = false, bool pushBack = false, bool canFlyAway = false){

		Vector3 pos = _birdStart;

		bool birdWillFly = false;

		if(pushBack){
		  float pushBackDist = speed*2 - numBallsJumped*0.5f;
		   pos.x -= pushBackDist;
		}

		if(canFlyAway && Utils.randomPosOrNeg() > 0){
		  birdWillFly = true;
		}

		if(!birdWillFly){

		if(forceHigh || Utils.randomPosOrNeg()>0){

		   pos.y+=0.5f;

		  }

		}

		GameObject bird = Instantiate(ObBird1) as GameObject;
		bird.transform.position = pos;

		if(birdWillFly){
		  bird.GetComponent<BirdControl>().flyAway();
		}


	}

	public void createSlider (){

		// The slide speed trails the world speed by 0.5, and one extra second of cooldown gives it
		// room.
		GameObject ob = Instantiate(getSlidingObstical(),_altObStart,Quaternion.identity) as GameObject;
		ob.GetComponent<ObsticalBasic>().setSlideSpeed(speed-0.5f);
		_obsticalCoolDown+=1;

	}

	public void createLooper(){



	    GameObject ob = Instantiate(getLoopingObstical (),_obStart,Quaternion.identity) as GameObject;

	    // The cooldown grows by 2.1 s per loop, so 2 loops add 4.2 s.
	    int loops = 2;
	    ob.GetComponent<ObsticalBasic>().setLoops(loops);

	      // both these vals have been found through trial and error
	    _obsticalCoolDown+=loops*2.1f;

	 }

	void createBallObstical (){

		// Placed 2 units further back along the slope than _obStart, with a warning object spawned
		// alongside.
		GameObject ob = Instantiate(BallObsticalPF) as GameObject;
		Vector3 tempPos= _obStart;
		tempPos.x = _obStart.x - 2;
		tempPos.y = _obStart.y-slopeRatio*2;
		ob.transform.position = tempPos;
		Instantiate(warningPF);

	}


	public void createRock(){

		Instantiate(getSmallObstical(),_obStart,Quaternion.identity);
	}

	public void createBeaver (){
		Instantiate(ObBeaverPF,_obStart,Quaternion.identity);

	}

	public void createTree(){
		Instantiate(getBigObstical(),_obStart,Quaternion.identity);
	}


	/// <summary>
	/// Coins run back along the slope from pushBackDist in 0.4 steps; (4,4) gives offsets 4, 4.4,
	/// 4.8 and 5.2. This clears the queued coin and restarts the pitch cycle, even when called
	/// without a queued coin.
	/// </summary>
	void createGroupOfCoins(int total, float pushBackDist = 0 ){
	 _coinAvail = false;
	 _coinPitch = 1;
	 Vector3 pos = new Vector3(0,0,0);
	 for(int i = 0; i<total;i++){
	 float dist = pushBackDist + i*0.4f;
	 pos.x = _obStart.x - dist;
	 pos.y = _obStart.y - slopeRatio*dist;
	 Instantiate(CoinPF,pos,Quaternion.identity);
	 }
	}

	void createLineOfCoins(int total){
	  _coinAvail = false;

	 Vector3 pos = new Vector3(0,0,0);
	 for(int i = 0; i<total;i++){
	 // The first coin is 0.52 to the right of _obStart; later ones follow every speed*0.5+0.4.
	 float dist = -0.52f+(speed*0.5f + 0.4f)*i;
	 pos.x = _obStart.x - dist;
	 pos.y = _obStart.y - slopeRatio*dist;
	 Instantiate(CoinPF,pos,Quaternion.identity);
	 }
	 _obsticalCoolDown += total*0.5f;
	}

	void createLineOfCoinsInTrees(int total){
	  _coinAvail = false;
	 Vector3 pos = new Vector3(0,0,0);
	 for(int i = 0; i<total;i++){
	 float dist = 1.0f+(speed + 0.4f)*i;
	 pos.x = _obStart.x - dist;
	 pos.y = _obStart.y - slopeRatio*dist;
	 Instantiate(CoinPF,pos,Quaternion.identity);
	 }
	 _obsticalCoolDown += total*0.5f;
	}

	/// <summary>
	/// Every coin spawn clears _coinAvail, so a queued coin appears only once.
	/// </summary>
	void createCoin (Vector3 pos){
	  _coinAvail = false;
	  GameObject coin = Instantiate(CoinPF) as GameObject;
    coin.transform.position = pos;
	}


	/// <summary>
	/// Same animation as coinCollected, but no sound and no coin count.
	/// </summary>
	public void createCoinCollectedAnim(Vector3 pos){
	 GameObject coin = Instantiate(CoinCollectAnimPF) as GameObject;
    coin.transform.position = pos;

	}

	void createLineOfRocks (int total){
	 Vector3 pos = new Vector3(0,0,0);
	 for(int i = 0; i<total;i++){
	 float dist = (speed*0.5f + 0.4f)*i;
	 pos.x = _obStart.x - dist;
	 pos.y = _obStart.y - slopeRatio*dist;
	   // Only the last rock in the line can become a big obstacle, one time in three.
	   if(i == total-1){
	     if(Random.Range(0,3) == 0){
	      Instantiate(getBigObstical(),pos,Quaternion.identity);
	     }else{
  	   Instantiate(getSmallObstical(),pos,Quaternion.identity);
	     }
	   }else{
	 Instantiate(getSmallObstical(),pos,Quaternion.identity);
	   }
	 }
	 _obsticalCoolDown += total*0.5f;

	}

	void createGroupOfRocks (int total){

	 Vector3 pos = new Vector3(0,0,0);
	 for(int i = 0; i<total;i++){
	 float dist = (i*0.4f);
	 pos.x = _obStart.x - dist;
	 pos.y = _obStart.y - slopeRatio*dist;
	 Instantiate(getSmallObstical(),pos,Quaternion.identity);
	 }

	}

	void createLineOfTrees(int total){
	 Vector3 pos = new Vector3(0,0,0);
	 for(int i = 0; i<total;i++){
	 // Trees are spaced speed+0.4 apart, wider than rocks. Each tree adds 0.75 s of cooldown.
	 float dist = (speed + 0.4f)*i;
	 pos.x = _obStart.x - dist;
	 pos.y = _obStart.y - slopeRatio*dist;
	 Instantiate(getBigObstical(),pos,Quaternion.identity);
	 }
	 _obsticalCoolDown += total*0.75f;
	}

	void createGroupOfTrees(int total){

	 Vector3 pos = new Vector3(0,0,0);
	 for(int i = 0; i<total;i++){
	 // A tight cluster 0.32 apart, adding no cooldown.
	 float dist = (i*0.32f);
	 pos.x = _obStart.x - dist;
	 pos.y = _obStart.y - slopeRatio*dist;
	 Instantiate(getBigObstical(),pos,Quaternion.identity);
	 }

	}

	void createMixedLine (int total){
	 Vector3 pos = new Vector3(0,0,0);
	 for(int i = 0; i<total;i++){
	 float dist = (speed*0.5f + 0.4f)*i;
	 pos.x = _obStart.x - dist;
	 pos.y = _obStart.y - slopeRatio*dist;
	  // Each slot is big or small on a coin flip, spaced like the rock line.
	  if(Utils.randomPosOrNeg() > 0){
	      Instantiate(getBigObstical(),pos,Quaternion.identity);
	     }else{
  	   Instantiate(getSmallObstical(),pos,Quaternion.identity);
	     }
	 }

	 _obsticalCoolDown += total*0.75f;

	}


	// creation methods

	void addBall (){

		// The ball is reused if it still exists. A ball destroyed by quitGame compares equal to
		// null under Unity's rules, so a new one is created.
		if(_ball == null)
			_ball = Instantiate(ballPF) as GameObject;			//add the snow ball
		Vector3 point = ballStart;			//set a point outside screen for game start
		// Off the right edge by 0.4 and raised by the same distance times slopeRatio, so the ball
		// starts on the hill line up the slope.
		float offset = edgeRight+0.4f;		//set point outside right of screen
		point.x +=offset;
		point.y += offset*slopeRatio;
		_ball.transform.position = point;

	}

	public void addPlayer (){

		// ROLL_IN keeps obstacles off until startGameplay switches to IN_GAME. An existing bear is
		// moved back and re-initialised instead of recreated.
		state = ROLL_IN;
		_sdc.resetDisplay();


		 if(_player != null){

		   	_player.transform.position = _playerStart;
		   	_player.transform.rotation =  Quaternion.identity;
		   	PlayerControl pC = _player.GetComponent<PlayerControl>();

		   	if(pC != null){
		   		pC.init();
		   		}

		}else{
   		_player = Instantiate (playerPF, _playerStart, Quaternion.identity) as GameObject;

		}
	}

	public GameObject GetPlayer(){
	  return _player;
	}

	public void addHelp (){

		// Shown while either single or double help is still pending.
		if(!singleHelpDone || !doubleHelpDone){

		_help= Instantiate(helpPF,new Vector3(-1f,0,0),Quaternion.identity) as GameObject;
		isHelping = true;
		}
	}


	public void removeHelp (){
		Destroy(_help);
		isHelping = false;
	}

	public void startGameplay (){
		state = IN_GAME;
		// Finds the bear by the Player tag instead of using _player.
		GameObject player =  GameObject.FindWithTag("Player");
		player.GetComponent<PlayerControl>().gameStarted(_playerStart);
		_sdc.fadeIn();
		_sdc.displayInt(score);
		loadAdInMemory();

	}

	public void addToScore (int val){
		// Points outside IN_GAME are dropped. The high-score popup fires once per round, and only
		// when a previous high score above 0 exists.
		if(state != IN_GAME)
			return;

		score += val;

		_sdc.displayInt(score);
		if(!newHighScore){
			if(scoreHigh>0){
			  if(score>scoreHigh){
			   newHighScore = true;
			    addNewHighScoreAnim();
			  }
			}
		}
	}

	public void addFeetAnim(float bearY){
	  // Starts at the obstacle line's x and shifts left by how far the bear is above the screen
	  // bottom. The y is taken 0.2 above the obstacle line (-0.68 vs -0.88). A bear 1.5 above the
	  // bottom puts the feet 1.5 further back.
	  float xStart = edgeLeft + _leftBuffer;
      float y = bearY - edgeBtm;
       if (y > 0) {
        xStart -= y;
      }
    float yPos = xStart*slopeRatio-0.68f;
	  Vector3 feetPos = new Vector3(xStart,yPos,0);

	  Instantiate(feetAnimPF,feetPos,Quaternion.identity);
	}

	void addNewHighScoreAnim (){

		GameObject animText = Instantiate(newHighScorePopUpPF,new Vector3(-1,0.5f,0),Quaternion.identity) as GameObject;
		SoundManager.PlaySFX(SoundManager.SFXTypes.highscore);
	}


	public void achievementAnim (string txt){
  }

	// COINS

	public void coinCollected(Vector3 pos){

	 // Pitch steps 1, 2, 3, 4, then back to 1. The coin total is only saved to SaveData in
	 // gameOver.
	 GameObject coin = Instantiate(CoinCollectAnimPF) as GameObject;
	 coin.transform.position = pos;
	 if(_coinPitch == 1){
		SoundManager.PlaySFX(SoundManager.SFXTypes.coin_collect_1, 0.6f);
	 }else if(_coinPitch == 2){
		SoundManager.PlaySFX(SoundManager.SFXTypes.coin_collect_2, 0.6f);
	 }else if(_coinPitch == 3){
		SoundManager.PlaySFX(SoundManager.SFXTypes.coin_collect_3, 0.6f);
	 }else{
		SoundManager.PlaySFX(SoundManager.SFXTypes.coin_collect_4, 0.6f);
	 }

	 _coinPitch ++;
	 if(_coinPitch > 4){
	  _coinPitch = 1;
	 }

	 coins++;

	}

	public void gameOver (){

       // Guards against repeat calls, so the score is saved and submitted once per round.
       if(state == GAME_OVER)
       return;

		state = GAME_OVER;

		if(score > scoreHigh){ // save highscore
			scoreHigh = score;
			SaveData.saveHighScore(score);
			Achievements.scoreHandler(score);
			Achievements.saveGrindNumbers();

		}

		SaveData.saveCoins(coins);


	    // Default leaderboard ID for platforms that are neither iOS nor Android.
	    string leaderboardID = "webID";

	  if( GameSettings.getPlatform() == GameSettings.PlatformTypes.ios ){
	  		leaderboardID = GameSettings.IOS_LEADERBOARD;

	  }else if(GameSettings.getPlatform() == GameSettings.PlatformTypes.android){
	  		leaderboardID = GameSettings.GOOGLE_LEADERBOARD;
	  }

	    RalnozoUtils.SubmitScore(leaderboardID,score);

		// State is already GAME_OVER, so addMenu skips hideScore and the score fades out instead.
		_sdc.fadeOut();
		addMenu (true);
		AdsManager.instance.EndOfGame();
		AnalyticsManager.gameOver(score);


	}

	public void quitGame(){
		// Meant to be called while paused, so this toggle unpauses and restores time scale and
		// music before the ball is destroyed.
		pauseToggle ();
		speed = 0;
		_accel = 0;
		Destroy(GameObject.FindWithTag("Ball"));
		Achievements.resetGrindNumbers();
		addMenu(false);

	}

	public void restartGame(){
		Achievements.resetGrindNumbers();
		// pauseToggle unpauses, and addPlayer then sets ROLL_IN, so the GAME_OVER state set here
		// lasts only within this call.
		state = GAME_OVER;
		pauseToggle ();
		resetVars();
		addBall();
		addPlayer();
		_sdc.hideScore();
	}

	public void addMenu (bool slideIn){

		// Forces GAME_OVER so obstacle spawning and speed growth stop behind the menu.
		if(state != GAME_OVER){
			state = GAME_OVER;
			_sdc.hideScore();
		}

		GameObject newMenu = Instantiate(menuPF) as GameObject;
		newMenu.GetComponent<MenuControl>().slideIn = slideIn;

	}

	void addPauseMenu (){

		GameObject newMenu = Instantiate(pausePF) as GameObject;
		_pauseMenu = newMenu;
		Vector3 pos = new Vector3(0,-0.4f,0);
		newMenu.transform.position = pos;

	}

	public void pauseToggle (){
		// Pausing saves the music position into startTime and freezes time; unpausing restarts the
		// rolling loop with speed-1 and resumes music from that saved position.
		isPaused = !isPaused;

		if(isPaused){
		  SoundManager.stopLoopingSFX(SoundManager.SFXTypes.rolling_loop);
			startTime = SoundManager.GetMusicTime();
			SoundManager.stopMusic();
			Time.timeScale = 0;
			addPauseMenu();

		}else{
			SoundManager.PlaySFX(SoundManager.SFXTypes.rolling_loop,speed-1,1f,true);
			Destroy(_pauseMenu);
			Time.timeScale = 1;
			SoundManager.PlayMusic(SoundManager.SoundMusicTypes.mainTrack, 1f,startTime);
		}
	}

	public void playRoarSFX(){
		// Each bear index picks its own clip; an index with no matching clip plays nothing.
		if(bearType == BEAR_NORM){
		    SoundManager.PlaySFX(SoundManager.SFXTypes.bear_whoa, 1f);
		  }else if(bearType == BEAR_BARE){
	      SoundManager.PlaySFX(SoundManager.SFXTypes.bare_roar, 1f);
	    }else if(bearType == BEAR_GUMMY){

	    }else if(bearType == BEAR_GRIZZLY){
	      SoundManager.PlaySFX(SoundManager.SFXTypes.grizzly_roar, 1f);
	    }else if(bearType == BEAR_KUALA){
	      SoundManager.PlaySFX(SoundManager.SFXTypes.kuala_roar, 1f);
	    }else if(bearType == BEAR_PANDA){
	      SoundManager.PlaySFX(SoundManager.SFXTypes.panda_roar, 1f);
	    }else if(bearType == BEAR_TEDDY){
	      SoundManager.PlaySFX(SoundManager.SFXTypes.teddy_roar, 1f);
	    }
	}

	/// <summary>
	/// Die, fly and fly-back sounds get a varied pitch from Utils.varyPitch per call.
	/// </summary>
	public void playBearDieSFX(){
	  if(bearType == BEAR_NORM){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.bear_die_groan, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_BARE){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.bare_hit_3, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_GUMMY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.gummy_hit_3, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_GRIZZLY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.grizzly_hit_3, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_KUALA){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.kuala_hit_3, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_PANDA){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.panda_hit_3, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_TEDDY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.teddy_hit_3, 1f, Utils.varyPitch(), false, false);

  	 }

	}

	public void playBearFlySFX(){

	  if(bearType == BEAR_NORM){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.bear_fly, 0.8f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_BARE){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.bare_hit_1, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_GUMMY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.gummy_hit_1, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_GRIZZLY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.grizzly_hit_1, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_KUALA){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.kuala_hit_1, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_PANDA){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.panda_hit_1, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_TEDDY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.teddy_hit_2, 1f, Utils.varyPitch(), false, false);

  	 }
	}

	public void playBearFlyBackSFX(){

	  if(bearType == BEAR_NORM){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.bear_fly, 0.8f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_BARE){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.bare_hit_2, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_GUMMY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.gummy_hit_2, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_GRIZZLY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.grizzly_hit_2, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_KUALA){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.kuala_hit_2, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_PANDA){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.panda_hit_2, 1f, Utils.varyPitch(), false, false);
	   }else if(bearType == BEAR_TEDDY){
  	   SoundManager.PlaySFX(SoundManager.SFXTypes.teddy_hit_1, 1f, Utils.varyPitch(), false, false);
  	 }
	}

	////SHOP INTEGRATION START

	public void showShop(){
		// Saves the current bear so setBearType can revert it if the shop closes without a change.
		lastBearType = bearType;
		_prevState = state;
		state = SHOP;

		Instantiate (shopPF);
	}

	public void hideShop(){
		state = _prevState;
	}


	/// <summary>
	/// Wraps over indexes 0..6 (BEAR_NORM..BEAR_BARE) and only returns the value; bearType is
	/// unchanged.
	/// </summary>
	public static int getNextBearType(){
	  int val = bearType;
		val++;
		if(val>BEAR_BARE)
		  val = BEAR_NORM;

		return val;
	}

	public static int getPrevBearType(){
	  int val = bearType;
		val--;
		if(val<BEAR_NORM)
		  val = BEAR_BARE;

		return val;
	}

	public void addSparkles(){

	  int sparkles = 3;
	  // Uses this controller's transform. x is set outright from 0, not from transform.x. y steps
	  // down from +0.08 by 0.1 each time, so the three sparkles land at -0.02, -0.12 and -0.22
	  // relative to the transform.
	  Vector3 pos = transform.position;
	  pos.y+=0.08f;
	  float dist = 0.1f;
	  for(int i = 0;i<sparkles;i++){
	    GameObject spark = Instantiate(SparklePF) as GameObject;
	    pos.x = dist * Utils.randomDistribution(-2,2,1) * 0.25f;
	    pos.y-=0.1f;
	    spark.transform.position = pos;
	  }
	}
	////SHOP INTEGRATION END

	////CREDITS START
	public void showCredits(){
	  // Shares _prevState with shop and scores; hideCredits restores it.
	  _prevState = state;
	  state = CREDITS;
	  Instantiate(creditsPF);
	}

	public void hideCredits(){
	  state = _prevState;
	}


	//// CREDITS END

	////SCORES START
  public void openScores(){
    // Same single-slot restore as the shop and credits.
    _prevState = state;
    state = SCORES;
    Instantiate(scoresPF);
  }

  public void hideScores(){
    state = _prevState;
  }

  ////SCORES END

  public void shakeScreen(){
  _cc.shakeCamera();
  }

/// <summary>
/// Closes the application directly, without saving anything.
/// </summary>
public void ExternalQuit(){
	Application.Quit();
}

}
