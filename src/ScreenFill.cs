/*
 * Stretches this sprite so its renderer bounds cover the main camera's view. getScreenEdges reads
 * the world points of viewport corners (0,0) and (1,1), and Start divides the view's width and
 * height by the sprite's current bounds to get the new X and Y scale.
 */
using UnityEngine;

public class ScreenFill : MonoBehaviour {
	float edgeRight;
	float edgeLeft;
	float edgeTop;
	float edgeBtm;

	void Start() {
		getScreenEdges();
		SpriteRenderer img = GetComponent<Renderer>() as SpriteRenderer;
		float w = GetComponent<Renderer>().bounds.size.x;
		float h = GetComponent<Renderer>().bounds.size.y;

		float sW = edgeRight-edgeLeft;
		float sH = edgeTop-edgeBtm;

		float newScaleX = sW/w;
		float newScaleY = sH/h;

		img.transform.localScale = new Vector3(newScaleX, newScaleY, 1);
	}

	void getScreenEdges() {
		Vector3 tR = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
		edgeRight = tR.x;
		edgeTop = tR.y;
		Vector3 bL = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		edgeLeft = bL.x;
		edgeBtm = bL.y;
	}
}
