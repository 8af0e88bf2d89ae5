/*
 * Runs the title screen. Start spawns the title pieces, the shop button (plus a Google+ button on
 * Android) and the menu music. Update ignores input in the credits, scores and shop states or
 * while the pop-up ad's sprite is shown, and it blinks the start prompt. A tap outside the cog and
 * the buttons, or the space key, sets _clicked once and slides the ball out. startGame then takes
 * one step every 0.25 seconds: it slides out the roller and then the polar piece, and finally
 * calls startNewGame and destroys this menu.
 */
using UnityEngine;

public class TitleMenu : MonoBehaviour {

	GameController _gc;

	public GameObject copyrightPF;

	public GameObject titleBallPF;
	public GameObject titleRollerPF;
	public GameObject titlePolarPF;

	GameObject _ball;
	GameObject _roller;
	GameObject _polar;
	GameObject _copyright;

	public GameObject shopBtnPF;
	GameObject _btnShop;
	public GameObject googlePF;
	GameObject _btnGoogle;

	GameObject _start;


	float _time;
	float _gap = 0.25f;
	int _triggered = 0;

	bool _clicked;

	void Start () {
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		_start = GameObject.FindWithTag("Start");
		init();
	}

	void init() {
		_clicked = false;

		Vector3 p = new Vector3(0f,0f,0f);

		p.y = 0.2f;
		_ball = Instantiate(titleBallPF, p, Quaternion.identity) as GameObject;

		p.y = 0.15f;
		_roller = Instantiate(titleRollerPF, p, Quaternion.identity) as GameObject;

		p.y = -0.58f;
		_polar = Instantiate(titlePolarPF, p, Quaternion.identity) as GameObject;

		p.y = -1f;
		_copyright = Instantiate(copyrightPF, p, Quaternion.identity) as GameObject;
		_copyright.name = BasicButton.COPYRIGHT;


		//------------------------------
		//	Store
		//------------------------------
		_btnShop = GameObject.Instantiate(shopBtnPF) as GameObject;
		_btnShop.name = BasicButton.SHOP;

		//------------------------------
		//	Google+
		//------------------------------
		float r = _btnShop.GetComponent<SpriteRenderer>().bounds.size.x * 0.6f;
		Vector3 pos;
		// On Android the shop sits bottom-left so the Google+ button can take the top-left corner;
		// on other platforms the shop is top-left.
		if(GameSettings.getPlatform() == GameSettings.PlatformTypes.android) {
			pos = new Vector3(_gc.edgeLeft + r, _gc.edgeBtm + r, 0);
			createGooglePlusBtn();
		} else {
			pos = new Vector3(_gc.edgeLeft + r, _gc.edgeTop - r, 0);
		}
		_btnShop.transform.position = pos;

		SoundManager.PlayMusic(SoundManager.SoundMusicTypes.menu_music, 0.5f, 0);
	}

	void createGooglePlusBtn() {
		_btnGoogle = GameObject.Instantiate(googlePF) as GameObject;
		_btnGoogle.name = BasicButton.GOOGLE_PLUS;

		float r = _btnGoogle.GetComponent<SpriteRenderer>().bounds.size.x * 0.6f;
		_btnGoogle.transform.position = new Vector3(_gc.edgeLeft + r, _gc.edgeTop - r, 0);
	}


	bool cogIntersect(Vector3 v3) {
		// The cog is looked up by tag on every check. Points exactly on the bounds edges count as
		// inside.
		GameObject cog = GameObject.FindWithTag("Cog");
		if(v3.x < cog.GetComponent<SpriteRenderer>().bounds.min.x) 	return false;
		if(v3.x > cog.GetComponent<SpriteRenderer>().bounds.max.x)	return false;
		if(v3.y < cog.GetComponent<SpriteRenderer>().bounds.min.y)	return false;
		if(v3.y > cog.GetComponent<SpriteRenderer>().bounds.max.y)	return false;

		return true;
	}

