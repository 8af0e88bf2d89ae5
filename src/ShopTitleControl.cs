/*
 * Shows the title sprite for the current bear type by polling GameController.bearType each frame
 * and swapping to sprites[bearType] when it changes; sprites needs one entry per bear type.
 */
using UnityEngine;

public class ShopTitleControl : MonoBehaviour {

	public Sprite[] sprites;		// store images with numbers
	private int _index;
	private SpriteRenderer _sr;		// cache the renderer

	void Awake () {	
		_sr = GetComponent<SpriteRenderer>();
	}
	
	void Start () {
		setText();
	}

	void Update () {
		if (_index != GameController.bearType) {
			setText();
		}
	}

	private void setText() {
		_index = GameController.bearType;
		_sr.sprite = sprites[_index];
	}
	// end of ShopTitleControl
}
