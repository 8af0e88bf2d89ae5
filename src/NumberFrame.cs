/*
 * Shows one digit sprite chosen by value, 0 to 9, from the small or the large font, or hides it
 * by clearing the sprite. CharFrame does the same for letters.
 */
using UnityEngine;

public class NumberFrame : MonoBehaviour {

    public Sprite num_0, num_1, num_2, num_3, num_4, num_5, num_6, num_7, num_8, num_9;
    public Sprite large_0, large_1, large_2, large_3, large_4, large_5, large_6, large_7, large_8, large_9;

    public bool useLargeFont;

    Sprite[] _sprites;
    Sprite[] _largeSprites;
    SpriteRenderer sr;

    void Awake() {
        sr = GetComponent<Renderer>() as SpriteRenderer;
        _sprites = new Sprite[] { num_0, num_1, num_2, num_3, num_4, num_5, num_6, num_7, num_8, num_9 };
        _largeSprites = new Sprite[] { large_0, large_1, large_2, large_3, large_4, large_5, large_6, large_7, large_8, large_9 };
    }

    public void show(int num) {
        sr.sprite = useLargeFont ? _largeSprites[num] : _sprites[num];
    }

    public void clear() {
        sr.sprite = null;
    }

}
