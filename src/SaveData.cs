/*
 * Static wrappers over PlayerPrefs for the high score, coins, unlocked bears and levels,
 * achievement values and the auto sign-in flag. Missing keys read as 0, which means false for the
 * unlock checks. The exception is canAutoSignIn, which defaults to 1. Only setCanAutoSignIn and
 * forceSDaveToDisk call PlayerPrefs.Save.
 */
using UnityEngine;

public class SaveData : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//SETTERS GETTERS------------------------

	public static void saveHighScore(int score) {
		PlayerPrefs.SetInt("highScore", score);
	}

	public static int getHighScore() {
		return PlayerPrefs.GetInt("highScore");
	}

	public static void saveCoins(int coins) {
		PlayerPrefs.SetInt("coins", coins);
	}
	public static int getSavedCoins() {
		return PlayerPrefs.GetInt("coins");
	}

	public static void saveBearsUnlocked(int bearType) {
		// Each bear type gets its own key, such as "bear_3" for type 3.
		string key = "bear_" + bearType;
		PlayerPrefs.SetInt(key, 1);
	}
	public static bool getBearsUnlocked(int bearType) {
		int result = PlayerPrefs.GetInt("bear_" + bearType);
		// Only the stored value 1 counts as unlocked.
		if(result == 1) {
			return true;
		} else {
			return false;
		}
	}

	public static void setLevelUnlocked(int lvl) {
		string key = "lvl_" + lvl;
		PlayerPrefs.SetInt(key, 1);
	}
	public static bool getLevelUnlocked(int lvl) {
		int result = PlayerPrefs.GetInt("lvl_" + lvl);
		if(result == 1) {
			return true;
		} else {
			return false;
		}
	}

	public static void clearAllSaveData() {
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// The achievement name is the key itself. setAchievementScore writes the same key, so an
	/// achievement's unlock value and score share one slot.
	/// </summary>
	public static void setAchievementUnlocked(string achievement, int val) {
		PlayerPrefs.SetInt(achievement, val);
	}

	public static int isAchievementUnlocked(string achievement) {
		return PlayerPrefs.GetInt(achievement);
	}

	public static void setAchievementScore(string achievement, int score) {
		PlayerPrefs.SetInt(achievement, score);
	}

	public static int getAchievementScore(string achievement) {
		return PlayerPrefs.GetInt(achievement);
	}

	public static void setCanAutoSignIn(int i=1) {
		Debug.Log ("login refused "+i);
		PlayerPrefs.SetInt ("canAutoSignIn",i);
		PlayerPrefs.Save();		
	}
	
	public static bool getCanAutoSignIn() {
		// Defaults to 1, so auto sign-in is allowed until 0 has been stored.
		int res = PlayerPrefs.GetInt ("canAutoSignIn",1);
		Debug.Log (" get login refused "+res);
		if (res == 1) {
			return true;	

		}else {
			return false;
		}
	}


	public void forceSDaveToDisk() {
		PlayerPrefs.Save();
	}

}
