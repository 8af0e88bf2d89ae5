/*
 * Builds and runs the shop overlay: on start it spawns a home button, a coin counter, a price tag
 * and one purchase button as children or siblings of this object, then each frame watches the
 * static typeIndex against GameController.bearType and the bearPurchaseUpdate flag to refresh
 * them. The curtain decides when the shown bear type actually changes, and this class only reacts
 * to that change. Buying goes through the static payForBear, which raises the flag that Update
 * consumes. When the game state leaves SHOP, the overlay either slides away in ROLL_IN or is
 * destroyed at once in GAME_OVER or START_MENU.
 */
using UnityEngine;

public class ShopControl : MonoBehaviour {

	private GameController _gc;		// game controller

	// collect gps
	public GameObject HomeBtnPF;
	private GameObject _homeBtn;
	public GameObject tilePF;		// background using 4x4 tiles, prefabs viaInspector
	private GameObject[] _tiles;	// array of tiles, to be updated after device rotation or window resize for iOS Safari

	public GameObject BtnBuyPF;
	public GameObject BtnSelectPF;
	public GameObject BtnDummyCannotBuyPF;
	public GameObject BtnSelectedPF;
	/// <summary>
	/// Bear index currently on display; static so payForBear can read it without an instance, and
	/// compared with GameController.bearType in Update to detect a curtain-driven change.
	/// </summary>
	public static int typeIndex;
	private GameObject _buyBtn;
	private Vector3 _btnPos;

	// bear price tag
	public GameObject CoinsCollectedPF;
	private GameObject _coinsCollected;
	public GameObject BearPricePF;
	private GameObject _priceTag;

	// curtain
	public GameObject curtain;
	private ShopCurtainControl _curtainControl;
	/// <summary>
	/// Type that counts as selected when choosing between the "selected" and "select" buttons; in
	/// this class it is set only once, in Start.
	/// </summary>
	public static int lastBearTypeSelected;
	public static bool bearPurchaseUpdate;	// a bear is bought, update titles

	private bool _slideOut;				// if coming from IN_GAME state, slide off the screen
	private Vector3 _endPos = new Vector3(0, 2.2f, 0);
	private float vy;					// vertical speed in slide out mode


	/// <summary>
	/// Layout is fixed in world units; the price tag is not parented to this object, so cleanUp
	/// destroys it explicitly.
	/// </summary>
	void Start () {
		// get game controller
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();

		// create home button
		_homeBtn = Instantiate(HomeBtnPF) as GameObject;
		_homeBtn.name = BasicButton.HOME;
		Vector3 v3 = transform.position;
		v3.x = 0.8f;
		v3.y = -0.7f;
		_homeBtn.transform.position = v3;
		_homeBtn.transform.parent = gameObject.transform;

		// get bear title on shop curtain
		_curtainControl = curtain.GetComponent<ShopCurtainControl>();

		// display coins collected
		_coinsCollected = Instantiate(CoinsCollectedPF) as GameObject;
		v3 = transform.position;
		v3.x = -0.85f;
		v3.y = -0.73f;
		_coinsCollected.transform.position = v3;
		_coinsCollected.transform.parent = gameObject.transform;

		// display bear price
		_priceTag = Instantiate(BearPricePF) as GameObject;
		v3.x = 0;
		v3.y = -0.4f;
		_priceTag.transform.position = v3;
		// The price display gets three digits before the first displayInt call.
		_priceTag.GetComponent<BearPriceDisplay>().addDigits(3);
		// Must run before setPurchaseButton, because it sets typeIndex, which the button logic
		// reads.
		displayBearPrice();

		// buy button
		_btnPos = transform.position;
		_btnPos.y = -0.7f;
		lastBearTypeSelected = GameController.bearType;
		setPurchaseButton();
	}

