/*
 * Moves a thrown snow particle with world speed plus its own vx, and gravity reduces vy by 0.15
 * every frame regardless of frame time; the particle destroys itself once it passes the right edge
 * or falls below the bottom.
 */
using UnityEngine;

public class SnowBallParticle : MonoBehaviour {

	private GameController _gc;

	private float _friction = 0.98f;
	private float _gravity = 0.15f;

	// movement vars
	public float vx;
	public float vy;


	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();	
	}
	
	void Update () {	
		if (_gc.isPaused) return;
		Vector3 v3 = transform.position;

		vy -= _gravity;
		v3.x += (_gc.speed + vx) * Time.deltaTime;
		v3.y += vy * Time.deltaTime;
		transform.position = v3;

		// delete when go off screen
		if (v3.x > _gc.edgeRight) {
			Destroy(gameObject);
			return;
		}

		if (v3.y < _gc.edgeBtm) {
			Destroy (gameObject);
		}
	}
	// end of SnowBallParticle
}
