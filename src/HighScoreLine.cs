/*
 * One line of the web scores table: rank, name and score, each in its own text mesh.
 */
using UnityEngine;

public class HighScoreLine : MonoBehaviour {

	public GameObject rankTxt;
	public GameObject nameTxt;
	public GameObject scoreTxt;

	public void displayRank(string rank) {
		rankTxt.GetComponent<TextMesh>().text = rank;
	}

	public void displayName(string userName) {
		nameTxt.GetComponent<TextMesh>().text = userName;
	}

	public void displayScore(string score) {
		scoreTxt.GetComponent<TextMesh>().text = score;
	}
}