	/// <summary>
	/// Picks one of four buttons: selected (owned and current), select (owned), buy (coins &gt;=
	/// price) or cannot_buy. The button's name serves as its state tag, so the button is rebuilt
	/// only when the required kind differs from the current one, and repeated calls leave a correct
	/// button alone.
	/// </summary>
	private void setPurchaseButton() {
		if (GameController.bearsUnlocked[typeIndex]) {		// unlocked
			if (typeIndex == lastBearTypeSelected) {		// show as unlocked & selected
				if (_buyBtn != null) {
					if (_buyBtn.name != BasicButton.SHOP_SELECTED) {
						Destroy(_buyBtn);
						_buyBtn = Instantiate(BtnSelectedPF) as GameObject;
						_buyBtn.name = BasicButton.SHOP_SELECTED;
						_buyBtn.transform.position = _btnPos;
						_buyBtn.transform.parent = gameObject.transform;
					}
				} else {		// create the button
					_buyBtn = Instantiate(BtnSelectedPF) as GameObject;
					_buyBtn.name = BasicButton.SHOP_SELECTED;
					_buyBtn.transform.position = _btnPos;
					_buyBtn.transform.parent = gameObject.transform;
				}
			} else {		// show as "select"
				if (_buyBtn != null) {
					if (_buyBtn.name != BasicButton.SHOP_SELECT) {
						Destroy(_buyBtn);
						_buyBtn = Instantiate(BtnSelectPF) as GameObject;
						_buyBtn.name = BasicButton.SHOP_SELECT;
						_buyBtn.transform.position = _btnPos;
						_buyBtn.transform.parent = gameObject.transform;
					}
				} else {
					_buyBtn = Instantiate(BtnSelectPF) as GameObject;
					_buyBtn.name = BasicButton.SHOP_SELECT;
					_buyBtn.transform.position = _btnPos;
					_buyBtn.transform.parent = gameObject.transform;
				}
			}
		} else if (GameController.coins >= GameController.bearPrices[typeIndex]) {		// can purchase
			if (_buyBtn != null) {
				if (_buyBtn.name != BasicButton.SHOP_BUY) {
					Destroy(_buyBtn);
					_buyBtn = Instantiate(BtnBuyPF) as GameObject;
					_buyBtn.name = BasicButton.SHOP_BUY;
					_buyBtn.transform.position = _btnPos;
					_buyBtn.transform.parent = gameObject.transform;
				}
			} else {
				_buyBtn = Instantiate(BtnBuyPF) as GameObject;
				_buyBtn.name = BasicButton.SHOP_BUY;
				_buyBtn.transform.position = _btnPos;
				_buyBtn.transform.parent = gameObject.transform;
			}
		} else {		// can't purchase
			if (_buyBtn != null) {
				if (_buyBtn.name != "cannot_buy") {
					Destroy(_buyBtn);
					_buyBtn = Instantiate(BtnDummyCannotBuyPF) as GameObject;
					_buyBtn.name = "cannot_buy";
					_buyBtn.transform.position = _btnPos;
					_buyBtn.transform.parent = gameObject.transform;
				}
			} else {
				_buyBtn = Instantiate(BtnDummyCannotBuyPF) as GameObject;
				_buyBtn.name = "cannot_buy";
				_buyBtn.transform.position = _btnPos;
				_buyBtn.transform.parent = gameObject.transform;
			}
		}
	}

	/// <summary>
	/// Syncs typeIndex to the current bear type and clears the price; a price is written only for
	/// locked bears, so owned bears show an empty tag.
	/// </summary>
	private void displayBearPrice() {
		typeIndex = GameController.bearType;

		_priceTag.GetComponent<BearPriceDisplay>().resetDisplay();
		if (!GameController.bearsUnlocked[typeIndex]) {
			_priceTag.GetComponent<BearPriceDisplay>().displayInt(GameController.bearPrices[typeIndex]);
		}
	}

	/// <summary>
	/// Deducts the price, unlocks the bear and persists both; it does not check the balance itself.
	/// Example: 120 coins and price 100 leave 20. The flag makes the next Update refresh the button
	/// and both coin displays.
	/// </summary>
	public static void payForBear() {
		bearPurchaseUpdate = true;
		GameController.coins -= GameController.bearPrices[typeIndex];
		SaveData.saveCoins(GameController.coins);
		GameController.bearsUnlocked[typeIndex] = true;
		SaveData.saveBearsUnlocked(typeIndex);
	}
		
