/*
 * Moves a bird rightward each frame, plays a crow call once it enters view, and adds one point
 * when it passes the ball. After flyAway it instead drifts until x passes -1, then startles
 * through BirdAnimDisplay and speeds back to the left. It is destroyed once fully off either edge.
 */
using UnityEngine;

public class BirdControl : MonoBehaviour {

    GameController _gc;
    SpriteRenderer _sr;

    float _ballX;
    bool _scoreTriggered;

    float _flySpeed;
    float _localSpeed = 1.5f;
    Vector3 _cur;

    float _w;
    float _h;

    bool _sfxTriggered;
    bool _flyAway;
    bool _inversed;

    // Use this for initialization
    void Start() {
        _gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        _ballX = GameObject.FindWithTag("Ball").transform.position.x;
        _sr = gameObject.GetComponent<SpriteRenderer>();

        _w = _sr.bounds.size.x;
        _h = _sr.bounds.size.y;

        // Flips the sprite only if flyAway was called before this Start ran.
        if (_inversed) {
            Vector3 ls = transform.localScale;
            ls.x *= -1;
            transform.localScale = ls;
        }
    }

    public void flyAway() {
        _inversed = true;
    }

    // Update is called once per frame
    void Update() {
        _cur = transform.position;

        if (!_sfxTriggered && !_inversed) {
            if (_sr.bounds.max.x > _gc.edgeLeft) {
                SoundManager.PlaySFX(SoundManager.SFXTypes.crow, 0.8f, Utils.varyPitch());
                _sfxTriggered = true;
            }
        }

        // _ballX is read once in this bird's Start, so the point is given when the bird crosses
        // the ball's x at that moment.
        if (!_scoreTriggered && _cur.x > _ballX) {
            _gc.addToScore(1);
            _scoreTriggered = true;
        }

        if (_inversed) {
            if (_flyAway) {
                // max speed is-2 or 3 faster than game
                if (_flySpeed > -2 - _gc.speed) {
                    _flySpeed -= Time.deltaTime * _gc.speed;
                    if (_flySpeed < -1f) {
                        _flySpeed = -1f;
                    }
                }
                _localSpeed = _flySpeed;
            }
            else {
                _localSpeed = _gc.speed - 0.2f;
                if (_cur.x > -1f) {
                    _flyAway = true;
                    // The flight starts slower than the drift. At speed 2 the drift is 1.8 and the
                    // fly speed starts at 1.0. It then drops by the game speed each second until
                    // clamped at -1, after which the bird moves left at one unit per second.
                    _flySpeed = _localSpeed - (_gc.speed * 0.4f);
                    gameObject.GetComponent<BirdAnimDisplay>().showStartleAnim();
                    SoundManager.PlaySFX(SoundManager.SFXTypes.bird_sqwark, 1f, 1.2f);
                }
            }
        }
        else {
            _localSpeed = _gc.speed + 0.1f;
            if (_localSpeed < 1.6f) {
                _localSpeed = 1.6f;
            }
        }

        _cur.x += _localSpeed * Time.deltaTime;

        transform.position = _cur;

        if (_sr.bounds.min.x > _gc.edgeRight) {
            Destroy(this.gameObject);
        }
        else if (_flyAway) {
            if (_sr.bounds.max.x < _gc.edgeLeft) {
                Destroy(this.gameObject);
            }
        }
    }
}
