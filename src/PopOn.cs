/*
 * After a 3.5 second wait, and only while the sprite is enabled, grows the scale from 0.5 to just
 * past 1.1, shrinks it back to exactly 1, then removes this component.
 */
using UnityEngine;

public class PopOn : MonoBehaviour {

	protected SpriteRenderer _sr;
	private bool _scaleComplete;
	private float _scale = 1;
	private int _dir = 1;
	private float _speed = 8;
	private float _wait = 3.5f;
	private Vector3 _ls;

	// Use this for initialization
	void Start () {
		_sr = gameObject.GetComponent<SpriteRenderer> ();
		_scale = 0.5f;
		_ls = transform.localScale;
		updateScale();
	}

	void updateScale() {
		_ls.x = _scale;
		_ls.y = _scale;
		transform.localScale = _ls;
	}
	
	// Update is called once per frame
	void Update () {
		if(_wait > 0) {
			_wait -= Time.deltaTime;
			return;
		}
		if(_sr.enabled == false) {
			return;
		}

		if(!_scaleComplete) {
			scaleManager();
		} else {
			// Removes only this component; the object and its sprite stay.
			Destroy(this);
		}
	}

	void scaleManager() {
		if(_dir > 0) {
			if(_scale < 1.1f) {
				_scale += Time.deltaTime*_speed;
			} else {
				_dir = -1;
			}
		} else {
			if(_scale < 1) {
				// The scale is snapped to exactly 1, because the shrink step usually overshoots
				// below it.
				_scale = 1;
				_scaleComplete = true;
			} else {
				_scale -= Time.deltaTime*4;
			}
		}
		updateScale();
	}
}
