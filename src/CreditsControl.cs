/*
 * Builds the credits screen. On Start it finds the game controller, covers the visible area with a
 * grid of background tiles, and spawns logo, music, sound and home buttons as children of this
 * object, plus a restore-purchase button on non-web platforms. Each frame it checks the controller
 * state. Once that state is no longer CREDITS, it destroys the buttons and tiles it holds and then
 * its own object, so the screen lasts only while the controller stays in that state.
 */
using UnityEngine;

public class CreditsControl : MonoBehaviour {

	private GameController _gc;
	public GameObject sfxBtnPF;
	public GameObject musicBtnPF;
	public GameObject homeBtnPF;
    public GameObject logoBtnPF;
    public GameObject restoreBtnPF;
    public GameObject tilePF;

    private GameObject[] _tiles;
   
	private GameObject _btnSFX;
	private GameObject _btnMusic;
	private GameObject _btnHome;
    private GameObject _creditsBtn;
    private GameObject _restoreBtn;
	
    // Use this for initialization
	void Start () {
        _gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        addTiles();
        addButtons();
	}

    private void addTiles()
    {
        // The tile count is rounded up on each axis so partial tiles cover the edges. For example,
        // a width of 6.4 with tiles 1.5 wide gives ceil(4.27) = 5 columns. sx and sy place the
        // first tile's centre half a tile in from the left and bottom edges of a view centred on
        // the origin.
        float w = _gc.edgeRight - _gc.edgeLeft;
        float h = _gc.edgeTop - _gc.edgeBtm;

		float tw = tilePF.GetComponent<Renderer>().bounds.size.x;
		float th = tilePF.GetComponent<Renderer>().bounds.size.y;

		float sx = (w * -0.5f) + (tw * 0.5f);
		float sy = (h * -0.5f) + (th * 0.5f);
        float xx, yy;
        
        int wCount = Mathf.CeilToInt(w / tw);
        int hCount = Mathf.CeilToInt(h / th);
        int totalCount = wCount * hCount;
        int cnt = 0;

        _tiles = new GameObject[totalCount];

		for ( xx = 0; xx < w; xx += tw )
		{
			for ( yy = 0; yy < h; yy += th)
			{
                // Instantiate a new tile
                GameObject tile = (GameObject)Instantiate(tilePF);
                // Set its position
                tile.transform.position = new Vector3(sx + xx, sy + yy, 0f);
                // Add it to array of tiles
                _tiles[cnt] = tile;
                cnt++;

                // End case
                if (cnt >= totalCount)
                {
                    // Stops as soon as the array is full, so the float-stepped loops never write
                    // past totalCount even if they would produce an extra row or column.
                    return;
                }
			}
		}
    }

	private void addButtons()
	{
        _creditsBtn = (GameObject)Instantiate(logoBtnPF);
        _creditsBtn.transform.parent = this.gameObject.transform;
        _creditsBtn.name = BasicButton.RALNOZO;
        _creditsBtn.transform.localPosition = new Vector3(-0.7f, 0.2f, 0f);
		
		// The music, sound and home buttons share one position vector stepped down the right side.
		// Their y values are 0.5, then 0, then -0.5, and x moves to 1.05 for the home button.
		Vector3 p = new Vector3(1.0f, 0.5f, 0.0f);

		_btnMusic = (GameObject)Instantiate(musicBtnPF);
		_btnMusic.transform.parent = this.gameObject.transform;
        _btnMusic.name = BasicButton.MUSIC;
        _btnMusic.transform.localPosition = p;
		p.y = 0f;
		
		_btnSFX = (GameObject)Instantiate(sfxBtnPF);
		_btnSFX.transform.parent = this.gameObject.transform;
        _btnSFX.name = BasicButton.SFX;
        _btnSFX.transform.localPosition = p;
		p.y = -0.5f;
		p.x += 0.05f;


        _btnHome = (GameObject)Instantiate(homeBtnPF);
		_btnHome.transform.parent = this.gameObject.transform;
        _btnHome.name = BasicButton.HOME;
        _btnHome.transform.localPosition = p;

        // Restore iPhone in app purchases button - do not show for web version
        if (GameSettings.getPlatform() != GameSettings.PlatformTypes.web)
        {
            p.y = -0.7f;
            p.x = -0.95f;
            _restoreBtn = (GameObject)Instantiate(restoreBtnPF);
            _restoreBtn.transform.parent = this.gameObject.transform;
            _restoreBtn.name = BasicButton.RESTORE_PURCHASE;
            _restoreBtn.transform.localPosition = p;
        }
	}
	
	// Update is called once per frame
	void Update () {
	    if (_gc.state != _gc.CREDITS)
        {
			if (_btnMusic != null)
			{
				Destroy(_btnMusic);
			}
			if (_btnSFX != null)
			{
				Destroy(_btnSFX);
			}
			if (_btnHome != null)
			{
				Destroy(_btnHome);
			}

            // Only the tiles and three buttons are destroyed here. The logo and restore buttons
            // are children of this object, so they go when it is destroyed below.
            for (int i = _tiles.Length - 1; i >= 0; i --)
			{
				Destroy(_tiles[i]);
			}

            _tiles = null;
			Destroy(this.gameObject);
			
		}
	}
}
