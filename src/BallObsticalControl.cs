/*
 * Moves an obstacle ball down the slope each frame at the game controller's current speed. Once it
 * comes within two radii (along x) of the ball tagged "Ball", it trades places with it, plays an
 * explosion sound, and spawns an explosion plus six snow particles. It then destroys itself. It
 * also destroys itself once it passes the right edge or the player is dead. Start must run before
 * Update, because Update relies on the controller, ball, radius and rotation-layer references
 * found there.
 */
using UnityEngine;

public class BallObsticalControl : MonoBehaviour {
	
	
	public GameObject BallExplodeAnimPF;
	public GameObject snowball1PF;
	public GameObject snowball2PF;
	public GameObject snowball3PF;
	public GameObject snowball4PF;
	public GameObject snowball5PF;
	
	private GameController _gc;
	private GameObject _player;
	private PlayerControl _pc;
	
	private GameObject _bo;
	private GameObject _br;
	private GameObject _ball;
	private float _ballRadius;
	
	public float vx = 0;
	public float vy = 0;
	
	private float _w;
	private float _h;
	private float _localSpeed;
	
	private bool _isRolling = false;
	private bool _hasSwapped = false;
	
	// initialisation
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		
		_player = GameObject.FindWithTag("Player");
		if(_player)	_pc = _player.GetComponent<PlayerControl>();
		
		_ball = GameObject.FindWithTag("Ball");
		_ballRadius = _ball.GetComponent<BallControl>().radius;
		
		Vector3 pos = transform.position;
		// Raises the spawn point by a fixed 0.48 units before any movement is applied.
		pos.y += 0.48f;
		transform.position = pos;
		
		getLayers();
		
		// Computed once here, so later changes to speed or spinRatio do not affect the spin rate.
		_localSpeed = _gc.speed  * _gc.spinRatio;
	}
	
	private void getLayers(){
		SpriteRenderer[] srs = GetComponentsInChildren<SpriteRenderer>();
		
		foreach(SpriteRenderer sr in srs){
			// Only child sprites on the "Ball" sorting layer with order 2 are made half
			// transparent; other children keep their colour.
			if(sr.sortingLayerName=="Ball" && sr.sortingOrder==2){
				sr.color = new Color(1f, 1f, 1f, 0.5f);
			}
		}
		
		// Found by tag across the whole scene, not among this object's children; swapBalls copies
		// the real ball's rotation onto it.
		_br = GameObject.FindWithTag("BallRotLayer");
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Returning before movement freezes the obstacle in place while paused.
		if(_gc.isPaused){
			return;
		}
		
		if(_isRolling){
		 	_br.transform.Rotate(0f, 0f, _localSpeed * Time.deltaTime);
		}
		
		Vector3 pos = transform.position;
		
		// Velocity is re-read every frame, so acceleration applied by the controller takes effect
		// immediately.
		vx = _gc.speed;
		vy = _gc.speed * _gc.slopeRatio;
		
		pos.x += vx * Time.deltaTime;
		pos.y += vy * Time.deltaTime;
			
		transform.position = pos;
		
		
		
		// _hasSwapped makes the swap happen at most once, and only while the controller is in its
		// in-game state.
		if(!_hasSwapped && _gc.state == _gc.IN_GAME && _ball != null){
			Vector3 ballPos = _ball.transform.position;
			
			float distFromBall = ballPos.x - pos.x;
			
			// Example: radius 0.5 gives a threshold of 1.0. With the ball at x 3 and the obstacle
			// at 2.2, the gap is 0.8, so the swap fires. A negative gap (obstacle already past the
			// ball) also fires.
			if(distFromBall < _ballRadius * 2f){
				
				swapBalls();
				
				SoundManager.PlaySFX(SoundManager.SFXTypes.snow_explosion, 1f, 1f, false ,false);
			}
		}
		
		if(pos.x - 0.5f > _gc.edgeRight){
			Destroy(gameObject);
		}else if(_gc.GetPlayer().GetComponent<PlayerControl>().isDead && _ball != null){
			Destroy(gameObject);
		}
		
		
	}
	
	
	private void swapBalls(){
		_gc.applyAccel();
		
		_hasSwapped = true;
		
		// The obstacle's own position is saved before it moves, so BallControl.ballSwap receives
		// the spot it came from.
		Vector3 pos = transform.position;
		Vector3 ballPos = _ball.transform.position;
		
		transform.position = ballPos;
		
		_ball.GetComponent<BallControl>().ballSwap(pos);
		
		_br.transform.rotation = _ball.GetComponent<BallControl>().getBallRotation();
		
		if(_player && _pc){
			_pc.ballHitBall();
		}
		
		Instantiate(BallExplodeAnimPF, ballPos, Quaternion.identity);
		// Indices 0 to 5 each select one prefab and offset in makeSnowBall.
		for(int i=0;i<6;i++){
			makeSnowBall(i, ballPos);
		}
		
		
		Destroy(gameObject);
	}
	
	
	private void makeSnowBall(int i, Vector3 pos){
		
		GameObject snow;
		
		// Integer Random.Range excludes the upper bound, so the multipliers are 0.2 to 1.4 and 0.4
		// to 1.0. At speed 5, that gives vx 1 to 7 and vy 2 to 5.
		float spd1 = _gc.speed * (Random.Range(1, 8) * 0.2f);
		float spd2 = _gc.speed * (Random.Range(2, 6) * 0.2f);
		
		// pos is a Vector3 struct passed by value, so each offset applies only to this particle.
		// An index outside 0 to 5 creates nothing.
		if(i==0){
			snow = Instantiate(snowball1PF) as GameObject;
			pos.x -= 0.35f;
			snow.transform.position = pos;
			SnowBallParticle sbc = snow.GetComponent<SnowBallParticle>();
				sbc.vx = spd1;
				sbc.vy = spd2;
		}else if(i==1){
			snow = Instantiate(snowball1PF) as GameObject;
			pos.x += 0.35f;
			snow.transform.position = pos;
			SnowBallParticle sbc = snow.GetComponent<SnowBallParticle>();
				sbc.vx = spd1;
				sbc.vy = spd2;
		}else if(i==2){
			snow = Instantiate(snowball2PF) as GameObject;
			pos.x -= 0.2f;
			pos.y += 0.2f;
			snow.transform.position = pos;
			SnowBallParticle sbc = snow.GetComponent<SnowBallParticle>();
				sbc.vx = spd1;
				sbc.vy = spd2;
		}else if(i==3){
			snow = Instantiate(snowball3PF) as GameObject;
			pos.y += 0.35f;
			snow.transform.position = pos;
			SnowBallParticle sbc = snow.GetComponent<SnowBallParticle>();
				sbc.vx = spd1;
				sbc.vy = spd2;
		}else if(i==4){
			snow = Instantiate(snowball4PF) as GameObject;
			pos.x += 0.2f;
			pos.y += 0.2f;
			snow.transform.position = pos;
			SnowBallParticle sbc = snow.GetComponent<SnowBallParticle>();
				sbc.vx = spd1;
				sbc.vy = spd2;
		}else if(i==5){
			snow = Instantiate(snowball5PF) as GameObject;
			snow.transform.position = pos;
			SnowBallParticle sbc = snow.GetComponent<SnowBallParticle>();
				sbc.vx = spd1;
				sbc.vy = spd2;
		}
		
	}
	
}
