/*
 * Shows a short string as a row of character objects created from digitPF, then moves, holds and
 * fades the row before destroying itself. displayMessage creates the row. Update then counts
 * lifeTime down while moving the message according to type, fades alpha over fadeTime, and finally
 * removes every character and this object.
 */
using UnityEngine;

public class TextMessage : MonoBehaviour {

	Sprite[] _sprites;
	float _spacer = 0.2f;

	float _slideSpeed = 0.25f;

	public GameObject digitPF;
	GameObject[] _digits;

	public int type;
	public float lifeTime = 1f;
	public float fadeTime = 1f;

	public int FADE_UP = 1;
	public int FADE_DOWN = 2;
	public int FADE_OUT;


	void addDigits(int total) {
		_digits = new GameObject[total];
		// Starts half the row's width to the left. Five characters at 0.2 spacing sit at -0.5,
		// -0.3, -0.1, 0.1 and 0.3.
		float x = _spacer* total * -0.5f;

		for(int i=0; i<_digits.Length; i++) {
			Vector3 p = new Vector3(x,0f,0f);

			GameObject d = GameObject.Instantiate(digitPF) as GameObject;
			
			d.transform.parent = gameObject.transform;
			d.transform.localPosition = p;

			_digits[i] = d;
			x += _spacer;
		}
	}

	public void displayMessage(string txt) {
		int total = txt.Length;
		addDigits(total);

		int val;

		for(int i=0; i<total; i++) {
			GameObject letter = _digits[i];

			//	Is character a space?
			if(txt[i] == ' ') {
				continue; //	Leave blank
			}

			// Digits map to 0–9 on NumberFrame. Any other character is offset from 'a', so 'a' is
			// 0 and 'c' is 2, and is shown by CharFrame.
			if(txt[i] >= '0' && txt[i] <= '9') {
				val = txt[i] - '0';
				NumberFrame nf = letter.GetComponent<NumberFrame>();
				nf.show(val);
			} else {
				val = txt[i] - 'a';
				CharFrame cf = letter.GetComponent<CharFrame>();
				cf.show(val);
			}
			
		}


	}

	void Update() {
		moveManager();

		if(lifeTime > 0) {
			lifeTime -= Time.deltaTime;

			return;
		}

		if(fadeTime <= 0) {
			cleanUp();
			return;
		}

		updateAlpha();
		fadeTime -= Time.deltaTime;
	}

	void moveManager() {
		//	Don't move message if it is fading
		if(type == FADE_OUT) {
			return;
		}

		Vector3 p = transform.position;
		if(type == FADE_UP) {
			p.y += _slideSpeed * Time.deltaTime;
		} else if(type == FADE_DOWN) {
			p.y -= _slideSpeed * Time.deltaTime;
		}
		transform.position = p;
	}

	void updateAlpha() {

		SpriteRenderer sr;
		for (int i=0; i<_digits.Length; i++) {
			GameObject digit = _digits [i];
			sr = digit.GetComponent<Renderer>() as SpriteRenderer;
			// Alpha equals the remaining fadeTime, so with a fadeTime of 1 it falls from 1 to 0 in
			// one second.
			sr.color = new Color(1,1,1,fadeTime);
		}
	}

	void cleanUp() {
		for(int i=0; i<_digits.Length; i++) {
			Destroy(_digits[i]);
		}

		Destroy(gameObject);
	}


}
