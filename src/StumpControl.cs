/*
 * Moves a stump with the scrolling slope each frame, horizontally at the controller's speed and
 * vertically at speed times slopeRatio. It destroys the stump once its left edge passes the right
 * edge or the game enters ROLL_IN.
 */
using UnityEngine;

public class StumpControl : MonoBehaviour {

	GameController _gc;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
	}

	void Update() {
		Vector3 p = transform.position;

		float hVel = _gc.speed;
		float vVel = _gc.speed * _gc.slopeRatio;

		p.x += hVel * Time.deltaTime;
		p.y += vVel * Time.deltaTime;

		transform.position = p;

		//------------------------------------
		//	Bounds checks
		//------------------------------------

		if(GetComponent<Renderer>().bounds.min.x > _gc.edgeRight) {
			Destroy(gameObject);
		} else if(_gc.state == _gc.ROLL_IN) {
			Destroy(gameObject);
		}

	}
	
}
