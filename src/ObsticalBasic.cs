/*
 * Every obstacle on the hill. It moves up the slope with the world (or at its own slide speed)
 * until the ball rolls onto it: taken up at the ball's foot, it rides the ball's surface up the
 * front and over the top, where it can trip the bear, and off down the other side. Passing the
 * bear scores a point, unless the bear has been felled. A looper stays on the ball and comes round
 * again once per loop. It is exiting once it can no longer hurt the bear: past the top for the
 * last time, knocked off by the bear, or sunk into the snow (the beaver). It is removed past the
 * right edge and when a new round rolls in.
 */
using UnityEngine;

public class ObsticalBasic : MonoBehaviour {

	public SoundManager.SFXTypes flySFX = SoundManager.SFXTypes.swing_small;
	public bool hitball;
	public bool exiting;

	private GameController _gc;
	private GameObject _ball;
	private float _radius;
	private float _slideSpeed = -1;
	private int _loops;
	private float _angle;
	private bool _released;
	private float _vy;
	private float _baseY;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_ball = GameObject.FindWithTag("Ball");
		if (_ball != null) _radius = _ball.GetComponent<BallControl>().radius;
		_baseY = transform.position.y;
	}

	public void setSlideSpeed(float spd) {
		_slideSpeed = spd;
	}

	public void setLoops(int loops) {
		_loops = loops;
	}

	public int getLoops() {
		return _loops;
	}

	public void hitPlayer() {
		_loops = 0;
		release();
	}

	void release() {
		_released = true;
		exiting = true;
		_vy = 0;
	}

	// A new round's bear is placed before this obstacle's next Update, and triggers are checked
	// first, so a leftover obstacle stops colliding as soon as the round rolls in.
	void FixedUpdate () {
		if (_gc.state == _gc.ROLL_IN) GetComponent<Collider2D>().enabled = false;
	}

	void Update () {
		if (_gc.state == _gc.ROLL_IN) {
			Destroy(gameObject);
			return;
		}

		Vector3 p = transform.position;
		if (hitball && !_released && _ball != null) {
			// Over the ball at the rate its surface turns.
			_angle -= _gc.speed * _gc.spinRatio * Time.deltaTime;
			if (_angle < 60 && _loops == 0 && !exiting) {
				// Past the bear for the last time: a point, unless the bear has been felled.
				exiting = true;
				GameObject player = _gc.GetPlayer();
				if (player != null && !player.GetComponent<PlayerControl>().isDead) _gc.addToScore(1);
			}
			if (_angle <= -180 && _loops > 0) {
				_loops--;
				_angle += 360;
			}
			Vector3 c = _ball.transform.position;
			p.x = c.x + Mathf.Cos(Utils.degreesToRads(_angle)) * _radius;
			p.y = c.y + Mathf.Sin(Utils.degreesToRads(_angle)) * _radius;
			if (_angle <= 0 && _loops == 0) release();
		} else {
			float spd = (_slideSpeed >= 0 && !hitball) ? _slideSpeed : _gc.speed;
			p.x += spd * Time.deltaTime;
			p.y += spd * _gc.slopeRatio * Time.deltaTime;
			_baseY += spd * _gc.slopeRatio * Time.deltaTime;
			if (_released) {
				_vy -= 9 * Time.deltaTime;
				p.y += _vy * Time.deltaTime;
			} else if (!exiting && GetComponent<Renderer>().bounds.max.y < _baseY) {
				exiting = true;
			} else if (!exiting && _ball != null && p.x >= _ball.transform.position.x) {
				hitball = true;
				_angle = 270;
				p = _ball.transform.position;
				p.y -= _radius;
				SoundManager.PlaySFX(flySFX, 0.8f, Utils.varyPitch(), false, false);
			}
		}
		transform.position = p;

		if (GetComponent<Renderer>().bounds.min.x > _gc.edgeRight || p.y < _gc.edgeBtm - 1) {
			Destroy(gameObject);
		}
	}
}
