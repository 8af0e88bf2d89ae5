/*
 * Loops the shop bear's frames at 10 frames per second for the selected bear type, in full colour
 * if that type is unlocked and nearly black if not. Start fills _sprites in a fixed order, so
 * GameController.bearType picks, in turn, bear, kuala, gummy, teddy, panda, grizzly and bare.
 * Update re-tints when the type changes or when the public static bearPurchaseUpdate flag is set,
 * and clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopBearAnimControl : MonoBehaviour {
    public Sprite[] bearSprites;
    public Sprite[] bareSprites;
    public Sprite[] gummySprites;
    public Sprite[] grizzlySprites;
    public Sprite[] kualaSprites;
    public Sprite[] pandaSprites;
    public Sprite[] teddySprites;
	
	List<Sprite[]> _sprites = new List<Sprite[]>();
	
	int _typeIndex;
	
	int   fps = 10;	
	protected int   _index;
	protected float _fGap;
	protected float _t;
	
	protected SpriteRenderer _sr;

	public static bool bearPurchaseUpdate = false;

	void Awake() {
		_sr = GetComponent<SpriteRenderer>();
		_index = 0;
		_fGap = 1.0f/fps;
		// _t starts one frame gap out, so the first frame change comes after 0.1 s.
		_t = _fGap;
	}

	void Start() {
		_sprites = new List<Sprite[]>();
		_sprites.Add(bearSprites);
		_sprites.Add(kualaSprites);
		_sprites.Add(gummySprites);
		_sprites.Add(teddySprites);
		_sprites.Add(pandaSprites);
		_sprites.Add(grizzlySprites);
		_sprites.Add(bareSprites);
		_typeIndex = GameController.bearType;
		_sr.sprite = _sprites[_typeIndex][_index];
		setTint();
	}
	
	void Update() {
		if (_typeIndex != GameController.bearType || bearPurchaseUpdate) {
			_typeIndex = GameController.bearType;
			setTint();
			bearPurchaseUpdate = false;
		}
		bool inc = false;
		_t -= Time.deltaTime;
		// Advances one frame per elapsed gap, so a slow frame skips ahead: with _t at 0.1 and
		// deltaTime 0.25, _t goes to -0.15, then -0.05, then 0.05, adding two frames.
		while (_t < 0) {
			_t += _fGap;
			_index ++;
			inc = true;
		}
		// Wrapping to 0 also covers a switch to a type with fewer frames before the index is used.
		if (_index >= _sprites[_typeIndex].Length) _index = 0;
		if (inc) {
			_sr.sprite = _sprites[_typeIndex][_index];
		}
	}

	void setTint() {
		if (GameController.bearsUnlocked[_typeIndex]) {
			_sr.color = new Color(1, 1, 1, 1);
		} else {
			_sr.color = new Color(.05f, .05f, .05f, 1);
		}
	}
}
