/*
 * One piece of the snow spray behind the ball. It is thrown with vx and vy, moves with the world
 * and falls like SnowBallParticle; once off screen it hides itself and goes back into
 * GameController.snowCache, where reset readies it for another throw.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour {

	private GameController _gc;
	private SpriteRenderer _sr;
	private float _gravity = 0.15f;
	private bool _dormant;

	public float vx;
	public float vy;

	void Awake () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_sr = GetComponent<Renderer>() as SpriteRenderer;
	}

	public void reset() {
		_dormant = false;
		_sr.enabled = true;
	}

	void Update () {
		if (_dormant || _gc.isPaused) return;
		Vector3 v3 = transform.position;

		vy -= _gravity;
		v3.x += (_gc.speed + vx) * Time.deltaTime;
		v3.y += vy * Time.deltaTime;
		transform.position = v3;

		if (v3.x > _gc.edgeRight || v3.y < _gc.edgeBtm) {
			_dormant = true;
			_sr.enabled = false;
			_gc.snowCache.Add(gameObject);
		}
	}
}
