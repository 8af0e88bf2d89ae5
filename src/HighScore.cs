/*
 * The web version's online leaderboard. Retrieve fetches ten entries from a rank into
 * highScores and sets isLoaded; Submit sends the player's entry, records it as the last score
 * submitted and sets isSubmitted once the server has it. The server answers in XML:
 * <scores><score rank="1" name="BEAR" value="12"/></scores>.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class HighScore : MonoBehaviour {

	public static HighScore instance;

	protected string highScoresURL = "http://www.ralnozo.example/interchange/highscores/";
	protected string gameIdentifier = "rollerpolar";

	public class Score {
		public int rank;
		public string userName;
		public int value;
	}

	public List<Score> highScores = new List<Score>();
	public bool isLoaded;
	public bool isSubmitted;

	void Awake() {
		instance = this;
	}

	public void Retrieve(int firstRank) {
		WWW www = new WWW(highScoresURL + "?app=" + gameIdentifier + "&start=" + firstRank + "&count=10");
		StartCoroutine(WaitForScores(www));
	}

	IEnumerator WaitForScores(WWW www) {
		yield return www;
		if (www.error != null) yield break;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(www.text);
		highScores = new List<Score>();
		foreach (XmlNode node in xmlDoc.GetElementsByTagName("score")) {
			Score s = new Score();
			s.rank = int.Parse(node.Attributes.GetNamedItem("rank").Value);
			s.userName = node.Attributes.GetNamedItem("name").Value;
			s.value = int.Parse(node.Attributes.GetNamedItem("value").Value);
			highScores.Add(s);
		}
		isLoaded = true;
	}

	public void Submit(string userName, int score, int level) {
		WWW www = new WWW(highScoresURL + "submit?app=" + gameIdentifier + "&name=" + System.Uri.EscapeDataString(userName)
			+ "&score=" + score + "&level=" + level);
		StartCoroutine(WaitForSubmit(www, score));
	}

	IEnumerator WaitForSubmit(WWW www, int score) {
		yield return www;
		if (www.error != null) yield break;
		PlayerPrefs.SetInt("lastScoreSubmitted", score);
		isSubmitted = true;
	}
}