	/// <summary>
	/// Fills the screen rectangle from the controller edges with a grid of tiles centred on the
	/// origin. Example: width 3.2 and tile width 1 give ceil(3.2) = 4 columns starting at x = -1.6
	/// + 0.5 = -1.1.
	/// </summary>
	private void addTiles() {
		// create tiles
		float localWidth = _gc.edgeRight - _gc.edgeLeft;
		float localHeight = _gc.edgeTop - _gc.edgeBtm;
		float tileSize = tilePF.GetComponent<SpriteRenderer>().bounds.size.x;
		float tileSizeY = tilePF.GetComponent<SpriteRenderer>().bounds.size.y;
		float startingX = localWidth * -0.5f + tileSize * 0.5f;
		float startingY = localHeight * -0.5f + tileSizeY * 0.5f;
		int tilesX = Mathf.CeilToInt(localWidth / tileSize);	// number of tiles along x axis
		int tilesY = Mathf.CeilToInt(localHeight / tileSizeY);	// number of tiles along y axis
		int totalTiles = tilesX * tilesY;
		int counter = 0;
		_tiles = new GameObject[totalTiles];		// tiles to be repositioned onWindowResize
		for (float i = 0f; i < localWidth; i += tileSize) {
			for (float j = 0f; j < localHeight; j += tileSizeY) {
				GameObject go = Instantiate(tilePF) as GameObject;
				go.transform.position = new Vector3 (startingX + i, startingY + j, 0f);
				_tiles[counter] = go;
				counter++;
				// Floating-point stepping can run one more loop pass than the ceil-based count;
				// this stop keeps writes inside _tiles.
				if (counter >= totalTiles) return;		// for iOS Safari, {0.78 is-not.eql. 0.78 } somehow true, 29 extra loops, last 3 tiles at (960, -22.4), (960, -21.4), (960, -20.4)
			}
		}
	}

	/// <summary>
	/// Any state other than SHOP, ROLL_IN, GAME_OVER or START_MENU leaves the shop idle but alive.
	/// </summary>
	void Update () {
		// which state to deactivate this controller
		if (_gc.state != _gc.SHOP) {
			if (_gc.state == _gc.ROLL_IN) {
				slideOutManager();
			} else if (_gc.state == _gc.GAME_OVER || _gc.state == _gc.START_MENU) {
				cleanUp();
			}
			return;
		}

		// update what is shown on the screen after change bear type
		if (typeIndex != GameController.bearType || bearPurchaseUpdate) {
			displayBearPrice();
			setPurchaseButton();
			if (bearPurchaseUpdate) {
				bearPurchaseUpdate = false;
				_coinsCollected.GetComponent<ShopCoinDisplay>().resetDisplay();
				_coinsCollected.GetComponent<ShopCoinDisplay>().displayInt(GameController.coins);
				GameObject menu = GameObject.FindWithTag("Menu");
				if (menu != null) {
					menu.GetComponent<MenuControl>().updateCoinDisplay();
				}
			}
		}
	}

	/// <summary>
	/// The first call starts moving down at 0.05 per frame. That step is not scaled by time, while
	/// vy grows by about 0.6 per second, so the overlay dips and then rises after roughly 0.083 s.
	/// Because the end test compares against vy, it can only pass once vy is positive, near y =
	/// 2.2.
	/// </summary>
	private void slideOutManager() {
		if (!_slideOut) {
			_slideOut = true;
			vy = -0.05f;
		}
		Vector3 v3 = transform.position;
		float cy = v3.y + vy;
		if (Mathf.Abs(cy - _endPos.y) < vy) {
			cleanUp();
		} else {
			v3.y = cy;
			transform.position = v3;
		}
		vy += 60f * 0.01f * Time.deltaTime;
	}

	/// <summary>
	/// Children would go with gameObject anyway, but the price tag is a separate root object and
	/// needs its own Destroy.
	/// </summary>
	private void cleanUp() {
		if (_buyBtn != null) Destroy(_buyBtn);
		if (_coinsCollected != null) Destroy(_coinsCollected);
		if (_priceTag != null) Destroy(_priceTag);
		Destroy(gameObject);
	}

	// to be called by shop scene buttons
	public void changeToNextBearType() {
		_curtainControl.closeCurtains(GameController.getNextBearType());
	}

	public void changeToPrevBearType() {
		_curtainControl.closeCurtains(GameController.getPrevBearType());
	}

	// end of Shopcontrol
}
