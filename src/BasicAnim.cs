/*
 * Steps through the sprites array at fps frames per second on the attached SpriteRenderer. It
 * wraps to the first frame, or destroys its object when oneShot is set.
 */
using UnityEngine;

public class BasicAnim : MonoBehaviour 
{
	public Sprite[] sprites;
	public bool oneShot;
	public int fps = 15;
	
	protected int _index;
	protected float _fGap;
	protected float _t;
	protected SpriteRenderer _sr;
	
	public bool animComplete;

	// Use this for initialization
	void Awake()
	{

		_sr = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		_index = 0;
		
		_fGap = 1.0f/fps;
		// Starting at one full gap delays the first frame change by one frame period; fps is read
		// only here.
		_t = _fGap;
		animComplete = false;
	}

	
	public void SetFirstFrame(int fn)
	{
		_index = fn;
	}

	// Update is called once per frame
	void Update () 
	{
		bool update = false;
		_t -= Time.deltaTime;

		
		// Catches up several frames after a long frame. For example, at 15 fps a 0.15 s frame
		// advances the index by 2.
		while( _t < 0)
		{
			_t+= _fGap;
			_index++;
			
			update = true;
		}
		

		if(_index >= sprites.Length)
		{
			_index = 0;
			animComplete = true;
			
			if(oneShot)
			{
				Destroy(gameObject);
			}
		}
		
		if(update)
		{
			
			_sr.sprite = sprites[_index];
		}
	}
}
