/*
 * Shows GameController.coins as digit sprites centred on the object's starting x. Start creates
 * one child per character of the current coin count, lays them out, then finds the controller that
 * Update reads. In the GAME_OVER state at start, all digits get sorting order 0. Update moves the
 * digits to the "BG" sorting layer while the state is CREDITS and back to "Shop" otherwise;
 * _isShowing makes each switch run once per change.
 */
using UnityEngine;

public class ShopCoinDisplay : MonoBehaviour {
	GameController _gc;
    public GameObject NumPF;
    public bool useLargeFont;

    GameObject[] _nums;
    Vector3      _startPos;
    
    float        _spacer = 0.01f;

    bool         _isShowing = true;

    void Start() {
        _startPos = transform.position;
        string str = GameController.coins.ToString();
        int sLen = str.Length;
		// The number of digit children is fixed here from the current coin count's length.
		addDigits(sLen);
        displayInt(GameController.coins);
		_gc = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		if (_gc.state == _gc.GAME_OVER) {
			zeroSortingOrder();
		}
    }

	void Update() {
		if (_gc.state == _gc.CREDITS) {
			if (_isShowing) {
				_isShowing = false;
				hideNumbers();
			}
		} else {
			if (!_isShowing) {
				_isShowing = true;
				showNumbers();
			}
		}
	}
    
    void addDigits(int numDigits) {
		_nums = new GameObject[numDigits];
        float sW = -_spacer;
        for (int i=0; i<_nums.Length; i++) {
            Vector3 pos = new Vector3(sW, 0, 0);
            GameObject num = Instantiate(NumPF) as GameObject;
            num.transform.parent = this.gameObject.transform;
                        
            num.transform.localPosition = pos;
            
            num.GetComponent<NumberFrame>().useLargeFont = useLargeFont;
			_nums[i] = num;
			sW += _spacer;
        }
    }
    
	/// <summary>
	/// Each centre goes at the running total, in the same way as the score display: three digits
	/// 0.08 wide with a 0.01 spacer land at 0.04, 0.13 and 0.22, and totW ends at 0.27. The row is
	/// then 0.26 wide, so the object moves to _startPos.x - 0.13.
	/// </summary>
	public void displayInt(int num) {
		string str = num.ToString();
		int n = str.Length;
        float totW = 0;
        float sW   = 0;
		for (int i=0; i<n; i++) {
			int digit = str[i] - '0';
			GameObject obj = _nums[i];
			NumberFrame nf = obj.GetComponent<NumberFrame>();
			nf.show(digit);
			
			sW = obj.GetComponent<SpriteRenderer>().bounds.size.x*0.5f;
			totW += sW;
			Vector3 pos = obj.transform.localPosition;
			pos.x = totW;
			obj.transform.localPosition = pos;
			totW += _spacer+sW;
		}
        // Only x is recomputed; y and z keep their current values.
        Vector3 nPos = transform.position;
        nPos.x = _startPos.x + (totW-_spacer)*-0.5f;
        transform.position = nPos;
	}
	
	/// <summary>
	/// Clears the frames but leaves the object's position alone.
	/// </summary>
	public void resetDisplay() {
		for (int i=0; i<_nums.Length; i++) {
			GameObject obj = _nums[i];
			NumberFrame nf = obj.GetComponent<NumberFrame>();
			nf.clear();
		}
	}

	public void zeroSortingOrder() {
		for (int i=0; i<_nums.Length; i++) {
			GameObject obj = _nums[i];
			obj.GetComponent<SpriteRenderer>().sortingOrder = 0;
		}
	}
	
	/// <summary>
	/// Hides the digits by moving them to the "BG" sorting layer rather than turning off their
	/// renderers.
	/// </summary>
	void hideNumbers() {
		for (int i=0; i<_nums.Length; i++) {
			GameObject obj = _nums[i];
			obj.GetComponent<SpriteRenderer>().sortingLayerName = "BG";
		}
	}
	
	/// <summary>
	/// Always restores "Shop", whatever layer the prefab started with.
	/// </summary>
	void showNumbers() {
		for (int i=0; i<_nums.Length; i++) {
			GameObject obj = _nums[i];
			obj.GetComponent<SpriteRenderer>().sortingLayerName = "Shop";
		}
	}
}
