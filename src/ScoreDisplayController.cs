/*
 * Shows a number as a row of digit sprites centred on the ball. Start creates ten digit objects,
 * lays out the number, then clears them, so the display begins blank. displayInt places each digit
 * by its own width and centres the row. Update keeps that offset while following the ball's x
 * position and steps the alpha by 0.02 per frame during a fade.
 */
using UnityEngine;

public class ScoreDisplayController : MonoBehaviour {

	private float _spacer = 0.02f;
	private GameObject _ball;
	public GameObject digitPF;
	private GameObject[] _digits;//one for each digit of the largest int

	public bool useLargeFont;
	public  int numToDisplay;
	private float _alpha;
	private bool _fadeIn;
	private bool _fadeOut;

	private Vector3 relativePos;
	// Use this for initialization
	void Start () {
		_alpha = 0;
		addDigits();
		displayInt(numToDisplay);
		resetDisplay();
	}

	void addDigits() {
		// Ten slots are enough for the ten digits of int.MaxValue.
		_digits = new GameObject[10];
		float pos = -_spacer;
		for(int i=0; i<_digits.Length; i++) {
			Vector3 loc = new Vector3(pos, 0, 0);
			GameObject g = Instantiate(digitPF) as GameObject;
			g.transform.parent = gameObject.transform;
			g.transform.localPosition =loc;
			g.GetComponent<NumberFrame>().useLargeFont = useLargeFont;
			SpriteRenderer sr = g.GetComponent<Renderer>() as SpriteRenderer;
			sr.color = new Color(1,1,1, _alpha);
			_digits[i] = g;
			pos += _spacer;
		}
	}

	public void displayInt(int score) {
		//Get digits from score;
		string scoreStr =  score.ToString();
		int numDigits = scoreStr.Length;
		float w = 0;
		for(int j=0; j<numDigits; j++) {
			// Subtracting '0' turns a digit character into its value, so '7' gives 7.
			int d = scoreStr[j] - '0';
			GameObject dg = _digits[j];
			NumberFrame nf = dg.GetComponent<NumberFrame>();
			nf.show(d);

			// With two digits each 0.1 wide, the first sits at 0.05 and the second at 0.17, giving
			// a width of 0.24. The row is then shifted to 0.02 - 0.12 = -0.10 to centre it.
			float dw = dg.GetComponent<Renderer>().bounds.size.x*0.5f;
			w += dw;
			Vector3 ploc =  dg.transform.localPosition;
			ploc.x = w;
			dg.transform.localPosition = ploc;
			w += _spacer+dw;
		}
		Vector3 pos = transform.position;
		pos.x = _spacer + (w*-0.5f);
		transform.position = pos;
		// Update reuses this x offset to keep the row centred on the ball.
		relativePos = pos;
	}

	public void resetDisplay() {
		for(int i=0; i<_digits.Length; i++) {
			GameObject dg = _digits[i];
			NumberFrame nf = dg.GetComponent<NumberFrame>();
			// Clears every slot and moves the row back to x = 0.
			nf.clear();
		}
		Vector3 pos = transform.position;
		pos.x = 0;
		transform.position = pos;
	}

	// Update is called once per frame
	void Update () {
		// Until a Ball-tagged object exists, the display looks for one each frame.
		if(_ball) {
			Vector3 ballPos = _ball.transform.position;
			ballPos.x += relativePos.x;
			transform.position = ballPos;
		} else {
			_ball = GameObject.FindWithTag("Ball");
		}

		//Should we be fading
		if(_fadeIn == true) {
			if(_alpha < 1) {
				// At 0.02 per frame, a full fade takes 50 frames.
				_alpha+=0.02f;
				updateAlpha();
			} else{
				_alpha = 1;
				updateAlpha();
				_fadeIn = false;
			}
		} else if(_fadeOut == true) {
			if(_alpha > 0) {
				_alpha-=0.02f;
				updateAlpha();
			} else{
				_alpha = 0;
				updateAlpha();
				_fadeOut = false;
			}
		}
	}
	
	void updateAlpha() {
		for(int i=0; i<_digits.Length; i++) {
			GameObject dg = _digits[i];
			SpriteRenderer sr = dg.GetComponent<Renderer>() as SpriteRenderer;
			sr.color = (new Color(1,1,1,_alpha));
		}
	}

	/// <summary>
	/// Hides the digits instantly and cancels any fade in progress.
	/// </summary>
	public void hideScore() {
		_fadeIn = false;
		_fadeOut = false;
		_alpha = 0;
		updateAlpha();
	}

	public void fadeIn() {
		_fadeIn = true;
		_fadeOut =false;
	}

	public void fadeOut() {
		_fadeOut = true;
		_fadeIn = false;
	}
}
