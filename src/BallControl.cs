/*
 * The bear's snowball. During ROLL_IN it rolls in from where GameController.addBall put it, down
 * the slope to ballStart, and then starts the round. It spins its BallRotLayer child at the rate
 * the world passes (speed * spinRatio degrees a second), keeps the rolling sound going at a volume
 * of speed - 1 (so it dies away as the ball slows) and makes the snow wave that follows it.
 * ballSwap moves it back to where a speed-up ball hit it, from where it rolls forward to
 * ballStart again.
 */
using UnityEngine;

public class BallControl : MonoBehaviour {

	public float radius = 0.48f;
	public bool isSwapping;
	public GameObject snowWavePF;

	private GameController _gc;
	private GameObject _rotLayer;
	private GameObject _snowWave;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		foreach (Transform t in GetComponentsInChildren<Transform>()) {
			if (t.gameObject.tag == "BallRotLayer") _rotLayer = t.gameObject;
		}
		_snowWave = Instantiate(snowWavePF) as GameObject;
		SoundManager.PlaySFX(SoundManager.SFXTypes.rolling_loop, _gc.speed - 1, 1f, true);
	}

	void Update () {
		_rotLayer.transform.Rotate(0f, 0f, _gc.speed * _gc.spinRatio * Time.deltaTime);
		SoundManager.SetAudioSourceVol(SoundManager.SFXTypes.rolling_loop, _gc.speed - 1);

		Vector3 pos = transform.position;
		if (_gc.state == _gc.ROLL_IN) {
			pos.x -= _gc.speed * Time.deltaTime;
			pos.y -= _gc.speed * _gc.slopeRatio * Time.deltaTime;
			if (pos.x <= _gc.ballStart.x) {
				transform.position = _gc.ballStart;
				isSwapping = false;
				_gc.startGameplay();
				return;
			}
			transform.position = pos;
		} else if (isSwapping) {
			pos.x += _gc.speed * 0.5f * Time.deltaTime;
			pos.y += _gc.speed * 0.5f * _gc.slopeRatio * Time.deltaTime;
			if (pos.x >= _gc.ballStart.x) {
				pos = _gc.ballStart;
				isSwapping = false;
			}
			transform.position = pos;
		}
	}

	public void ballSwap(Vector3 pos) {
		transform.position = pos;
		isSwapping = true;
		if (_snowWave != null) _snowWave.GetComponent<SnowWaveControl>().growBig();
	}

	public Quaternion getBallRotation() {
		return _rotLayer.transform.rotation;
	}
}
