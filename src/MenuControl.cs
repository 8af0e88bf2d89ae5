/*
 * Builds and runs the game-over panel. Start places the panel and adds as children the score
 * readouts, the platform's buttons, a coin counter and, when a bear can be bought, an alert. While
 * the controller's state is GAME_OVER, Update waits, plays a sound, eases the panel to the origin
 * and starts the menu music. When the state becomes ROLL_IN it slides the panel away and destroys
 * it with everything it made. It reads static game data (score, scoreHigh, coins, bear prices and
 * unlocks) from GameController, and updateCoinDisplay only works after Start has created the coin
 * display.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour
{
    private GameController _gc;

    public GameObject starAnimPF;
    public GameObject scoreDisplayPF;
    public GameObject btnFacebookPF;
    public GameObject btnTwitterPF;
    public GameObject btnSharePF;
    public GameObject btnLeaderBoardsPF;
    public GameObject scoresPF;
    public GameObject achievementsPF;
    public GameObject btnShopPF;
    public GameObject googlePF;
    public GameObject splitPF;
    public GameObject removeAdsPF;
    public GameObject moreRalnozoPF;
    public GameObject availMobileBtnPF;
    public GameObject appStoreApplePF;
    public GameObject appStoreGooglePF;
    public GameObject scoreBtnPF;
    public GameObject freeIconPF;

    private GameObject _star;
    private GameObject _btnRemoveAds;
    private GameObject _btnMoreRalnozo;
    private GameObject _btnAvailMobile;
    private GameObject _btnStoreApple;
    private GameObject _btnStoreGoogle;
    private GameObject _btnScores;
    private GameObject _btnAchievements;
    private GameObject _btnGoogle;
    private GameObject _freeIcon;
    private GameObject _split;

    private ScoreDisplayController _sdc;

    private Vector3 _startPos;
    /// <summary>
    /// Target height for the slide-out; the panel is removed once a step lands within vy of y 2.2.
    /// </summary>
    private Vector3 _endPos = new Vector3(0f, 2.2f, 0f);

    /// <summary>
    /// Set in the inspector: true starts the panel at y -2.2 and waits two seconds before it eases
    /// in; false starts it at the origin with no delay.
    /// </summary>
    public bool slideIn;
    private bool _slideOut;
    /// <summary>
    /// Vertical step per frame during slide-out, in world units; set to -0.05 on the first
    /// slide-out frame.
    /// </summary>
    public float vy;
    /// <summary>
    /// Seconds left before the panel starts moving; the trip sound plays on the frame this runs
    /// out.
    /// </summary>
    private float wait = 2f;
    /// <summary>
    /// True once the panel has settled at the origin during game over; cleared in Start and on
    /// every ROLL_IN frame.
    /// </summary>
    public bool isReady;

    public GameObject CoinsCollectedPF;
    private GameObject _coinsCollected;
    public GameObject AlertPF;
    private GameObject _alert;

    private void Start()
    {
        // Needs a scene object tagged GameController that carries a GameController, or this line
        // throws.
        _gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();

        if (slideIn)
        {
            _startPos = new Vector3(0f, -2.2f, 0f);
            _endPos = new Vector3(0f, 2.2f, 0f);
        }
        else
        {
            _startPos = new Vector3(0f, 0f, 0f);
            wait = 0f;
        }

        transform.position = _startPos;

        // Both helpers parent what they create to this panel, so the new objects move with it and
        // cleanUp removes them.
        displayScores();
        displayButtons();

        if (_gc.newHighScore)
            addNewStarAnim();

        isReady = false;

        _coinsCollected = Instantiate(CoinsCollectedPF) as GameObject;
        _coinsCollected.transform.parent = gameObject.transform;

        // Shift this up slightly on the android version of the game
        Vector3 ccp = transform.position;
        // Only x and y are replaced, so the panel's world z is used as the coin display's local z.
        ccp.x = -0.9f;
        if (GameSettings.getPlatform() == GameSettings.PlatformTypes.android)
        {
            ccp.y = 0.45f;

            // Shift the total up a bit
            Transform t = GameObject.Find("shop_total").GetComponent<Transform>();
            Vector3 pos = t.localPosition;
            pos.y += 0.14f;
            t.localPosition = pos;
        }
        else
        {
            ccp.y = 0.31f;
        }
        _coinsCollected.transform.localPosition = ccp;

        /* Add Alert */
        if (bearAvailToBuy())
        {
            _alert = Instantiate(AlertPF) as GameObject;
            // Reuses ccp, so the alert keeps the same z while x and y move it next to the shop
            // button.
            ccp.x = 0.15f;
            ccp.y = 0.2f;
            _alert.transform.parent = gameObject.transform;
            _alert.transform.localPosition = ccp;
        }
    }
    private void displayButtons()
    {
        // Shared local position whose y of 0.02 is kept by the iOS social buttons; Android raises
        // it to 0.1 for the share button.
        Vector3 p = new Vector3(0f, 0.02f, 0f);

        // Three layouts: iOS (social, scores, achievements, shop), Android (share, scores,
        // achievements, shop, Google) and any other platform (store links and a scores button).
        if (GameSettings.getPlatform() == GameSettings.PlatformTypes.ios)
        {
            // Facebook Button
            GameObject o = Instantiate(btnFacebookPF) as GameObject;
            o.transform.parent = gameObject.transform;
            o.name = BasicButton.FACEBOOK;
            p.x = -1.02f;
            o.transform.localPosition = p;
            // Twitter Button
            GameObject o1 = Instantiate(btnTwitterPF) as GameObject;
            o1.transform.parent = gameObject.transform;
            o1.name = BasicButton.TWITTER;
            p.x = -0.57f;
            o1.transform.localPosition = p;
            // Scores Button
            _btnScores = Instantiate(btnLeaderBoardsPF) as GameObject;
            _btnScores.transform.parent = gameObject.transform;
            _btnScores.name = BasicButton.SCORES;
            _btnScores.transform.localPosition = new Vector3(0.59f, 0.02f, 0f);
            // Add Achievements Button
            _btnAchievements = Instantiate(achievementsPF) as GameObject;
            _btnAchievements.name = BasicButton.ACHIEVE;
            _btnAchievements.transform.parent = gameObject.transform;
            _btnAchievements.transform.localPosition = new Vector3(1.04f, 0.02f, 0f);
            // Shop Button
            GameObject o2 = Instantiate(btnShopPF) as GameObject;
            o2.transform.parent = gameObject.transform;
            o2.name = BasicButton.SHOP;
            o2.transform.localPosition = new Vector3(0f, 0.02f, 0f);

            addMobileVersionButtons();
        }
        else if (GameSettings.getPlatform() == GameSettings.PlatformTypes.android)
        {
            // Share Button
            GameObject o3 = Instantiate(btnSharePF) as GameObject;
            o3.transform.parent = gameObject.transform;
            o3.name = BasicButton.SHARE;
            p.x = -0.85f;
            p.y = 0.1f;
            o3.transform.localPosition = p;
            // Scores Button
            _btnScores = Instantiate(btnLeaderBoardsPF) as GameObject;
            _btnScores.transform.parent = gameObject.transform;
            _btnScores.name = BasicButton.SCORES;
            _btnScores.transform.localPosition = new Vector3(0.59f, 0.02f, 0f);
            // Add Achievements Button
            _btnAchievements = Instantiate(achievementsPF) as GameObject;
            _btnAchievements.name = BasicButton.ACHIEVE;
            _btnAchievements.transform.parent = gameObject.transform;
            _btnAchievements.transform.localPosition = new Vector3(1.04f, 0.02f, 0f);
            // Shop Button
            GameObject o4 = Instantiate(btnShopPF) as GameObject;
            o4.transform.parent = gameObject.transform;
            o4.name = BasicButton.SHOP;
            o4.transform.localPosition = new Vector3(0f, 0.02f, 0f);
            // Add Google
            _btnGoogle = Instantiate(googlePF) as GameObject;
            _btnGoogle.name = BasicButton.GOOGLE_PLUS;
            // The margin is 60% of the sprite width; a width of 0.5 gives 0.3, so the button sits
            // 0.3 in from the left and top edges.
            float margin = _btnGoogle.GetComponent<SpriteRenderer>().bounds.size.x * 0.6f;
            _btnGoogle.transform.position = new Vector3(_gc.edgeLeft + margin, _gc.edgeTop - margin, 0f);

            addMobileVersionButtons();
        }
        else
        {
            // BASIC APP VERSION
            // FREE icon
            _freeIcon = Instantiate(freeIconPF) as GameObject;
            _freeIcon.transform.parent = gameObject.transform;
            _freeIcon.transform.localPosition = new Vector3(0.9f, -0.75f, 0f);
            // Available for Mobile Button
            _btnAvailMobile = Instantiate(availMobileBtnPF) as GameObject;
            _btnAvailMobile.transform.parent = gameObject.transform;
            _btnAvailMobile.transform.localPosition = new Vector3(0f, -0.75f, 0f);
            _btnAvailMobile.name = BasicButton.AVAIL_MOBILE;
            // App Store apple button
            _btnStoreApple = Instantiate(appStoreApplePF) as GameObject;
            _btnStoreApple.transform.parent = gameObject.transform;
            _btnStoreApple.transform.localPosition = new Vector3(-1.07f, -0.75f, 0f);
            _btnStoreApple.name = BasicButton.STORE_APPLE;
            // App Store google button
            _btnStoreGoogle = Instantiate(appStoreGooglePF) as GameObject;
            _btnStoreGoogle.transform.parent = gameObject.transform;
            _btnStoreGoogle.transform.localPosition = new Vector3(-0.8f, -0.75f, 0f);
            _btnStoreGoogle.name = BasicButton.STORE_GOOGLE;
            // Add Scores Button
            _btnScores = Instantiate(scoreBtnPF) as GameObject;
            _btnScores.transform.parent = gameObject.transform;
            _btnScores.name = BasicButton.SCORES;
            _btnScores.transform.localPosition = new Vector3(-0.85f, 0.27f, 0f);
        }
    }
    /// <summary>
    /// Used by both mobile layouts: adds the bottom row at y -0.8, with the more-games button on
    /// the left, remove-ads on the right and a divider between them.
    /// </summary>
    private void addMobileVersionButtons()
    {
        // More games button
        _btnMoreRalnozo = Instantiate(moreRalnozoPF) as GameObject;
        _btnMoreRalnozo.transform.parent = gameObject.transform;
        _btnMoreRalnozo.transform.localPosition = new Vector3(-0.65f, -0.8f, 0f);
        _btnMoreRalnozo.name = BasicButton.RALNOZO;
        // Remove Ads Button
        _btnRemoveAds = Instantiate(removeAdsPF) as GameObject;
        _btnRemoveAds.transform.parent = gameObject.transform;
        _btnRemoveAds.transform.localPosition = new Vector3(0.7f, -0.8f, 0f);
        _btnRemoveAds.name = BasicButton.REMOVE_ADS;
        // Split
        _split = Instantiate(splitPF) as GameObject;
        _split.transform.parent = gameObject.transform;
        _split.transform.localPosition = new Vector3(0.05f, -0.79f, 0f);
    }
    /// <summary>
    /// Adds two ScoreDisplayMenu readouts: the current score in the large font at the top centre
    /// and the high score to the right. Their digits sit one sorting order above this object's
    /// renderer so they draw in front of the panel, which means this object must have a Renderer.
    /// </summary>
    private void displayScores()
    {
        // Current Score
        GameObject o = Instantiate(scoreDisplayPF) as GameObject;
        o.transform.parent = gameObject.transform;
        Vector3 p1 = new Vector3(0f, 0.47f, 0f);
        o.transform.localPosition = p1;
        ScoreDisplayMenu sdc = o.GetComponent<ScoreDisplayMenu>();
        sdc.numToDisplay = GameController.score;
        sdc.useLargeFont = true;
        sdc.setDigitSortingLayer(this.GetComponent<Renderer>().sortingOrder + 1);

        // High Score
        GameObject o1 = Instantiate(scoreDisplayPF) as GameObject;
        o1.transform.parent = gameObject.transform;
        Vector3 p2 = new Vector3(0.9f, 0.4f, 0f);
        o1.transform.localPosition = p2;
        ScoreDisplayMenu sdc2 = o1.GetComponent<ScoreDisplayMenu>();
        sdc2.numToDisplay = GameController.scoreHigh;
        sdc2.setDigitSortingLayer(this.GetComponent<Renderer>().sortingOrder + 1);
    }
    /// <summary>
    /// Kept in _star so that the slide-out can destroy it.
    /// </summary>
    private void addNewStarAnim()
    {
        _star = Instantiate(starAnimPF) as GameObject;
        _star.transform.parent = gameObject.transform;
        _star.transform.localPosition = new Vector3(1.1f, 0.8f, 0f);
    }
    private void Update()
    {
        Vector3 tp = transform.position;

        // Compares against the controller's own GAME_OVER and ROLL_IN fields.
        if (_gc.state == _gc.GAME_OVER)
        {
            // The countdown runs first, and the trip sound plays only once, on the frame that
            // takes wait to zero or below; the easing starts on the next frame.
            if (wait > 0)
            {
                wait -= Time.deltaTime;
                if (wait <= 0)
                {
                    SoundManager.PlaySFX(SoundManager.SFXTypes.trip, 0.6f, 0.4f, false, false);
                }
            }
            else
            {
                if (!isReady)
                {
                    // Moves toward the origin with an ease factor of 9 times the frame time, which
                    // is about 0.15 at 60 fps.
                    Vector2 nv = Utils.easeTo(new Vector2(tp.x, tp.y), new Vector2(0f, 0f), 9f * Time.deltaTime);
                    tp.x = nv.x;
                    tp.y = nv.y;
                    transform.position = tp;

                    // Exact equality: the music starts and isReady is set only when the ease lands
                    // on exactly zero, and then only once, because isReady stops further easing.
                    if (tp.y == 0f)
                    {
                        SoundManager.PlayMusic(SoundManager.SoundMusicTypes.menu_music, 0.5f, 0f);
                        isReady = true;
                    }
                }
            }
        }
        else if (_gc.state == _gc.ROLL_IN)
        {
            // Runs every frame in ROLL_IN until cleanUp destroys this object.
            isReady = false;
            slideOutManager();
        }
    }
    private void slideOutManager()
    {
        // Starts the slide with a small downward step, only on the first call.
        if (!_slideOut)
        {
            _slideOut = true;
            vy = -0.05f;
        }

        Vector3 p = transform.position;
        float nextPos = p.y + vy;

        // vy starts negative, so this test cannot pass until vy turns positive. At 60 fps vy grows
        // by 0.01 per frame, so the panel dips for five frames and then speeds upward until a step
        // would land within vy of y 2.2.
        if (Mathf.Abs(nextPos - _endPos.y) < vy)
        {
            if (_star != null)
                Destroy(_star);

            cleanUp();
        }
        else
        {
            p.y = nextPos;
            transform.position = p;
        }
        // Adds an acceleration of 0.6 units per second to the step that each frame applies.
        vy += 60f * 0.01f * Time.deltaTime;
    }
    /// <summary>
    /// Destroys the tracked objects first, including the Google button, which is not a child of the
    /// panel. It then destroys every child and finally the panel itself.
    /// </summary>
    private void cleanUp()
    {
        if (_btnRemoveAds != null)
            Destroy(_btnRemoveAds);
        if (_btnMoreRalnozo != null)
            Destroy(_btnMoreRalnozo);
        if (_btnAvailMobile != null)
            Destroy(_btnAvailMobile);
        if (_btnStoreApple != null)
            Destroy(_btnStoreApple);
        if (_btnStoreGoogle != null)
            Destroy(_btnStoreGoogle);
        if (_btnGoogle != null)
            Destroy(_btnGoogle);
        if (_freeIcon)
            Destroy(_freeIcon);
        if (_split)
            Destroy(_split);
        if (_alert)
            Destroy(_alert);

        // Cleanup the rest!
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform t in children)
        {
            if (t != null && t.gameObject != null)
            {
                Destroy(t.gameObject);
            }
        }

        Destroy(gameObject);
    }
    /// <summary>
    /// Meant to be called after coins change. It clears the display and then shows
    /// GameController.coins, and needs Start to have created _coinsCollected.
    /// </summary>
    public void updateCoinDisplay()
    {
        _coinsCollected.GetComponent<ShopCoinDisplay>().resetDisplay();
        _coinsCollected.GetComponent<ShopCoinDisplay>().displayInt(GameController.coins);
    }
    /// <summary>
    /// Returns true when some bear from index 1 up is still locked and costs no more than the coins
    /// held; index 0 is never checked. For example, coins 120, prices [0,100,250] and unlocked
    /// [true,true,false]: the first check passes, bear 1 is already unlocked and 250 is more than
    /// 120, so the result is false. bearPrices needs at least two entries.
    /// </summary>
    private bool bearAvailToBuy()
    {
        if (GameController.coins < GameController.bearPrices[1])
        {
            return false;
        }
        else
        {
            int p = 0;
            for (int i = 1; i < GameController.bearPrices.Length; i++)
            {
                p = GameController.bearPrices[i];
                if (!GameController.bearsUnlocked[i] && GameController.coins >= p)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
