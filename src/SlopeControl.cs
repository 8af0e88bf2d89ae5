/*
 * Scrolls a slope background right and up along _gc.slopeRatio while the game runs. A duplicate
 * child placed one width left and half a height down fills the gap. When this segment's left edge
 * passes the right screen edge, the pair jumps back one width and down half a height, so the two
 * segments swap roles and the slope loops without end.
 */
using UnityEngine;

/*
 * add a slope as background
 */
public class SlopeControl : MonoBehaviour {

	public GameObject duplicate;

	private GameController _gc;
	private Vector3 _startV3;
	private float _w;		// get this.sprite.bounds.size.x
	private float _h;		// get this.sprite.bounds.size.y


	// Use this for initialization
	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController> ();
		_startV3 = transform.position;		// get start position
		_w = GetComponent<Renderer>().bounds.size.x;
		_h = GetComponent<Renderer>().bounds.size.y;

		// add one more slope segment to make it loop
		GameObject go = Instantiate (duplicate) as GameObject;
		go.transform.parent = gameObject.transform;
		Vector3 v3 = new Vector3 (-_w, _h * -0.5f, 0f);
		go.transform.localPosition = v3;
	}


	// Update is called once per frame
	private void Update () {

		// stop moving for some states
		if (_gc.state == _gc.ROLL_IN || _gc.state == _gc.START_MENU || _gc.state == _gc.SHOP) return;

		// to the right
		Vector3 v3 = transform.position;
		v3.x += _gc.speed * Time.deltaTime;
		v3.y += _gc.speed * _gc.slopeRatio * Time.deltaTime;
		if (v3.x - _w * 0.5 > _gc.edgeRight) {		// reset back to left
			v3.x -= _w;
			v3.y -= _h * 0.5f;
		}
		transform.position = v3;
	}
	// end of SlopeControl
}
