/*
 * Plays the shop curtain as a frame-stepped sprite animation at fps frames per second (15 gives
 * 1/15 s per frame). Opening runs to the end of sprites and stops. Closing runs from frame 0 to
 * frame 9, writes the stored type into GameController.bearType and then reopens, continuing from
 * 9. Start begins at frame 15 in the opening state, so only the tail of the sequence plays on
 * entry.
 */
using UnityEngine;

//
// usage:
// call _curtainControl.closeCurtains(GameController.getNextBearType()); to open the curtain with texts of the new bear
//
public class ShopCurtainControl : MonoBehaviour {

	public Sprite[] sprites;		// images to be animated
	public bool oneShot;			// do not loop through, stop at last image

	protected int _index;			// index of current image
	protected float _fGap;			// time gap between index change i.e. frame rate
	protected float _t;				// timer
	protected SpriteRenderer _sr;			// cached SpriteRenderer

	public int fps = 15;			// frame per second

	// local vars
	private int _state;					// curtain state --> lower/raise the curtains
	private static int OPEN = 1;		// define open state
	private static int CLOSED = 0;		// define close state
	private bool _animate;				// run animation
	private int _nextBearType;			// after closing the curtain, switch the bear type


	void Awake () {
		// set duration between images
		_sr = GetComponent<SpriteRenderer>();

		_index = 0;

		// calculate time gap
		_fGap = 1f / fps;
		_t = _fGap;		// init timer
	}

	private void Start() {
		_index = 15;
		openCurtains();
	}

	public void openCurtains() {
		if (_state == OPEN) return;		// already opened
		_state = OPEN;
		_animate = true;
	}

	public void closeCurtains(int nextBearType) {
		// The default _state is 0, which is CLOSED, so this returns early only after a close has
		// begun and until the reopen at frame 9; clicks during that time are ignored.
		if (_state == CLOSED) return;		// already closed
		_nextBearType = nextBearType;
		_state = CLOSED;
		_animate = true;
	}

	/*
	 * update timer and index position, updating the sprite if necessary
	 */
	private void Update () {
		if (!_animate) return;		// animation off
		bool needUpdate = false;
		_t -= Time.deltaTime;
		// Loops so that a long frame advances several animation frames instead of slowing the
		// animation.
		while (_t < 0) {
			_t += _fGap;
			_index++;
			needUpdate = true;
			if (_index == 9 && _state == CLOSED) break;		// stop at the frame that switches the bear
		}
		// The frame at rest after opening is sprites[0], because the index wraps to 0 here.
		if (_index >= sprites.Length) {		// finish animation
			_index = 0;
			if (_state == OPEN) _animate = false;
		} else if (_index == 9 && _state == CLOSED) {		// change bear type before curtain opens
			// change bear type
			_animate = false;
			GameController.bearType = _nextBearType;
			openCurtains();
		}

		if (needUpdate) {
			_sr.sprite = sprites[_index];
		}
	}
	// end of ShopCurtainControl
}
