/*
 * Fades a sprite in from transparent at 0.05 alpha per frame, about 20 frames to fully opaque.
 * Once remove is called, it fades out by the given step each frame and destroys its object when
 * alpha reaches zero or below.
 */
using UnityEngine;

public class FadeControl : MonoBehaviour {

    private SpriteRenderer _sr;

    private float _alpha;
    private bool _fadeOut;
    private float _fade;

    public void remove(float fade)
    {
        _fadeOut = true;
        // Abs stops a negative step from raising alpha during the fade out.
        _fade = Mathf.Abs(fade);
    }

	// Use this for initialization
	void Start () {
        _sr = this.GetComponent<Renderer>() as SpriteRenderer;
        _alpha = 0f;
        _sr.color = new Color(1f, 1f, 1f, _alpha);
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(!_fadeOut)
        {
			if(_alpha < 1f){
            	_alpha += 0.05f;
	            _sr.color = new Color(1f, 1f, 1f, _alpha);
			}else{
				_alpha = 1.0f;
			}
        }
        else
        {
            if(_alpha > 0f)
            {
                _alpha -= _fade;
                _sr.color = new Color(1f, 1f, 1f, _alpha);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
	}
}
