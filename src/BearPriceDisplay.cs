/*
 * Shows a whole number as a row of NumPF digit sprites centred on the object's starting position.
 * addDigits must run first: it creates the digit objects and records that position. displayInt
 * then shows each digit, lays the digits out by their sprite widths and shifts the parent to
 * centre them, and resetDisplay clears them.
 */
using UnityEngine;

public class BearPriceDisplay : MonoBehaviour {

    public GameObject NumPF;

    GameObject[] _nums;

    public bool useLargeFont;
    Vector3 _startPos;

    int _numToDisplay;

    float _spacer = 0.01f;

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// numDigits must cover the longest number displayInt will be given, since displayInt uses one
    /// child per decimal digit.
    /// </summary>
    public void addDigits(int numDigits) {
        _startPos = transform.position;
        _nums = new GameObject[numDigits];

        float px = -_spacer;
        for (int i = 0; i < _nums.Length; i++) {
            Vector3 c = new Vector3(px, 0f, 0f);
            GameObject g = Instantiate(NumPF) as GameObject;
            g.transform.parent = this.gameObject.transform;
            g.transform.localPosition = c;
            g.GetComponent<NumberFrame>().useLargeFont = useLargeFont;
            _nums[i] = g;
            px += _spacer;
        }
    }

    public void displayInt(int num) {
        string largestring = num.ToString();   // int tostring()
        int lslen = largestring.Length;

        float px = 0f;

        float halfw = 0f;
        
        for (int i = 0; i < lslen; i++) {

            int digit_i = largestring[i] - '0';

            GameObject digit = _nums[i];
            NumberFrame aNumberFrame = digit.GetComponent<NumberFrame>();
            aNumberFrame.show(digit_i);

            // Each digit is placed by its centre. With two digits 0.2 wide, the centres land at
            // 0.1 and 0.31 and px ends at 0.52. Removing the trailing spacer leaves a width of
            // 0.51, so the parent moves left by 0.255 from its start.
            halfw = digit.GetComponent<SpriteRenderer>().bounds.size.x * 0.5f;
            px += halfw;

            Vector3 pos = digit.transform.localPosition;
            pos.x = px;
            digit.transform.localPosition = pos;
            px += _spacer + halfw;
        }

        Vector3 temp = _startPos;
        temp.x = _startPos.x + ((px - _spacer) * -0.5f);
        transform.position = temp;
    }

    public void resetDisplay() {
        for (int i = 0; i < _nums.Length; i++) {
            GameObject gi = _nums[i];
            NumberFrame aNumberFrame = gi.GetComponent<NumberFrame>();
            aNumberFrame.clear();
        }

        Vector3 pos = transform.position;
        pos.x = 0f;
        transform.position = pos;
    }
}
