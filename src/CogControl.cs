/*
 * Drives the corner button. It places itself near the top-right edge, hides in the shop, shows its
 * hover sprite while InputHandler's touch point lies inside its bounds, and fires on release. The
 * click acts on GameController's state: it pauses during play, and otherwise opens or closes the
 * credits, shop and score screens.
 */
using UnityEngine;

public class CogControl : MonoBehaviour {

    GameController _gc;
    SpriteRenderer _sr;

    public Sprite up_sprite, over_sprite;

    public bool isOver;
    bool _clickAvail;

    Vector3 _pos;

    // Use this for initialization
    void Start() {
        _gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        _sr = GetComponent<Renderer>() as SpriteRenderer;
        _sr.sprite = up_sprite;
        _clickAvail = false;

        // Insets the button by 0.6 of the sprite width from both the right and top edges, so its
        // centre sits that far in from the corner.
        float w = GetComponent<Renderer>().bounds.size.x * 0.6f;
        Vector3 pos = new Vector3(_gc.edgeRight - w, _gc.edgeTop - w, 0f);
        transform.position = pos;

        _pos = pos;

        isOver = false;
    }

    // Update is called once per frame
    void Update() {
        if (_gc.isPaused) {
            return;
        }
        // In the shop the renderer is turned off, and every later frame returns early, so no hover
        // or click is handled there.
        if (_gc.state == _gc.SHOP) {
            if (_sr.enabled) {
                _sr.enabled = false;
                return;
            }
        }
        else if (!_sr.enabled) {
            _sr.enabled = true;
        }
        if (!_sr.enabled) {
            return;
        }
        if (vectorIntersect(InputHandler.touchPos)) {
            if (!isOver) {
                _sr.sprite = over_sprite;
                isOver = true;
            }
        }
        else {
            if (isOver) {
                _sr.sprite = up_sprite;
                isOver = false;
            }
        }

        // A click needs the press to happen over the button and the release to happen while still
        // over it.
        if (InputHandler.touchDown) {
            if (isOver) {
                _clickAvail = true;
            }
        }
        else {
            if (isOver && _clickAvail) {
                clickHandler();
            }
            _clickAvail = false;
        }
    }

    bool vectorIntersect(Vector3 v3) {
        if (v3.x < _sr.bounds.min.x) {
            return false;
        }
        if (v3.x > _sr.bounds.max.x) {
            return false;
        }
        if (v3.y < _sr.bounds.min.y) {
            return false;
        }
        if (v3.y > _sr.bounds.max.y) {
            return false;
        }
        return true;
    }

    void clickHandler() {
        SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click, 1f, 1f);
        if (_gc.state == _gc.IN_GAME) {
            _gc.pauseToggle();
        }
        else if (_gc.state == _gc.START_MENU) {
            _gc.showCredits();
        }
        else if (_gc.state == _gc.CREDITS) {
            _gc.hideCredits();
        }
        else if (_gc.state == _gc.SHOP) {
            _gc.hideShop();
        }
        else if (_gc.state == _gc.SCORES) {
            _gc.hideScores();
        }
        else if (_gc.state == _gc.GAME_OVER) {
            // After game over, credits open only when no object tagged Ball remains.
            if (GameObject.FindWithTag("Ball") == null) {
                _gc.showCredits();
            }
        }
    }
}
