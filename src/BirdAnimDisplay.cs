/*
 * Loops a bird's fly sprites at 10 fps and, when asked, plays the startle sprites once before
 * returning to the fly loop.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class BirdAnimDisplay : MonoBehaviour {

    public Sprite[] flySprites, startleSprites;

    Sprite[] _sprites;

    int fps = 10;
    float _fGap;
    float _t;

    SpriteRenderer _sr;

    int _index;

    int _state;
    /// <summary>
    /// FLY is left at 0, the default of _state, so the bird starts in the fly state.
    /// </summary>
    int FLY, STARTLE = 1;


    void Awake() {
        _sr = GetComponent<Renderer>() as SpriteRenderer;
        _index = 0;
        _fGap = 1f / fps;
        _t = _fGap;
        _sprites = flySprites;
    }

    // Update is called once per frame
    void Update() {
        bool update = false;
        _t -= Time.deltaTime;
        // A time accumulator drives the frames, so a long frame can advance several sprites;
        // wrapping past the end also ends a startle.
        while (_t < 0) {
            _t += _fGap;
            _index++;
            update = true;
        }

        if (_index >= _sprites.Length) {
            _index = 0;
            if (_state == STARTLE) {
                _sprites = flySprites;
                _state = FLY;
            }
        }
        if (update) {
            _sr.sprite = _sprites[_index];
        }
    }


    public void showStartleAnim() {
        // Calls made while already startled do nothing, so the startle is not restarted.
        if (_state != STARTLE) {
            _state = STARTLE;
            _sprites = startleSprites;
            _index = 0;
            _sr.sprite = _sprites[_index];
        }

    }


}
