/*
 * Draws the snow spray at a fixed offset below and behind the ball, looping ten frames at 30 fps
 * from elapsed time. growBig restarts the clock and plays the nine-frame rise sequence once, then
 * returns to the loop. The effect destroys itself when no Ball-tagged object was found at Start or
 * that object has been destroyed.
 */
using UnityEngine;

public class SnowWaveControl : MonoBehaviour {

	private GameObject _ball;		// is alive

	public Sprite sf_00;
	public Sprite sf_01;
	public Sprite sf_02;
	public Sprite sf_03;
	public Sprite sf_04;
	public Sprite sf_05;
	public Sprite sf_06;
	public Sprite sf_07;
	public Sprite sf_08;
	public Sprite sf_09;
	private Sprite[] _sprites;

	public Sprite sf_rise_00;
	public Sprite sf_rise_01;
	public Sprite sf_rise_02;
	public Sprite sf_rise_03;
	public Sprite sf_rise_04;
	public Sprite sf_rise_05;
	public Sprite sf_rise_06;
	public Sprite sf_rise_07;
	public Sprite sf_rise_08;
	private Sprite[] _rise_sprites;

	private int fps = 30;				// less than GC
	private float _time;

	private bool _growBig;
	private SpriteRenderer _sr;

	// Use this for initialization
	void Awake () {
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		_sprites = new Sprite[] {sf_00, sf_01, sf_02, sf_03, sf_04, sf_05, sf_06, sf_07, sf_08, sf_09};
		_rise_sprites = new Sprite[] {sf_rise_00, sf_rise_01, sf_rise_02, sf_rise_03, sf_rise_04, sf_rise_05, sf_rise_06, sf_rise_07, sf_rise_08};
	}

	void Start() {
		_ball = GameObject.FindWithTag ("Ball");
		_time = 0;
		// growBig called between Instantiate and Start has already set the flag, so the first
		// frame shown is _sprites[0].
		if (_growBig) {
			_sr.sprite = _sprites[0];
		}
	}


	public void  growBig(){
		_growBig = true;
		_time = 0;
	}

	// Update is called once per frame
	void Update () {
		// near the ball
		if (_ball == null) {
			// the ball is dead
			Destroy(gameObject);
			return;
		}

		Vector3 v3 = _ball.transform.position;
		v3.x += 0.32f;
		v3.y -= 0.34f;
		transform.position = v3;

		_time += Time.deltaTime;
		// animation
		int timeIndex = (int) (_time * fps);
		timeIndex %= _sprites.Length;		// 0...9
		if (_growBig) {
			// The loop index can reach 9 while the rise sequence has only nine frames, so it is
			// held at 8, and reaching 8 ends the rise.
			if (timeIndex >= _rise_sprites.Length) timeIndex = _rise_sprites.Length - 1;
			_sr.sprite = _rise_sprites[timeIndex];
			if (timeIndex == _rise_sprites.Length - 1) _growBig = false;
		} else {
			_sr.sprite = _sprites[timeIndex];
		}

	}
	// end of SnowWaveControl
}
