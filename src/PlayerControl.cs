/*
 * Controls the bear that rides the ball. Start finds the game controller, cog, ball and display
 * components, takes the spawn height as the floor, then calls init to reset state. Each frame,
 * Update does one of three things: during roll-in it follows the ball, once the display state
 * reaches TREE or higher it runs a death animation, and otherwise it reads input and times the
 * scared pose. It then refreshes the animation. FixedUpdate applies jump physics only while the
 * game is in play and the bear is alive. Obstacle triggers and ballHitBall set a death state,
 * which moves control from movementManager to deadManager.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	private CogControl _cc;
	private GameController _gc;
	private BearDisplay _bd;
	private GameObject _ball;
	private BallControl _bc;
	/// <summary>
	/// Distance from the ball centre used to place the bear. Start scales it by 0.9 for the rock
	/// ease-down, and getBallRadius rescales it by 1.35 for orbiting.
	/// </summary>
	private float _ballRadius;


	private bool _mouseDown;
	/// <summary>
	/// Cleared when a jump is used and set again only on release, so one held press cannot trigger
	/// a second jump.
	/// </summary>
	private bool _mouseAvail;
	private bool _onGround;
	/// <summary>
	/// Current floor height. It drops below GROUND_Y, the spawn height, only while the ball is
	/// swapping.
	/// </summary>
	private float _ground;
	private float GROUND_Y;
	private Vector2 _startPos;
	private Vector2 _nextPos;
	private float _vx;
	private float _vy;
	/// <summary>
	/// Upward impulse added to _vy on each physics step; it shrinks by _jumpDecay per second until
	/// it reaches zero.
	/// </summary>
	private float _forceUp;
	private bool _jumped;
	private bool _doubleJumped;
	public  static bool isScared;
	private float _scaredTime;

	//animation states
	public static int RUN 		= 0; 
	/// <summary>
	/// States below TREE are live states: they are driven by movementManager and chosen by
	/// displayManager.
	/// </summary>
	public static int JUMP 		= 1;
	public static int FALL 		= 2;
	public static int DOUBLE 	= 3;
	
	/// <summary>
	/// TREE and above are death states. Update, FixedUpdate and displayManager split on "&lt; TREE"
	/// and "&gt;= TREE", so any new live state must stay below 4.
	/// </summary>
	public static int TREE 		= 4;
	public static int ROCK 		= 5;
	public static int BIRD 		= 6;
	public static int DEAD 		= 7;
	
	/// <summary>
	/// State from the previous frame, so that setAnim is called only when the state changes.
	/// </summary>
	private int _lastState;
	private int _displayState;
	
	public bool isDead;
	public bool isDormant;
	private float _angle;
	/// <summary>
	/// Orbit speed in degrees per second, captured from the game speed at the moment of death.
	/// </summary>
	private float _localspeed;

	private bool _screenGrabbed;

	private float spring = 1.3f;
	private float _jumpDecay = 25;
	private float gravity = 9;

	// Use this for initialization
	void Start () {
		// These lookups must finish before init, which uses _bd and _gc.
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_cc = GameObject.FindWithTag("Cog").GetComponent<CogControl>();

		_ball = GameObject.FindWithTag("Ball");
		_bc = _ball.GetComponent<BallControl>();
		_ballRadius = _bc.radius;
		// A radius of 1.0 gives 0.9, so the bear eases down to just inside the ball's top edge.
		_ballRadius = Utils.roundToDecimalPlace(_ballRadius*0.9f, 2);

		_bd = gameObject.GetComponent<BearDisplay>();
		_startPos = new Vector2(transform.position.x, transform.position.y);
		// The bear must be spawned standing on the floor, because this height becomes the
		// permanent ground level.
		GROUND_Y = _ground = _startPos.y;
		init();
	}

	/// <summary>
	/// Resets the bear to alive, grounded and running at the spawn point. isScared starts true, so
	/// Update's timer ends the scared pose after 2 seconds.
	/// </summary>
	public void init() {
		isDead = false;
		isScared = true;
		_scaredTime = 0;
		_mouseDown = false;
		_mouseAvail = true;
		_onGround = true;
		_jumped = false;
		_doubleJumped = false;
		_nextPos = new Vector2(_startPos.x, _startPos.y);
		_vx = 0;
		_vy = 0;
		isDormant = false;
		
		_displayState = RUN;
		_bd.setAnim(RUN, _gc.speed);
		
		_gc.numBallsJumped = 0;
	}

	/// <summary>
	/// Ends the scared pose immediately and moves the bear to the given position.
	/// </summary>
	public void gameStarted(Vector3 pos) {
		isScared = false;
		_scaredTime = 0;
		_displayState = RUN;
		transform.position = pos;
		_bd.setAnim(_displayState, _gc.speed);
	}

	void stopScaredAnim() {
		isScared = false;
		_scaredTime = 0;
		_displayState = RUN;
		_bd.setAnim(_displayState, _gc.speed);
	}
	
	// Update is called once per frame
	void Update () {
		//if ball is gone then remove this
		if(_ball == null) {
			// If the ball no longer exists, the bear has nothing to ride and removes itself.
			removePlayer();
			return;
		}
		//whare are we?
		if(_gc.state == _gc.ROLL_IN) {
			// During roll-in no physics or input runs; the bear is simply pinned to the ball.
			rollInManager();
		} else {
			if(_displayState >= TREE) {
				deadManager();
			} else {
				inputManager();
				// The timer keeps counting once started, even after isScared is cleared, until
				// stopScaredAnim resets both.
				if(isScared || _scaredTime > 0) {
					_scaredTime += Time.deltaTime;
					if(_scaredTime > 2) {
						stopScaredAnim();
					}
				}
			}
			displayManager();
		}
	}

	/// <summary>
	/// Physics runs only in play; death motion runs per frame in deadManager instead.
	/// </summary>
	void FixedUpdate() {
		if(_gc.state != _gc.IN_GAME) {
			return;
		}
		if(_displayState < TREE) {
			movementManager();
		}
	}

	//-----------------------------------------

	void rollInManager() {
		Vector3 pos = _ball.transform.position;
		// Fixed offset that seats the bear on top of the ball.
		pos.y += 0.68f;
		transform.position = pos;
	}

	/// <summary>
	/// Chooses the animation from the ground and jump flags. Running plays at game speed and a
	/// double jump at 1.5; other states use 1. If the bear is airborne without having jumped, the
	/// state is left unchanged.
	/// </summary>
	void displayManager() {
		float speed = 1;
		if(_displayState < TREE) {
			if(_onGround == true) {
				_displayState = RUN;
				speed = _gc.speed;
			} else {
				if(_doubleJumped == true) {
					// The double-jump animation plays once, then switches to falling.
					if (_bd.animOver) {
						_displayState = FALL;
					} else {
						_displayState = DOUBLE;
						speed = 1.5f;
					}
				} else if(_jumped == true) {
					if(_vy < 0) {
						_displayState = FALL;
					} else {
						_displayState = JUMP;
					}
				}
			}
		}

		if(_lastState != _displayState) {
			_bd.setAnim(_displayState, speed);
		}
		_lastState = _displayState;
	}

	/// <summary>
	/// Touch and the space key both feed _mouseDown. Releasing either one sets _mouseAvail again,
	/// re-arming the next jump.
	/// </summary>
	void inputManager() {
		if(_gc.isPaused == true) {
			_jumped = false;
			return;
		}
		if(_cc.isOver == true) {
			return;
		}

		if(InputHandler.touchDown == true) {
			_mouseDown = true;
		}
		// With no touch, this check clears _mouseDown every frame, so a space press leaves it true
		// only until the next Update.
		if(InputHandler.touchDown == false) {
			_mouseDown = false;
			_mouseAvail = true;
		}

		if(Input.GetKeyDown("space")) {
			_mouseDown = true;
		} else if(Input.GetKeyUp ("space")) {
			_mouseDown = false;
			_mouseAvail = true;
		}
	}

	/// <summary>
	/// Runs in order: jump or double jump, gravity, the floor shift while swapping, the decaying
	/// impulse, then a clamp to the floor that detects landing.
	/// </summary>
	void movementManager() {
		_nextPos.y = transform.position.y;
		if(_onGround == false) {
			if(_mouseDown == true && _mouseAvail == true && _doubleJumped == false) {
				_forceUp = spring;
				_doubleJumped = true;
				_mouseAvail = false;
				SoundManager.PlaySFX(SoundManager.SFXTypes.double_jump, 0.6f, Utils.varyPitch(), false, false);
				// Vertical speed is zeroed so the second impulse is not cancelled by the fall
				// speed already built up.
				_vy = 0;
			}
			_vy -= gravity * Time.deltaTime;
		} else {
			if(_mouseDown == true && _mouseAvail == true) {
				if(_jumped == false) {
					_forceUp = spring;
					_jumped = true;
					_mouseAvail = false;
					SoundManager.PlaySFX(SoundManager.SFXTypes.jump, 0.6f, Utils.varyPitch(), false, false);
				}
			} else {
				// On the ground with no fresh press, leftover speed and impulse are cleared so the
				// bear stays planted.
				_vy = 0;
				_forceUp = 0;
			}
		}

		if(_bc.isSwapping == true) {
			float bx = _ball.transform.position.x;
			// With GROUND_Y at -2 and ball x at -1, the floor becomes -2.5. Positive x is clamped
			// back to GROUND_Y, so the floor only ever lowers.
			_ground = GROUND_Y + (bx*0.5f);
			if(_ground > GROUND_Y) {
				_ground = GROUND_Y;
			}
		} else if(_ground != GROUND_Y) {
			_ground = GROUND_Y;
		}

		if(_forceUp > 0) {
			_vy += _forceUp;
			// With spring 1.3 and a 0.02 s step, the impulse goes 1.3, 0.8, 0.3, then turns
			// negative and is zeroed, adding 2.4 to _vy in total.
			_forceUp -= (_jumpDecay*Time.deltaTime);
		} else {
			_forceUp = 0;
		}
		_nextPos.y += _vy * Time.deltaTime;
		
		if(_nextPos.y <= _ground) {
			_nextPos.y = _ground;
			// These landing effects run once per touchdown: speedUp, flag resets and sounds, plus
			// a roar if the bear is scared.
			if(_onGround == false) {
				_gc.speedUp();
				_onGround = true;
				_jumped = false;
				_doubleJumped = false;
				_vy = 0;
				SoundManager.PlaySFX(SoundManager.SFXTypes.snow_land, 0.7f, 1, false, false);
				if(isScared == true) {
					_gc.playRoarSFX();
				}
			}
		} else if(_nextPos.y > _ground) {
			_onGround = false;
		}
		transform.position = _nextPos;
	}


	/// <summary>
	/// TREE flies left and BIRD flies right, each under half gravity, until passing the screen
	/// edge. That ends the game and destroys the bear. ROCK eases onto the ball, then orbits it
	/// once the animation ends.
	/// </summary>
	void deadManager() {
		_nextPos = transform.position;
		if(_displayState == TREE) {
			_vy -= (gravity*0.5f)*Time.deltaTime;
			_vx = _gc.speed*3;
			_nextPos.x -= _vx*Time.deltaTime;
			_nextPos.y += _vy*Time.deltaTime;
			if(_nextPos.x < _gc.edgeLeft) {
				_gc.gameOver();
				removePlayer();
			}
		} else if(_displayState == BIRD) {
			_vy -= gravity*(Time.deltaTime*0.5f);
			_vx = _gc.speed*2;
			_nextPos.x += _vx*Time.deltaTime;
			_nextPos.y += _vy*Time.deltaTime;
			if(_nextPos.x > _gc.edgeRight) {
				_gc.gameOver();
				removePlayer();
			}
		} else if(_displayState == ROCK) {
			if(_bd.animOver == true) {
				_nextPos = rotateWithBall();
				// isDormant makes sure gameOver and its sounds fire only on the first frame of
				// orbiting.
				if(isDormant == false) {
					_gc.gameOver();
					SoundManager.PlaySFX(SoundManager.SFXTypes.thud, 1, 1, false, false);
					_gc.playBearDieSFX();
				}
				isDormant = true;
			} else {
				Vector3 pos = transform.position;
				pos.y = Utils.easeFloatTo(pos.y, _ball.transform.position.y+_ballRadius, 0.1f);
				_nextPos = pos;
			}
		}
		transform.position = _nextPos;
	}


	/// <summary>
	/// The obstacle kind comes from the first four characters of the object's name, so obstacle
	/// names need at least four characters or Substring throws.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {
		Debug.Log("col.gameObject.tag "+col.gameObject.tag);
		// Once dead, the bear ignores later hits and coins too.
		if(isDead == true) {
			return;
		}
		if(col.gameObject.tag == "Obstical") {
			_gc.shakeScreen();
			string objName = col.gameObject.name.Substring(0,4);
			if(objName == "Tree") {
				_displayState = TREE;
				_vy = 0.2f;
				SoundManager.PlaySFX(SoundManager.SFXTypes.thud, 0.5f, Utils.varyPitch(), false, false);
				SoundManager.PlaySFX(SoundManager.SFXTypes.swing_big, 0.5f, Utils.varyPitch(), false, false);
				_gc.playBearFlySFX();
				beenKilled();
				AnalyticsManager.sendEvent( AnalyticsManager.CAT_GAMEPLAY , AnalyticsManager.WHAT_KILLED_THEM , "tree" );
			} else if(objName == "Rock") {
				_displayState = ROCK;
				getBallRadius();
				col.gameObject.GetComponent<ObsticalBasic>().hitPlayer();
				beenKilled();
				AnalyticsManager.sendEvent( AnalyticsManager.CAT_GAMEPLAY , AnalyticsManager.WHAT_KILLED_THEM , "rock" );
			} else if(objName == "Bird") {
				_displayState = BIRD;
				_vy = 1;
				SoundManager.PlaySFX(SoundManager.SFXTypes.thud, 0.5f, Utils.varyPitch(), false, false);
				SoundManager.PlaySFX(SoundManager.SFXTypes.swing_big, 0.5f, Utils.varyPitch(), false, false);
				_gc.playBearFlyBackSFX();
				Achievements.tripped(Achievements.id_TripBird);
				beenKilled();
				AnalyticsManager.sendEvent( AnalyticsManager.CAT_GAMEPLAY , AnalyticsManager.WHAT_KILLED_THEM , "bird" );
			} else if(objName == "Peng") {
				_displayState = ROCK;
				getBallRadius();
				col.gameObject.GetComponent<ObsticalBasic>().hitPlayer();
				Achievements.tripped(Achievements.id_TripPenguin);
				beenKilled();
				AnalyticsManager.sendEvent( AnalyticsManager.CAT_GAMEPLAY , AnalyticsManager.WHAT_KILLED_THEM , "penguin" );
			} else if(objName == "Beav") {
				// A beaver only harms the bear while it is not leaving.
				if(col.gameObject.GetComponent<ObsticalBasic>().exiting == false) {
					_displayState = ROCK;
					getBallRadius();
					col.gameObject.GetComponent<ObsticalBasic>().hitPlayer();
					beenKilled();
					AnalyticsManager.sendEvent( AnalyticsManager.CAT_GAMEPLAY , AnalyticsManager.WHAT_KILLED_THEM , "beaver" );
				}
			} else if(objName == "Moos") {
				_displayState = TREE;
				// The impulse goes straight into _vy, launching the bear upward before the TREE
				// flight pulls it down.
				_forceUp = 2;
				_vy += _forceUp;
				SoundManager.PlaySFX(SoundManager.SFXTypes.thud, 0.5f, Utils.varyPitch(), false, false);
				SoundManager.PlaySFX(SoundManager.SFXTypes.swing_big, 0.5f, Utils.varyPitch(), false, false);
				_gc.playBearFlySFX();
				beenKilled();
				AnalyticsManager.sendEvent( AnalyticsManager.CAT_GAMEPLAY , AnalyticsManager.WHAT_KILLED_THEM , "Moose" );
			} else if(objName == "Snow") {
				ObsticalBasic ob = col.gameObject.GetComponent<ObsticalBasic>();
				beenKilled();
				AnalyticsManager.sendEvent( AnalyticsManager.CAT_GAMEPLAY , AnalyticsManager.WHAT_KILLED_THEM , "snowman" );
				// A snowman whose getLoops is above zero launches the bear like a moose; otherwise
				// the bear slides as ROCK. hitPlayer is not called for snowmen.
				if(ob.getLoops() > 0) {
					_displayState = TREE;
					_forceUp = 2;
					_vy += _forceUp;
					SoundManager.PlaySFX(SoundManager.SFXTypes.thud, 0.5f, Utils.varyPitch(), false, false);
					SoundManager.PlaySFX(SoundManager.SFXTypes.swing_big, 0.5f, Utils.varyPitch(), false, false);
					_gc.playBearFlySFX();
				} else {
					_displayState = ROCK;
					getBallRadius();
					SoundManager.PlaySFX(SoundManager.SFXTypes.swing_small, 0.5f, Utils.varyPitch(), false, false);
					Achievements.tripped(Achievements.id_TripHat);
				}
			} else {
				// Any other obstacle name uses the tree fly-off.
				_displayState = TREE;
				beenKilled();
			}
		} else if(col.gameObject.tag == "Coin") {
			Vector3 cpos =  col.gameObject.transform.position;
			_gc.coinCollected(cpos);
			Destroy(col.gameObject);
		}
	}

	void beenKilled() {
		isDead = true;
		SoundManager.fadeMusic(0, 0.02f);
	}

	/// <summary>
	/// Called when balls collide. If the bear is airborne it survives and counts a jump, and the
	/// fifth jump exactly is passed as a level pass. If it is on the ground, it is launched like a
	/// moose hit.
	/// </summary>
	public void ballHitBall() {
		Camera.main.GetComponent<CameraControl>().bigImpactShake();
		if(_onGround == false) {
			isScared = true;
			_gc.numBallsJumped ++;
			bool passLvl = false;
			if(_gc.numBallsJumped == 5) {
				passLvl = true;
			}
			Achievements.ballJumpHandler(passLvl);
			return;
		}
		_displayState = TREE;
		_forceUp = 2;
		_vy += _forceUp;
		isDead = true;
		beenKilled();
		AnalyticsManager.sendEvent( AnalyticsManager.CAT_GAMEPLAY , AnalyticsManager.WHAT_KILLED_THEM , "snowball" );
		_gc.playBearFlySFX();
		Achievements.supermanHandler();
	}

	/// <summary>
	/// Must run before rotateWithBall, as it sets the orbit radius and speed. A radius of 1.0 gives
	/// 1.35, placing the bear outside the ball's surface.
	/// </summary>
	void getBallRadius() {
		_ballRadius = _ball.GetComponent<BallControl>().radius;
		_ballRadius = Utils.roundToDecimalPlace(_ballRadius*1.35f,2);
		_localspeed = _gc.speed*100;
	}

	Vector3 rotateWithBall() {
		_angle += _localspeed*Time.deltaTime;
		Vector3 pos = _ball.transform.position;
		// Adding 90 puts angle 0 directly above the centre: cos 90 = 0 and sin 90 = 1. The sprite
		// is turned by the same angle so it rolls with the ball.
		pos.x += Mathf.Cos(Utils.degreesToRads(_angle+90))*_ballRadius;
		pos.y += Mathf.Sin(Utils.degreesToRads(_angle+90))*_ballRadius;
		Quaternion rot =  Quaternion.Euler(0, 0, _angle);
		transform.rotation = rot;
		return pos;
	}

	void removePlayer() {
		Destroy(this.gameObject);
	}
}
