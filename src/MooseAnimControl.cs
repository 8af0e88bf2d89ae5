/*
 * Loops six sprites at 15 frames per second on an obstacle and stops once the ObsticalBasic on the
 * same object reports a hit or an exit. While the last frame is shown it asks the game controller
 * for tiny snow particles with a random offset and velocity.
 */
using UnityEngine;

public class MooseAnimControl : MonoBehaviour
{
    private GameController _gc;

    public Sprite sf_00;
    public Sprite sf_01;
    public Sprite sf_02;
    public Sprite sf_03;
    public Sprite sf_04;
    public Sprite sf_05;

    private Sprite[] _sprites;
    private SpriteRenderer _sr;
    private ObsticalBasic _ob;

    private int fps = 15;
    private void Awake()
    {
        _sr = GetComponent<Renderer>() as SpriteRenderer;
        _sprites = new Sprite[] { sf_00, sf_01, sf_02, sf_03, sf_04, sf_05 };
    }
    private void Start()
    {
        _gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        _ob = gameObject.GetComponent<ObsticalBasic>();
    }
    private void Update()
    {
        if (_ob.hitball || _ob.exiting)
            return;

        // The frame comes from the time since the level loaded: at 1.0 s, 15 % 6 = 3.
        int i = (int)(Time.timeSinceLevelLoad * fps);
        i = i % _sprites.Length;

        _sr.sprite = _sprites[i];

        // The last frame lasts about 1/15 s, so a particle is made on each rendered frame during
        // that time.
        if (i == _sprites.Length - 1)
        {
            Vector3 pp = transform.position;
            // Random.Range with ints excludes the maximum, so the offset is 0.1 to 0.4 in x and
            // 0.1 to 0.2 in y.
            pp.x += Random.Range(1, 5) * 0.1f;
            pp.y += Random.Range(1, 3) * 0.1f;

            // The first component ranges from 0.15 to 1.35 and the second from 1.5 to 2.7.
            float dir = 1.5f * (Random.Range(1, 10) * 0.1f);
            float force = 1.5f * (Random.Range(5, 10) * 0.2f);

            _gc.createTinySnowParticle(pp, new Vector2(dir, force));
        }
    }
}
