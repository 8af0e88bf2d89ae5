/*
 * Loops ten title-ball sprites at 15 frames per second, counted from the time since the level
 * loaded.
 */
using UnityEngine;

public class TitleBallControl : MonoBehaviour {

	public Sprite sf_00;
	public Sprite sf_01;
	public Sprite sf_02;
	public Sprite sf_03;
	public Sprite sf_04;
	public Sprite sf_05;
	public Sprite sf_06;
	public Sprite sf_07;
	public Sprite sf_08;
	public Sprite sf_09;
	Sprite[] _sprites;

	SpriteRenderer _sr;
	int fps = 15;

	void Awake() {
		_sr = GetComponent<Renderer>() as SpriteRenderer;
		
		_sprites = new Sprite[]{
			sf_00, sf_01, sf_02, sf_03, sf_04, 
			sf_05, sf_06, sf_07, sf_08, sf_09,
		};
	}

	void Start () {
	
	}
	
	void Update () {
		// At 1.3 seconds the index is 19, which wraps to frame 9.
		int i = (int)(Time.timeSinceLevelLoad*fps);
		i %= _sprites.Length;

		_sr.sprite = _sprites[i];
	}
}
