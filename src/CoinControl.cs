/*
 * A component whose start and per-frame hooks are empty, so it adds no behaviour.
 */
using UnityEngine;

public class CoinControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
