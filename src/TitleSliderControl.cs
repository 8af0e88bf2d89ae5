/*
 * Moves a title piece once slideOut is called, and removes it near a point one sprite height above
 * the top of the camera view.
 */
using UnityEngine;

public class TitleSliderControl : MonoBehaviour {

	bool _slideOut;
	float _exit;
	public float vy;

	// Use this for initialization
	void Start () {
		Vector3 v = Camera.main.ViewportToWorldPoint(new Vector3(1f,1f,0f));
		_exit = v.y + GetComponent<Renderer>().bounds.size.y;
	}

	public void slideOut() {
		_slideOut = true;
		vy = -0.05f;
	}

	void Update() {
		if(_slideOut == true) {
			Vector3 p = transform.position;

			float newy = p.y + vy;
			// vy starts at -0.05 and gains 0.01 every frame. The piece dips for five frames, then
			// rises faster each frame, with steps applied per frame rather than per second.
			if( Mathf.Abs (newy - _exit) < vy ) {
				Destroy(gameObject);
			} else {
				p.y = newy;
				transform.position = p;
			}
			vy += 0.01f; //	Base velocity.
		}
	}

}
