/*
 * Animates a beaver obstacle that pops up once on screen: nine frames at 20 fps, then an alarm
 * sound, a 0.1 second pause, and a steady sink that throws a snow particle through GameController
 * every frame. Nothing advances while its ObsticalBasic has hitball or exiting set, or while its
 * left edge is still left of edgeLeft.
 */
using UnityEngine;

public class BeaverControl : MonoBehaviour {
    int fps = 20;
    GameController _gc;

    SpriteRenderer _sr;
    public Sprite sf_00, sf_01, sf_02, sf_03, sf_04, sf_05, sf_06, sf_07, sf_08;

    Sprite[] _sprites;


    float _gap;
    float _time;

    int _index;
    int _numFrames;

    float _wait;

    ObsticalBasic _ob;

    // Use this for initialization
    void Awake () {
        _sr = GetComponent<Renderer>() as SpriteRenderer;
        _sprites = new Sprite[] { sf_00, sf_01, sf_02, sf_03, sf_04, sf_05, sf_06, sf_07,sf_08 };
        _numFrames = _sprites.Length;
    }


    void Start () {
        _gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        _ob = gameObject.GetComponent<ObsticalBasic>();

        _gap = 1f / fps;
        _index = 0;
        _time = _gap;

        _sr.sprite = _sprites[_index];

        _wait = 0.1f;
    }

    void Update () {
        if (_ob.hitball) {
            return;
        }

        if (_ob.exiting) {
            return;
        }

        if (GetComponent<Renderer>().bounds.min.x < _gc.edgeLeft) {
            return;
        }

        _time -= Time.deltaTime;

        if (_index < _numFrames - 1 && _time <= 0) {
            _index++;
            _sr.sprite = _sprites[_index];
            gapManager();
        }
        else if (_index == _numFrames - 1) {

            // _wait holds its starting value only on the first Update at the last frame, so the
            // alarm plays once, before the countdown starts.
            if (_wait == 0.1f) {
                SoundManager.PlaySFX(SoundManager.SFXTypes.beaver_alarm, 1f, 1f);
            }


            if (_wait > 0) {
                _wait -= Time.deltaTime;
                return;
            }

            Vector3 pos = transform.position;
            pos.y -= 0.05f;
            transform.position = pos;

            snowManager();
        }
    }


    void snowManager() {
        
        Vector3 pos = transform.position;
        pos.y = GetComponent<Renderer>().bounds.max.y - 0.1f;
        // Random.Range with ints excludes the maximum, so x shifts by -0.15 to 0.1. The upward
        // speed is 0.6 to 1.2 times the game speed, which is 0.9 to 1.8 at speed 1.5.
        pos.x += UnityEngine.Random.Range(-3, 3) * .05f;
        float vx = _gc.speed * (Utils.randomDistribution(-15,5,3) * 0.1f);
        float vy = _gc.speed * (UnityEngine.Random.Range(2, 5) * 0.3f);
        _gc.createTinySnowParticle(pos, new Vector2(vx, vy));
    }

    void gapManager() {
        _time = _gap;
    }
}
