/*
 * Turns the mouse or a touch into one pointer that buttons, the cog, the dropdown and the bear
 * read: touchDown while pressed, and touchPos, the world point under it. On phones the point is
 * kept off screen once the finger has lifted (after the release frame, which buttons click on); on
 * web it follows the mouse so buttons can show their hover sprites. Sits on a scene object that
 * runs before the objects reading it.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour {

	public static bool touchDown;
	public static Vector3 touchPos = new Vector3(-1000f, -1000f, 0f);

	void Awake() {
		touchDown = false;
		touchPos = new Vector3(-1000f, -1000f, 0f);
	}

	void Update() {
		touchDown = Input.GetMouseButton(0);
		if(touchDown || Input.GetMouseButtonUp(0) || GameSettings.getPlatform() == GameSettings.PlatformTypes.web) {
			touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} else {
			touchPos = new Vector3(-1000f, -1000f, 0f);
		}
	}
}
