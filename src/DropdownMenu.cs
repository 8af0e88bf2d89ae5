/*
 * Drives a menu button that slides down from above the top-left corner. It comes in during the
 * start menu, and at game over once no Player-tagged object remains. It slides back up during
 * roll-in, play and credits. Hovering swaps its sprite, and releasing over it toggles a fan of
 * child buttons chosen by platform and sign-in state. The buttons grow and drop to fixed offsets,
 * then later shrink and rise back before being destroyed. Sign-in changes reported through
 * GoogleServicesStateUpdated rebuild the set. On web the button stays parked off screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropdownMenu : MonoBehaviour {

    private GameController _gc;
    private SpriteRenderer _sr;
    public Sprite up_sprite;
    public Sprite over_sprite;

    private bool _isOver = false;
    private bool _clickAvail = false;

    public GameObject scoresPF;
    public GameObject achievementsPF;
    public GameObject googlePF;
    public GameObject ralnozoPF;

    private GameObject _btnScores;
    private GameObject _btnAchievements;
    private GameObject _btnGoogle;
    private GameObject _btnRalnozo;
	
	private List<GameObject> _btns = new List<GameObject>();
    private float[] _startYs;
    private float[] _targetYs;

    public bool haveButtons = false;
    private float _delayTime = 0;
    private float _alpha;
    private float _vy;
    private Vector3 _posOff;
    private Vector3 _posOn;
    private bool _isOn;

    private bool _googleSignedIn;

    // Off on web version
    private bool _dormant = false;
    
    // Use this for initialization
    void Start()
    {
        _gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        _sr = this.GetComponent<Renderer>() as SpriteRenderer;

        
        _sr.sprite = up_sprite;
        _alpha = 0f;        
        


        // The margin is 0.7 of the sprite width. On screen, the centre sits that far in from the
        // left and top edges. Off screen, it sits the same distance above the top edge. For
        // example, a width of 1 gives a margin of 0.7.
        float margin = (this.GetComponent<Renderer>().bounds.size.x) * 0.7f;
        Vector3 p = new Vector3(_gc.edgeLeft + margin, _gc.edgeTop - margin, 0f);
        _posOn = p;
        p.y = _gc.edgeTop + margin;
        _posOff = p;
        this.transform.position = _posOff;

        _isOn = false;

        // Index i in these arrays belongs to _btns[i]: each button starts at _startYs[i] and drops
        // to _targetYs[i]. No platform adds more than four buttons.
        _targetYs = new float[] { -0.3f, -0.6f, -0.9f, -1.2f };
        _startYs = new float[] { 0f, 0.1f, 0.3f, 0.6f };

        _googleSignedIn = RalnozoUtils.IsPlayerSignedIn();
        
        if (GameSettings.getPlatform() == GameSettings.PlatformTypes.web)
        {
            _dormant = true;
        }
    }

    private void clickHandler()
    {
        toggleBtns();
    }
    public void toggleBtns()
    {
        // A null or empty list means nothing is shown, so a press opens the menu. Otherwise the
        // press asks to close, which does nothing while a close is already running because
        // haveButtons is then false.
        if (_btns == null || _btns.Count == 0)
        {
            addButtons();
            SoundManager.PlaySFX(SoundManager.SFXTypes.btn_open, 1f, 1f, false, false);
        }
        else
        {
            removeButtons();
        }
    }
    private void removeButtons()
    {
        // This only resets the animation state. animateOut destroys the buttons later, after they
        // have all risen back.
        if (haveButtons == true)
        {
            _vy = 0;
            _delayTime = 0;
            haveButtons = false;
            SoundManager.PlaySFX(SoundManager.SFXTypes.btn_close, 1f, 1f, false, false);			
        }
    }
    public void addButtons()
    {   
		if(_btns == null){
		        _btns = new List<GameObject>();
		}
        haveButtons = true;
        _vy = 0;

        // Android always adds the sign-in button, and adds scores and achievements only when
        // signed in. iOS adds scores and achievements. Every platform ends with one more button,
        // so the count runs from one to four.
        if (GameSettings.getPlatform() == GameSettings.PlatformTypes.android)
        {
            createGooglePlusBtn();

            // If signed in, show additional buttons
            if (_googleSignedIn)
            {
                createScoresBtn();
                createAchievementsBtn();
            }
        }
        else if (GameSettings.getPlatform() == GameSettings.PlatformTypes.ios)
        {
            createScoresBtn();
            createAchievementsBtn();
        }

        createRalnozoBtn();

        // Buttons start at scale 0 and are stacked at _startYs, so later ones begin higher and
        // reach their targets later.
        for(int i = 0; i < _btns.Count; i ++)
        {
            GameObject btn = _btns[i];
            Vector3 q = btn.transform.localPosition;
            q.y = _startYs[i];
            btn.transform.localPosition = q;
        }
    }
    private void createScoresBtn()
    {
        _btnScores = (GameObject)Instantiate(scoresPF);
        _btnScores.name = BasicButton.SCORES;
        _btnScores.transform.parent = this.gameObject.transform;
        _btnScores.transform.localPosition = new Vector3(0, 0, 0);
        _btnScores.transform.localScale = new Vector3(0f, 0f, 0f);
        _btns.Add(_btnScores);
    }
    private void createAchievementsBtn()
    {
        _btnAchievements = (GameObject)Instantiate(achievementsPF);
        _btnAchievements.name = BasicButton.ACHIEVE;
        _btnAchievements.transform.parent = this.gameObject.transform;
        _btnAchievements.transform.localPosition = new Vector3(0, 0, 0);
        _btnAchievements.transform.localScale = new Vector3(0f, 0f, 0f);
        _btns.Add(_btnAchievements);
    }
    private void createGooglePlusBtn()
    {
        _btnGoogle = (GameObject)Instantiate(googlePF);
        _btnGoogle.name = BasicButton.GOOGLE_PLUS;
        _btnGoogle.transform.parent = this.gameObject.transform;
        _btnGoogle.transform.localPosition = new Vector3(0, 0, 0);
        _btnGoogle.transform.localScale = new Vector3(0f, 0f, 0f);
        _btns.Add(_btnGoogle);
    }
    
    private void createRalnozoBtn()
    {
        _btnRalnozo = (GameObject)Instantiate(ralnozoPF);
        _btnRalnozo.name = BasicButton.RALNOZO;
        _btnRalnozo.transform.parent = this.gameObject.transform;
        _btnRalnozo.transform.localPosition = new Vector3(0, 0, 0);
        _btnRalnozo.transform.localScale = new Vector3(0f, 0f, 0f);
        _btns.Add(_btnRalnozo);
    }
    private bool getSignedIn()
    {
        return false;
    }
    private void justSignedIn()
    {
        // haveButtons is cleared and everything is destroyed at once, so the menu rebuilds open
        // with the new set and skips the close animation.
        haveButtons = false;
        _googleSignedIn = true;
        cleanUpAllButtons();
        addButtons();
    }
	private void justSignedOut()
    {
        haveButtons = false;
        _googleSignedIn = false;
        cleanUpAllButtons();
        addButtons();
    }

    /// <summary>
    /// A point-in-box test against the sprite's world bounds, with the edges counting as inside.
    /// </summary>
    private bool vectorIntersect(Vector3 v3)
    {
        //check x
        if (v3.x < _sr.bounds.min.x)
        {
            return false;
        }
        if (v3.x > _sr.bounds.max.x)
        {
            return false;
        }

        //check y
        if (v3.y < _sr.bounds.min.y)
        {
            return false;
        }
        if (v3.y > _sr.bounds.max.y)
        {
            return false;
        }

        return true;
    }

    // Update is called once per frame
    void Update()
    {
        // If web version keep it off the screen
        if(_dormant)
        {
            return;
        }

        // Check for input
        if (vectorIntersect(InputHandler.touchPos))
        {
            if (!_isOver)
            {
                _sr.sprite = over_sprite;
                _isOver = true;
            }
        }
        else if (_isOver)
        {
            _sr.sprite = up_sprite;
            _isOver = false;
        }

        // Toggles once on release, when the press was over the sprite and the pointer still is.
        if (InputHandler.touchDown)
        {
            if (_isOver)
            {
                _clickAvail = true;
            }
        }
        else
        {
            if (_isOver && _clickAvail)
            {
                clickHandler();
            }
            _clickAvail = false;
        }

        //State control
        if (_gc.state == _gc.ROLL_IN || _gc.state == _gc.IN_GAME || _gc.state == _gc.CREDITS)
        {
            // slideIn and slideOut move 0.02 units per frame and are called each frame until they
            // set _isOn. The gap is two margins, so a margin of 0.7 gives 1.4 units, or 70 frames.
            // Buttons are told to close only while the slide out runs.
            if (_isOn == true)
            {
                slideOut();
                removeButtons();
            }
        }
        else if (_gc.state == _gc.START_MENU)
        {
            if (_isOn == false)
            {
                slideIn();
            }
        }
        else if (_gc.state == _gc.GAME_OVER && _isOn == false)
        {
            GameObject player = GameObject.FindWithTag("Player");
            if (player == null)
            {
                slideIn();                
            }
        }

        // _btns is null after cleanUpAllButtons, which pauses animation until addButtons creates a
        // new list.
        if (_btns == null)
        {
            return;
        }
        //Animate
        if (haveButtons == true)
        {
            animateIn();
        }
        else
        {
            animateOut();
        }       
    }

    private void slideIn()
    {
        float speed = 0.02f;
        Vector3 p = this.transform.position;
        p.y -= speed;
        if (p.y <= _posOn.y)
        {
            p.y = _posOn.y;
            _isOn = true;
        }
        this.transform.position = p;
    }
    private void slideOut()
    {
        float speed = 0.02f;
        Vector3 p = this.transform.position;
        p.y += speed;
        if (p.y >= _posOff.y)
        {
            p.y = _posOff.y;
            _isOn = false;
        }
        this.transform.position = p;
    }
    private void animateIn()
    {
        // _vy grows by 0.01 each frame, so the fall speeds up (0.01, 0.02, 0.03 and so on) until
        // each button is clamped at its target. Scale and alpha grow by 0.1 per frame only once a
        // button is below y 0. A button that started at 0.6 therefore stays invisible until it has
        // fallen past the parent's centre.
        _vy += 0.01f;
        
        for (int i = 0; i < _btns.Count; i ++)
        {
            GameObject btn = _btns[i];
            SpriteRenderer sr = btn.GetComponent<Renderer>() as SpriteRenderer;
            float s = btn.transform.localScale.x;
            if (s < 1f)
            {
                if (btn.transform.localPosition.y < 0f)
                {
                    s += 0.1f;
                }
            }
            if (s > 1f)
            {
                s = 1f;
            }
            btn.transform.localScale = new Vector3(s, s, 0f);
            sr.color = new Color(1f, 1f, 1f, s);

            Vector3 pp = btn.transform.localPosition;
            float yy = pp.y - _vy;
            if(yy <= _targetYs[i])
            {
                pp.y = _targetYs[i];
            }
            else
            {
                pp.y = yy;
            }
            btn.transform.localPosition = pp;            
        }
    }
    private void animateOut()
    {
        // _delayTime rises by 10 per second, so button i starts closing about i/10 seconds after
        // the first. The loop returns at the first button not yet released, and that also skips
        // the cleanup below until every button has started.
        _delayTime += Time.deltaTime * 10f;
        bool done = true;
        _vy += 0.01f;

        for (int i = 0; i < _btns.Count; i++)
        {
            if (i > _delayTime)
            {
                return;
            }

            GameObject btn = _btns[i];
            Vector3 p = btn.transform.localPosition;
            SpriteRenderer sr = btn.GetComponent<Renderer>() as SpriteRenderer;
            float s = btn.transform.localScale.x;
            if(s > 0f)
            {
                s -= 0.1f;
            }
            if(s < 0f)
            {
                s = 0f;
            }

            btn.transform.localScale = new Vector3(s, s, 0f);
            sr.color = new Color(1f, 1f, 1f, s);


            // A button counts as done once it is back at y 0. All buttons are destroyed only when
            // every one of them is done.
            float yy = p.y + _vy;
            if (yy >= 0f)
            {
                p.y = 0f;
            }
            else
            {
                p.y = yy;
                done = false;
            }
            btn.transform.localPosition = p;            
        }

        if(done == true)
        {
            cleanUpAllButtons();
        }
    }
    /// <summary>
    /// Setting _btns to null also makes toggleBtns treat the menu as closed.
    /// </summary>
    private void cleanUpAllButtons()
    {
        if (_btnScores != null)
        {
            Destroy(_btnScores);
        }
        if (_btnAchievements != null)
        {
            Destroy(_btnAchievements);
        }
        if (_btnGoogle != null)
        {
            Destroy(_btnGoogle);
        }
        if (_btnRalnozo != null)
        {
            Destroy(_btnRalnozo);
        }

        _btns = null;
    }
    public void GoogleServicesStateUpdated()
    {
        // Compares the cached sign-in flag with the current state and rebuilds only when it has
        // changed.
        if (_googleSignedIn)
        {
            if (!RalnozoUtils.IsPlayerSignedIn())
            {
                justSignedOut();
            }
        }
        else
        {
            if (RalnozoUtils.IsPlayerSignedIn())
            {
                justSignedIn();
            }
        }
    }
}
