/*
 * Builds and runs the high-score screen: a tiled background, home and paging buttons, the
 * best-score display, ten table lines and, when the best score still needs sending, a name-entry
 * submit panel. Scores come in pages of ten from HighScore.instance, which reports through its
 * isSubmitted and isLoaded flags; Update polls those flags and clears them. Update also collects
 * typed letters into playerName and draws them with a blinking cursor. On the first frame the
 * controller state is no longer SCORES, the screen destroys everything it made and then itself.
 * scorePage is shared by the paging methods, the refresh after a submit and the table fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoresScreen : MonoBehaviour {
    GameController _gc;
    
    public GameObject homeBtnPF;
    GameObject _btnHome;

    public GameObject tilePF;
    GameObject[] _tiles;

    public GameObject freeIconPF;
    GameObject _freeIcon;

    public GameObject availMobileBtnPF;
    public GameObject appStoreApplePF;
    public GameObject appStoreGooglePF;
    GameObject _btnAvailMobile;
    GameObject _btnStoreApple;
    GameObject _btnStoreGoogle;

    public GameObject scoreBestDisplayPF;
    GameObject _scoreBest;

    public GameObject nextScorePF;
    GameObject _nextBtn;

    public GameObject prevScorePF;
    GameObject _prevBtn;

    public GameObject submitScorePF;
    GameObject _submitPanel;
    bool canSubmit = false;
    bool readyToSubmit = false;
    protected int scorePage = 0;

    public GameObject highScoreLinePF;
    List<GameObject> _highScoreLines = new List<GameObject>();
    
    
    /// <summary>
    /// playerName is cut to this length after each frame's typed letters are appended.
    /// </summary>
    public int maxStringLength = 12;
    protected bool isFieldActive= false;
    protected string playerName = string.Empty;
    protected bool oldBackSpace = false;

    void Start() {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		if (_gc.newHighScore) {
			canSubmit = true;
		}
		addTiles();
		addButtons();
		addBestScore();
		createScoreTableLines();
		// The panel also appears without a new record when the stored "lastScoreSubmitted" value,
		// 0 if absent, is below the current high score.
		if (canSubmit || PlayerPrefs.GetInt("lastScoreSubmitted", 0) < GameController.scoreHigh) {
			addSubmitPanel();
		}
		// Starting at rank 1 requests the first page; the table fills later, once Update sees
		// isLoaded.
		HighScore.instance.Retrieve(1);
	}
	
	/// <summary>
	/// Covers the screen with tiles, the first centred half a tile in from the bottom-left corner.
	/// For a 3.2 x 2 screen and 1 x 1 tiles, the array holds 4 x 2 = 8 tiles starting at (-1.1,
	/// -0.5); the idx check stops filling once the array is full. The tiles are not parented, so
	/// onRemoveHandler destroys them one by one.
	/// </summary>
	void addTiles() {
		float sW = _gc.edgeRight - _gc.edgeLeft;
		float sH = _gc.edgeTop - _gc.edgeBtm;
		float tW = tilePF.GetComponent<Renderer>().bounds.size.x;
		float tH = tilePF.GetComponent<Renderer>().bounds.size.y;
		float strW = sW*-0.5f + tW*0.5f;
		float strH = sH*-0.5f + tH*0.5f;
		int ntW = Mathf.CeilToInt(sW/tW);
		int ntH = Mathf.CeilToInt(sH/tH);
		int nTiles = ntW*ntH;
		int idx = 0;
		_tiles = new GameObject[nTiles];
		for (float x=0; x<sW; x+=tW) {
			for (float y=0; y<sH; y+=tH) {
				GameObject nTile = Instantiate(tilePF) as GameObject;
				nTile.transform.position = new Vector3(strW+x, strH+y, 0);
				_tiles[idx] = nTile;
				idx++;
				if (idx >= nTiles) return;
			}
		}
	}

	void addButtons() {
		// Positions are local to this object; each button's name is set from a BasicButton
		// constant.
		Vector3 bPos = new Vector3(1, -0.39f, 0);
		// home
		_btnHome = Instantiate(homeBtnPF) as GameObject;
		_btnHome.transform.parent = this.gameObject.transform;
		_btnHome.name = BasicButton.HOME;
		_btnHome.transform.localPosition = bPos;
		
		bPos.x = 1;
		bPos.y = 0.5f;

		// next button
		_nextBtn = Instantiate(nextScorePF) as GameObject;
		_nextBtn.transform.parent = this.gameObject.transform;
		_nextBtn.name = BasicButton.SCORE_NEXT;
		_nextBtn.transform.localPosition = bPos;
		// The page buttons start hidden, and updateButtons shows them once a page has loaded.
		_nextBtn.GetComponent<Renderer>().enabled = false;

		bPos.x = -1;

		// prev button
		_prevBtn = Instantiate(prevScorePF) as GameObject;
		_prevBtn.transform.parent = this.gameObject.transform;
		_prevBtn.name = BasicButton.SCORE_PREV;
		_prevBtn.transform.localPosition = bPos;
		_prevBtn.GetComponent<Renderer>().enabled = false;
	}

	void addBestScore() {
		// high score display
		_scoreBest = Instantiate(scoreBestDisplayPF) as GameObject;
		_scoreBest.transform.parent = this.gameObject.transform;
		Vector3 sbPos = new Vector3(-1, -0.45f, 0);
		_scoreBest.transform.localPosition = sbPos;
		// Sets sorting order 9 only on the display's own renderer; its digit children keep their
		// own order.
		_scoreBest.GetComponent<Renderer>().sortingOrder = 9;
		ScoreDisplayMenu scoreDisplay = _scoreBest.GetComponent<ScoreDisplayMenu>();
		// This must be set before the display's Start reads it; Unity runs Start for a new
		// instance later, before its first Update, so the value is in place in time.
		scoreDisplay.numToDisplay = GameController.scoreHigh;
	}

	/// <summary>
	/// Ten unparented lines at world y from 0.6 down in 0.12 steps, the last at -0.48.
	/// </summary>
	void createScoreTableLines() {
		Vector3 strP = new Vector3(0, 0.6f, 0);
		for (int i=0; i<10; i++) {
			GameObject lineGO = Instantiate(highScoreLinePF) as GameObject;
			lineGO.transform.position = strP;
			_highScoreLines.Add(lineGO);
			strP.y -= 0.12f;
		}
	}

	void addSubmitPanel() {
		_submitPanel = Instantiate(submitScorePF) as GameObject;
		_submitPanel.transform.parent = this.gameObject.transform;
		_submitPanel.transform.localPosition = new Vector3(-0.2f, -0.8f, 0);
	}

	void Update() {
		// After a submit completes, the current page reloads so the new entry can show; clearing
		// each flag makes each event run once.
		if (HighScore.instance.isSubmitted) {
			HighScore.instance.Retrieve(1+scorePage*10);
			HighScore.instance.isSubmitted = false;
		}
		if (HighScore.instance.isLoaded) {
			UpdateHighScoreTable();
			HighScore.instance.isLoaded = false;
		}
		// Typing stays live once the field has been clicked or while any name text exists.
		if (isFieldActive || playerName != string.Empty) {
			// oldBackSpace makes a held Backspace remove just one letter per press, and in a frame
			// that removes a letter, that frame's typed text is not added.
			if (Input.GetKey(KeyCode.Backspace) && !oldBackSpace && playerName.Length > 0) {
				playerName = playerName.Remove(playerName.Length - 1);
				oldBackSpace = true;
			} else {
				playerName += GetFormatedStringFromInput(Input.inputString);
				// For example, 11 letters plus 3 typed gives 14, which is cut back to 12.
				playerName = playerName.Substring(0, playerName.Length > maxStringLength ? maxStringLength : playerName.Length);
			}
			oldBackSpace = Input.GetKey(KeyCode.Backspace);
			
			if (_submitPanel != null) {
				TextMesh name = _submitPanel.GetComponent<SubmitController>().nameTxt.GetComponent<TextMesh>();
				// Doubling the time and truncating it flips parity every half second, so the "|"
				// cursor shows for half of each second.
				int intervalTime = (int)(Time.timeSinceLevelLoad * 2);
				name.text = playerName;
				if ((intervalTime & 1) == 0) {
					name.text += "|";
				}
			}
		} else {
				// Until then, a left click inside the submit panel's Collider2D turns name entry
				// on.
				Vector2 touchPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
				if (_submitPanel != null && _submitPanel.GetComponent<Collider2D>() && _submitPanel.GetComponent<Collider2D>().OverlapPoint(touchPos) && Input.GetMouseButtonDown(0)) {
					isFieldActive = true;
				}
		}
		// Runs every frame so teardown happens on the first frame the state leaves SCORES.
		onRemoveHandler();
	}
	
	/// <summary>
	/// First sets all ten lines to this page's expected ranks with "..." placeholders (page 2 shows
	/// 21. to 30.), then overwrites as many lines as entries arrived, up to ten, using each entry's
	/// own rank. highScores is read from index 0, so it holds only the current page.
	/// </summary>
	protected void UpdateHighScoreTable() {
		int numPerPage = 10;
		int minNum = scorePage * numPerPage;
		int maxNum = (scorePage+1) * numPerPage;
		if (maxNum >= HighScore.instance.highScores.Count) {
			maxNum = HighScore.instance.highScores.Count;
		}
		for (int i=0; i<numPerPage; i++) {
			_highScoreLines[i].GetComponent<HighScoreLine>().displayRank((minNum+i+1).ToString()+".");
			_highScoreLines[i].GetComponent<HighScoreLine>().displayName("...");
			_highScoreLines[i].GetComponent<HighScoreLine>().displayScore("...");
		}
		for (int i=0; i<numPerPage; i++) {
			if (i >= HighScore.instance.highScores.Count) break;
			HighScoreLine line = _highScoreLines[i].GetComponent<HighScoreLine>();
			HighScore.Score score = HighScore.instance.highScores[i];
			line.displayRank(score.rank.ToString()+". ");
			line.displayName(score.userName.ToUpper());
			line.displayScore(score.value.ToString());
		}
		updateButtons();
	}

	/// <summary>
	/// Next is shown only when a full ten entries came back, so a last page of exactly ten still
	/// shows it.
	/// </summary>
	void updateButtons() {
		if (scorePage > 0) {
			_prevBtn.GetComponent<Renderer>().enabled = true;
		} else {
			_prevBtn.GetComponent<Renderer>().enabled = false;
		}
		if (HighScore.instance.highScores.Count < 10) {
			_nextBtn.GetComponent<Renderer>().enabled = false;
		} else {
			_nextBtn.GetComponent<Renderer>().enabled = true;
		}
	}
	
	/// <summary>
	/// Retrieve takes the first rank to fetch: page 0 starts at 1, page 1 at 11.
	/// </summary>
	public void viewNextScores() {
		scorePage++;
		HighScore.instance.Retrieve((scorePage*10)+1);
	}
	
	public void viewPrevScores() {
		scorePage--;
		// The clamp keeps the page at zero when called on the first page.
		if (scorePage < 0) scorePage = 0;
		HighScore.instance.Retrieve((scorePage*10)+1);
	}
	
	/// <summary>
	/// Once the service sets isSubmitted, Update reloads the current page.
	/// </summary>
	public void submitScore() {
		HighScore.instance.Submit(playerName, GameController.scoreHigh, 0);
		if (_submitPanel != null) {
			Destroy(_submitPanel);
		}
	}

	/// <summary>
	/// Upper-cases the input and keeps only A to Z, so digits, spaces and control characters in
	/// inputString are dropped; "ab1 c" becomes "ABC".
	/// </summary>
	protected string GetFormatedStringFromInput(string input)
	{
		input = input.ToUpper();
		string formated = string.Empty;
		for (int i = 0; i < input.Length; ++i)
		{
			if (input[i] >= 'A' && input[i] <= 'Z')
			{
				formated += input[i];
			}
		}
		
		return formated;
	}

    /// <summary>
    /// The tiles and table lines are not children of this object, so they are destroyed one by one;
    /// destroying this object at the end also removes its remaining children, such as the
    /// best-score display.
    /// </summary>
    void onRemoveHandler() {
		if (_gc.state != _gc.SCORES) {
			if (_highScoreLines != null) {
				for (int i=0; i<_highScoreLines.Count; i++) {
					Destroy(_highScoreLines[i]);
				}
			}
			if (_submitPanel != null) {
				Destroy(_submitPanel);
			}
			if (_nextBtn != null) {
				Destroy(_nextBtn);
			}
			if (_prevBtn != null) {
				Destroy(_prevBtn);
			}
			if (_btnHome != null) {
				Destroy(_btnHome);
			}
			for (int i=_tiles.Length-1; i>=0; i--) {
				Destroy(_tiles[i]);
			}
			_tiles = null;
			Destroy(this.gameObject);
		}
	}
}