	bool shopBtnIntersect(Vector3 v3) {
		if(v3.x < _btnShop.GetComponent<SpriteRenderer>().bounds.min.x) 	return false;
		if(v3.x > _btnShop.GetComponent<SpriteRenderer>().bounds.max.x)	return false;
		if(v3.y < _btnShop.GetComponent<SpriteRenderer>().bounds.min.y)	return false;
		if(v3.y > _btnShop.GetComponent<SpriteRenderer>().bounds.max.y)	return false;
		
		return true;
	}

	bool googleBtnIntersect(Vector3 v3) {
		if(v3.x < _btnGoogle.GetComponent<SpriteRenderer>().bounds.min.x) 	return false;
		if(v3.x > _btnGoogle.GetComponent<SpriteRenderer>().bounds.max.x)	return false;
		if(v3.y < _btnGoogle.GetComponent<SpriteRenderer>().bounds.min.y)	return false;
		if(v3.y > _btnGoogle.GetComponent<SpriteRenderer>().bounds.max.y)	return false;
		
		return true;
	}

	void Update () {
		if(_gc.state == _gc.CREDITS || _gc.state == _gc.SCORES) return;

		//	Ad currently displayed
		if(_gc.popUpAd.GetComponent<SpriteRenderer>().enabled == true) {
			return;
		}

		if(_gc.state == _gc.SHOP) {
			_start.GetComponent<SpriteRenderer>().enabled = false;
			return;
		}

		if(InputHandler.touchDown == true) {
			bool b1 = cogIntersect(InputHandler.touchPos);
			// The null checks skip buttons that were never created or were already destroyed,
			// since Unity objects compare equal to null after destruction.
			bool b2 = _btnShop != null && shopBtnIntersect(InputHandler.touchPos);
			bool b3 = _btnGoogle != null && googleBtnIntersect(InputHandler.touchPos);

			if(b1 == false && b2 == false && b3 == false) {
				if(_clicked == false) {
					// _time starts at the gap, so startGame acts 0.25, 0.5 and 0.75 seconds after
					// the click.
					_time = _gap;
					_clicked = true;
					_ball.GetComponent<TitleSliderControl>().slideOut();

					SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click);
				}
			}
		}

		if(Input.GetKeyDown("space")) {
			if(_clicked == false) {
				_time = _gap;
				_clicked = true;
				_ball.GetComponent<TitleSliderControl>().slideOut();

				SoundManager.PlaySFX(SoundManager.SFXTypes.btn_click);
			}
		}

		//-------------------------
		//	Animation
		//-------------------------
		if(_clicked == true) {
			startGame();
		} else {
			// i alternates every half second, so the prompt is hidden for the first 0.5 seconds
			// and shown for the next 0.5.
			int i = (int) (Time.timeSinceLevelLoad * 2);
			i %= 2;

			if (i == 0) {
				_start.GetComponent<SpriteRenderer>().enabled = false;
			} else {
				_start.GetComponent<SpriteRenderer>().enabled = true;
			}
		}

		//	Watch fall in time for transition.
		if(_gc.state == _gc.ROLL_IN) {
			// Destroyed objects compare as null, so this cleanup runs only if the click sequence
			// has not already removed the shop button.
			if(_btnShop != null) {
				Destroy(_btnShop);
				Destroy(_roller);
				Destroy(_polar);
				Destroy(_ball);
				if(_btnGoogle != null) {
					Destroy(_btnGoogle);
				}
				_copyright.GetComponent<FadeControl>().remove(0.05f);
				Destroy(gameObject);
			}
		}
	
	}

	void startGame() {
		_time -= Time.deltaTime;
		if(_time <= 0) {
			_time += _gap;

			if(_triggered == 0) {
				Destroy(_btnShop);
				if(_btnGoogle != null) {
					Destroy(_btnGoogle);
				}
				_roller.GetComponent<TitleSliderControl>().slideOut();
			} else if(_triggered == 1) {
				_polar.GetComponent<TitleSliderControl>().slideOut();
				_copyright.GetComponent<FadeControl>().remove(0.05f);
			} else {
				_gc.startNewGame();
				Destroy(gameObject);
			}
			_triggered++;

		}
	}

}
