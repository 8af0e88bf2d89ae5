/*
 * Cycles six foot sprites at a fixed rate. Outside the controller's roll-in state, it also moves
 * the object along the slope at the controller's speed. The object is destroyed once it is more
 * than one unit past the right edge.
 */
using UnityEngine;

public class FeetAnimController : MonoBehaviour {

    private GameController _gc;
    public Sprite sf_00;
    public Sprite sf_01;
    public Sprite sf_02;
    public Sprite sf_03;
    public Sprite sf_04;
    public Sprite sf_05;

    private Sprite[] _sprites;

    private SpriteRenderer sr;
    private int fps = 10;     /// This is the animation speed in frames per second

    // Use this for initialization
    void Start()
    {
        _gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        sr = this.GetComponent<Renderer>() as SpriteRenderer;
        _sprites = new Sprite[] {sf_00, sf_01, sf_02, sf_03, sf_04, sf_05};
    }

    // Update is called once per frame
    void Update()
    {
        if (_gc.state != _gc.ROLL_IN)
        {
            move();
        }
        // The frame index comes from time since level load rather than a counter, so it keeps pace
        // with the clock. For example, 1.25 seconds gives 12, and 12 % 6 = 0.
        int index = (int)(Time.timeSinceLevelLoad * fps);        
        index = index % _sprites.Length;
        sr.sprite = _sprites[index];
    }

    private void move()
    {
        Vector3 p = this.transform.position;
        float xSpeed = _gc.speed;
        float ySpeed = _gc.speed * _gc.slopeRatio;
        p.x += xSpeed * Time.deltaTime;
        p.y += ySpeed * Time.deltaTime;
        this.transform.position = p;

        if (p.x - 1 > _gc.edgeRight)
        {
            Destroy(this.gameObject);
        }
    }
}
