/*
 * Drives one pooled snowflake: setUp picks a sprite and a random heading and wakes it. Update then
 * wanders the flake with a noisy heading, wind, clamped speeds, gravity and drag. When it leaves
 * the screen it is hidden, put in GameController.snowFlakeCache and asks the controller for
 * another flake, so the number of flakes stays constant.
 */
using UnityEngine;

/*
 * let snow fall
 * the flake can be cached to _snowFlakeCache in GameController for reuse
 * 
 */
public class SnowFlakeControl : MonoBehaviour {
	
	private GameController _gc;
	private SpriteRenderer _sr;
	public Sprite flake1;
	public Sprite flake2;
	public Sprite flake3;

	// work with GameController to produce snow effects
	// sprite size
	private float _w;				// x
	private float _h;				// y
	private float _angle;			// angle currently
	/// <summary>
	/// Per-frame heading increments, read cyclically; a random start index keeps flakes out of
	/// step.
	/// </summary>
	private int[] _steps;			// active change angle
	private int _index;				// index for steps
	public float vx;				// horizontal speed
	public float vy;				// vertical speed
	private float _accelX;
	private float _accelY;
	private float minX;
	private float minY;
	private float maxX;
	private float maxY;
	private float dx;
	private float dy;


	void Awake () {		// call once
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_steps = new int[] {0, 0, 1, 1, 2, 2, 2, 1, 1, 0, 0,1,2,3,2,1};		// active change angle
		_index = Random.Range (0, _steps.Length);
	}

	public void setUp() {
		// Range(0, 4) yields 0 to 3, and both 2 and 3 give flake3, so flake3 appears half the
		// time.
		int ri = Random.Range (0, 4);
		if (ri == 0) {
			_sr.sprite = flake1;
		} else if (ri == 1) {
			_sr.sprite = flake2;
		} else {
			_sr.sprite = flake3;
		}
		_w = _sr.bounds.size.x;
		_h = _sr.bounds.size.y;
		_angle = Random.Range (0, 36) * 10f;		// reset in degree
		_dormant = false;
		_sr.enabled = true;
	}

	/// <summary>
	/// Dormant flakes skip Update entirely until setUp runs again.
	/// </summary>
	private bool _dormant;		// true if can be cached, false if active now
	void Update () {
		if (_dormant) return;
		movement ();

		// trace snow flake
		// once off the screen, dormant, cached it in GameController
		if (transform.position.x > _gc.edgeRight || transform.position.y < _gc.edgeBtm) {
			_dormant = true;
			_sr.enabled = false;
			_gc.snowFlakeCache.Add(gameObject);
			_gc.createsnowFlake(false);		// create a new 
		}
	}

	/*
	 * movement rules:
	 * 
	 * 1. setup when create
	 * 2. when falling
	 * 3. bake to the cache, reset position onWindowResize
	 * 
	 * @private
	 */
	private void movement() {
		// update timer
		int angleStep = _steps [_index];
		_index++;  
		if (_index >= _steps.Length) {
			_index = 0;
		}

		// update direction
		Vector3 v3 = transform.position;
		// The heading grows by the step times 0, 1 or 2 degrees, so it drifts at most 6 degrees
		// per frame, and wrapping keeps it near 0 to 360.
		_angle += angleStep * Random.Range (0, 3);		// 0 ~ 2
		if (_angle > 360) {
			_angle -= 360;
		}
			
		// The push along the heading is scaled by (0.3 - sprite width), so the size of the sprite
		// changes how strongly the flake wobbles.
		vx += Mathf.Cos (Utils.degreesToRads(_angle)) * (0.3f - _w);
		vy += Mathf.Sin (Utils.degreesToRads(_angle)) * (0.3f - _w);

		// falling - slowly drop down, add wind
		vx += 0.15f;
		// limit speed
		vx = Utils.clamp(vx, -0.5f, 0.8f);
		vy = Utils.clamp(vy, -0.4f, 0.2f);		// limit vertical speed, slowly fall

		// ball moving speed against
		if (_gc.state == _gc.IN_GAME) {
			// The in-game boost and gravity are applied after clamping, so the speed used for
			// movement can leave the clamp range. Example: vx 0.8 and speed 2 move at 1.0, and
			// drag then brings vx to 0.8.
			vx += _gc.speed * 0.1f;
		}

		// gravity
		vy -= 0.1f;

		v3.x += vx * Time.deltaTime;
		v3.y += vy * Time.deltaTime;

		// update position
		transform.position = v3;

		// drag force
		vx *= 0.8f;
		vy *= 0.8f;
	}
	// end of SnowFlakeControl
}
