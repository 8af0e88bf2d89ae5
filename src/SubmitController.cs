/*
 * Builds a score-submit row under this object in Start. An input text instance goes to the left,
 * sorted one place above this renderer in the same sorting layer so it draws on top, and a submit
 * button goes to the right.
 */
using UnityEngine;

public class SubmitController : MonoBehaviour {

	public GameObject submitBtnPF;
	GameObject _submitBtn;

	public GameObject inputTxtPF;
	public GameObject nameTxt;

	// Use this for initialization
	void Start () {
		//	Positioning
		nameTxt = GameObject.Instantiate(inputTxtPF) as GameObject;
		// Parenting before setting localPosition makes the offset relative to this object.
		nameTxt.transform.parent = gameObject.transform;
		nameTxt.transform.localPosition = new Vector3(-0.38f, 0.05f, 0f);

		//	Layering
		nameTxt.GetComponent<SortingLayerExposer>().updateSortingOrder(GetComponent<Renderer>().sortingLayerName, GetComponent<Renderer>().sortingOrder+1);

		addButton();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void addButton() {
		_submitBtn = GameObject.Instantiate(submitBtnPF) as GameObject;
		_submitBtn.transform.parent = gameObject.transform;
		_submitBtn.transform.localPosition = new Vector3(0.65f, 0f, 0f);
		// The button is given the BasicButton.SUBMIT_SCORE name.
		_submitBtn.name = BasicButton.SUBMIT_SCORE;
	}

}
