/*
 * Sets the sprite once in Awake from the global colour scheme setting. Only the day scheme gets
 * the day sprite; every other value gets the night sprite.
 */
using UnityEngine;

public class ColourSchemeSpriteControl : MonoBehaviour {

    private SpriteRenderer _sr;
    public Sprite dayTime;
    public Sprite nightTime;

	// Use this for initialization
	void Awake () {
        _sr = this.GetComponent<Renderer>() as SpriteRenderer;
        if (GameSettings.colourScheme == GameSettings.SCHEME_DAY)
        {
            _sr.sprite = dayTime;
        }
        else
        {
            _sr.sprite = nightTime;
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
