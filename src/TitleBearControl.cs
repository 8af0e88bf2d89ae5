/*
 * Loops a seven-frame title-bear animation at 15 frames per second. The day or night sprite set is
 * chosen once in Start from GameSettings.colourScheme.
 */
using UnityEngine;

public class TitleBearControl : MonoBehaviour {

	public Sprite sf_00;
	public Sprite sf_01;
	public Sprite sf_02;
	public Sprite sf_03;
	public Sprite sf_04;
	public Sprite sf_05;
	public Sprite sf_06;
	Sprite[] _sprites;

	public Sprite sf_night_00;
	public Sprite sf_night_01;
	public Sprite sf_night_02;
	public Sprite sf_night_03;
	public Sprite sf_night_04;
	public Sprite sf_night_05;
	public Sprite sf_night_06;
	Sprite[] _night_sprites;

	Sprite[] _curSprites;

	SpriteRenderer _sr;
	int fps = 15;

	void Start () {
		_sr = GetComponent<Renderer>() as SpriteRenderer;

		_sprites = new Sprite[]{
			sf_00, sf_01, sf_02, sf_03, sf_04, 
			sf_05, sf_06
		};

		_night_sprites = new Sprite[]{
			sf_night_00, sf_night_01, sf_night_02, sf_night_03, sf_night_04, 
			sf_night_05, sf_night_06
		};

		// Any scheme other than SCHEME_DAY uses the night frames. The choice is made only here, so
		// a later scheme change has no effect.
		if(GameSettings.colourScheme == GameSettings.SCHEME_DAY) {
			_curSprites = _sprites;
		} else {
			_curSprites = _night_sprites;
		}


	}
	
	void Update () {
		// At 2 seconds i is 30, which wraps to frame 2.
		int i = (int)(Time.timeSinceLevelLoad*fps);
		i %= _curSprites.Length;

		_sr.sprite = _curSprites[i];
	}
}
