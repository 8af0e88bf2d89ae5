/*
 * Animates a small snow particle with one of two randomly chosen sprites. It arcs under gravity,
 * is carried along by the world speed, freezes while the game is paused, and is destroyed past the
 * right or bottom edge.
 */
using UnityEngine;

public class TinySnowParticleControl : MonoBehaviour {

	public Sprite tinySnowPart1;
	public Sprite tinySnowPart2;

	GameController _gc;
	SpriteRenderer _sr;

	float vx = -1f;
	float vy = 1f;
	float _friction = 0.98f;
	float _gravity = 0.15f;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_sr = GetComponent<Renderer>() as SpriteRenderer;

		setUp();
	}

	public void setUp(){
		int r = Random.Range(0,2);
		if(r == 0) {
			_sr.sprite = tinySnowPart1;
		} else {
			_sr.sprite = tinySnowPart2;
		}
	}

	public void setVels(float velx, float vely) {
		vx = velx;
		vy = vely;
	}
	
	void Update () {
		if(_gc.isPaused) return;

		Vector3 p = transform.position;
		// Gravity comes off vy once per frame and is not scaled by deltaTime.
		vy -= _gravity;

		// The world speed is added to vx, so a particle with a vx of 0 still drifts with the
		// slope.
		p.x += (_gc.speed + vx) * Time.deltaTime;
		p.y += vy * Time.deltaTime;

		transform.position = p;

		if (p.x > _gc.edgeRight) {
			Destroy(gameObject);
		} else if (p.y < _gc.edgeBtm) {
			Destroy(gameObject);
		}
	}

}
