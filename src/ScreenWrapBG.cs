/*
 * Scrolls this background along x by a tenth of the game speed per second, except in the ROLL_IN
 * and START_MENU states, and jumps it back one sprite width whenever its right edge passes the
 * screen's right edge.
 */
using UnityEngine;

public class ScreenWrapBG : MonoBehaviour {
	GameController _gc;
	
	float _w;
	float _speedScale;
	
	void Start() {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_w = GetComponent<Renderer>().bounds.size.x;
		_speedScale = 0.1f;
	}
	
	void Update() {
		if (_gc.state == _gc.ROLL_IN || _gc.state == _gc.START_MENU) {
			return;
		}
		Vector3 nPos = transform.position;
		nPos.x += _gc.speed*_speedScale*Time.deltaTime;
		
		if (nPos.x + _w*0.5f > _gc.edgeRight) {
			nPos.x -= _w;
		}
		transform.position = nPos;
	}
}
