/*
 * Floats the sprite slowly upward, waits lifeTime seconds, fades its alpha over fadeTime seconds,
 * then destroys the object.
 */
using UnityEngine;

public class PopAndSlide : MonoBehaviour {

	SpriteRenderer _sr;
	float _slideSpeed = 0.25f;
	public float lifeTime = 0.5f;
	public float fadeTime = 1;
	// Use this for initialization
	void Start () {
		_sr=GetComponent<Renderer>() as SpriteRenderer;
	}
	
	// Update is called once per frame
	void Update () {
		moveManager();
		if(lifeTime > 0) {
			lifeTime -= Time.deltaTime;
		} else {
			if(fadeTime > 0) {
				updateAlpha();
				fadeTime -= Time.deltaTime;
			} else {
				Destroy(this.gameObject);
				return;
			}
		}
	}

	void moveManager() {
		Vector3 pos = transform.position;
		pos.y += _slideSpeed*Time.deltaTime;
		transform.position = pos;
	}

	void updateAlpha() {
		// Alpha equals the remaining fadeTime, so a fadeTime above 1 holds full opacity until it
		// drops below 1.
		_sr.color = new Color(1,1,1, fadeTime);
	}
}
