/*
 * Shows one letter sprite chosen by index, where 0 is a and 25 is z, or hides it by clearing the
 * sprite.
 */
using UnityEngine;

public class CharFrame : MonoBehaviour {

    public Sprite char_a, char_b, char_c, char_d, char_e, char_f, char_g, char_h, char_i, char_j, char_k, char_l, char_m, char_n, char_o, char_p, char_q, char_r, char_s, char_t, char_u, char_v, char_w, char_x, char_y, char_z;

    Sprite[] _sprites;
    SpriteRenderer sr;

    void Awake() {
        sr = GetComponent<Renderer>() as SpriteRenderer;
        _sprites = new Sprite[] { char_a, char_b, char_c, char_d, char_e, char_f, char_g, char_h, char_i, char_j, char_k,
            char_l, char_m, char_n, char_o, char_p, char_q, char_r, char_s, char_t, char_u, char_v, char_w, char_x, char_y, char_z };
    }

    /// <summary>
    /// num must be 0 to 25; a lowercase char c maps to c - 'a'.
    /// </summary>
    public void show(int num) {
        sr.sprite = _sprites[num];
    }

    public void clear() {
        sr.sprite = null;
    }

}
