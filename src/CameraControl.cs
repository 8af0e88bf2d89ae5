/*
 * Shakes the main camera around the origin: a short shake, or a longer and larger one after
 * impacts, or a steady rumble that grows with game speed. Outside play, or while paused, the
 * camera snaps back to (0, 0, -10) and any remaining shake time is dropped. With the night scheme,
 * Awake also sets a solid background colour.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	GameController _gc;
	bool _shake;
	bool _bigShake;
	float _time;


    void Awake() {
        if (GameSettings.colourScheme == GameSettings.SCHEME_NIGHT) {
            Camera.main.backgroundColor = new Color(0.3f, 0.19f, 0.72f, 1f);
            Camera.main.clearFlags = CameraClearFlags.SolidColor;
        }
    }

    // Use this for initialization
    void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_shake = false;
		_bigShake = false;
		_time = 0f;
	}
	
	/// <summary>
	/// Impact shakes last 0.2 seconds here and 0.4 in bigImpactShake. Update checks the small shake
	/// first, so it wins when both are set.
	/// </summary>
	public void shakeCamera() {
		_time = 0.2f;
		_shake = true;
	}

	public void bigImpactShake() {
		_time = 0.4f;
		_bigShake = true;
	}
	
	void Update () {

		if (_gc.state != _gc.IN_GAME || _gc.isPaused) {
			transform.position = new Vector3(0f,0f,-10f);
			_time = 0f;
		}
		else {
			Vector3 pos = transform.position;
			if (_shake) {
				// do shaking rumble
				int r = Random.Range(-1, 2);
				float mod = 0.01f;
				pos.y = r * mod;
				if (pos.y == 0) {
					int xr = Random.Range(-1, 2);
					pos.x = xr * mod;
				} else {
					pos.x = 0;
				}
				transform.position = pos;
				
				_time -= Time.deltaTime;
				if (_time <= 0) {
					_time = 0f;
					_shake = false;
				}
				
			}
			else if (_bigShake) {
				// do shaking rumble
				int r = Random.Range(-2, 2);
				float mod = 0.02f;
				pos.y = r * mod;
				if (pos.y == 0) {
					int xr = Random.Range(-2, 2);
					pos.x = xr * mod;
				} else {
					pos.x = 0;
				}
				transform.position = pos;
				
				_time -= Time.deltaTime;
				if (_time <= 0) {
					_time = 0f;
					_bigShake = false;
				}
			}
			else if (_gc.speed > 1.6f) {
				if (_gc.speed <= 1.8f) {
					smallRumble();
				}
				else if (_gc.speed <= 2.1f) {
					medRumble();
				}
				else {
					bigRumble();
				}
			}
			else {
				transform.position = new Vector3(0f,0f,-10f);
			}
		}
	}
	
	void smallRumble() {
		// do shaking rumble
		Vector3 pos = transform.position;
		int r = Random.Range(-1, 2);
		float mod = 0.005f;
		pos.y = r * mod;
		if (pos.y == 0) {
			int xr = Random.Range(-1, 2);
			pos.x = xr * mod;
		} else {
			pos.x = 0;
		}
		transform.position = pos;
	}
	
	void medRumble() {
		// do shaking rumble
		Vector3 pos = transform.position;
		int r = Random.Range(-1, 2);
		float mod = 0.01f;
		pos.y = r * mod;
		if (pos.y == 0) {
			int xr = Random.Range(-1, 2);
			pos.x = xr * mod;
		} else {
			pos.x = 0;
		}
		transform.position = pos;
	}
	
	void bigRumble() {
		// do shaking rumble
		Vector3 pos = transform.position;
		int r = Random.Range(-1, 2);
		float mod = 0.02f;
		pos.y = r * mod;
		if (pos.y == 0) {
			int xr = Random.Range(-1, 2);
			pos.x = xr * mod;
		} else {
			pos.x = 0;
		}
		transform.position = pos;
	}
}
