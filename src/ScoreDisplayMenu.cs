/*
 * Shows an integer as a row of digit sprites centred on the object's starting x. Start records
 * that position, builds ten digit children from the prefab, then draws numToDisplay. displayInt
 * fills only as many digits as the number has characters and shifts the whole object left by half
 * the row's width. A sorting layer or order set before Start is stored and applied as the digits
 * are built; after that it goes straight to the existing digit renderers.
 */
using UnityEngine;

public class ScoreDisplayMenu : MonoBehaviour {
	public GameObject digitPF;
	GameObject[] _digits;

	int _digitSortingOrder = -1;
	string _digitLayerName = "GUI";

	public bool useLargeFont;

	public int             numToDisplay;

	Vector3 _startPos;
	float   _spacer = 0.02f;

	void Start() {
		_startPos = transform.position;
		addDigits();
		displayInt(numToDisplay);
	}

	void addDigits() {
		_digits = new GameObject[10];	// one for each digit of the largest int
		// Starting positions begin one spacer left of the origin and step by _spacer; displayInt
		// overwrites x for every digit it shows.
		float sW = -_spacer;
		for (int i=0; i<_digits.Length; i++) {
			Vector3 pos = new Vector3(sW, 0, 0);
			GameObject digit = Instantiate(digitPF) as GameObject;
			digit.transform.parent = this.gameObject.transform;
			
			digit.transform.localPosition = pos;

			NumberFrame nf = digit.GetComponent<NumberFrame>();
			nf.useLargeFont = useLargeFont;
			_digits[i] = digit;
			sW += _spacer;
			digit.GetComponent<SpriteRenderer>().sortingLayerName = _digitLayerName;
			// A negative value means no order was given through setDigitSortingLayer before Start,
			// so each digit keeps the prefab's sorting order.
			if (_digitSortingOrder >= 0) {
				digit.GetComponent<Renderer>().sortingOrder = _digitSortingOrder;
			}
		}
	}

	/// <summary>
	/// Each digit's centre goes at the running total: add half its width, set x, then add the
	/// spacer and the other half. For two digits 0.1 wide with a 0.02 spacer, the centres are 0.05
	/// and 0.17 and totW ends at 0.24, so the row is 0.22 wide and the object moves to _startPos.x
	/// - 0.11.
	/// </summary>
	public void displayInt(int score) {
		string str = score.ToString();
		int n = str.Length;
		float totW = 0;
		float sW = 0;
		for (int i=0; i<n; i++) {
			// Subtracting '0' turns each decimal character from ToString into its value, 0 to 9.
			int num = str[i] - '0';
			GameObject digit = _digits[i];
			NumberFrame nf = digit.GetComponent<NumberFrame>();
			nf.show(num);
			
			sW = digit.GetComponent<Renderer>().bounds.size.x*0.5f;
			totW += sW;
			Vector3 pos = digit.transform.localPosition;
			pos.x = totW;
			digit.transform.localPosition = pos;
			totW += _spacer+sW;
		}
		Vector3 nPos = _startPos;
		nPos.x = _startPos.x + (totW-_spacer)*-0.5f;
		transform.position = nPos;
	}

	/// <summary>
	/// Clears all ten frames and sets world x to 0, not back to _startPos.
	/// </summary>
	public void resetDisplay() {
		for (int i=0; i<_digits.Length; i++) {
			GameObject digit = _digits[i];
			NumberFrame nf = digit.GetComponent<NumberFrame>();
			nf.clear();
		}
		Vector3 nPos = transform.position;
		nPos.x = 0;
		transform.position = nPos;
	}
	
	/// <summary>
	/// Before Start, while _digits is still null, this only stores the order for addDigits;
	/// afterwards it applies the order to all ten digits at once.
	/// </summary>
	public void setDigitSortingLayer(int orderInt) {
		if (_digits == null) {
			_digitSortingOrder = orderInt;
			return;
		}
		for (int i=0; i<_digits.Length; i++) {
			GameObject digit = _digits[i];
			digit.GetComponent<Renderer>().sortingOrder = orderInt;
		}
	}
	
	public void setDigitSortingLayerName(string layerName) {
		Debug.Log("is it sorting");
		if (_digits == null) {
			_digitLayerName = layerName;
			return;
		}
		for (int i=0; i<_digits.Length; i++) {
			GameObject digit = _digits[i];
			digit.GetComponent<SpriteRenderer>().sortingLayerName = layerName;
		}
	}
}
