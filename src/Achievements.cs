/*
 * The game's achievements. Each unlocks once: it is kept with SaveData and reported to the
 * store's achievements through the native plugin. Balls jumped in a round are counted and added
 * to a saved total by saveGrindNumbers.
 */
using UnityEngine;

/// <summary>
/// Every unlock goes through one check against the saved flag.
/// </summary>
public class Achievements {

	public static string id_TripBird = "achievement_trip_bird";
	public static string id_TripPenguin = "achievement_trip_penguin";
	public static string id_TripHat = "achievement_trip_hat";
	public static string id_JumpBall = "achievement_jump_ball";
	public static string id_JumpFiveBalls = "achievement_jump_five_balls";
	public static string id_Superman = "achievement_superman";
	public static string id_Score10 = "achievement_score_10";
	public static string id_Score25 = "achievement_score_25";
	public static string id_Score50 = "achievement_score_50";
	public static string id_Score100 = "achievement_score_100";
	public static string id_BallsJumped25 = "achievement_balls_jumped_25";
	public static string id_PlayDay = "achievement_play_day";
	public static string id_PlayNight = "achievement_play_night";

	static string GRIND_BALLS = "grind_balls_jumped";
	static int _ballsJumped;

	/// <summary>
	/// Because the flag is saved before the report, any later call, in this run or a later one,
	/// returns early. The report is therefore sent at most once per id while the saved data lasts.
	/// </summary>
	static void unlock(string id) {
		if (SaveData.isAchievementUnlocked(id) == 1) return;
		SaveData.setAchievementUnlocked(id, 1);
		RalnozoUtils.ReportAchievement(id);
	}

	public static void tripped(string id) {
		unlock(id);
	}

	/// <summary>
	/// Every jump counts toward the grind total and unlocks JumpBall. passLvl also unlocks the
	/// five-ball achievement.
	/// </summary>
	public static void ballJumpHandler(bool passLvl) {
		_ballsJumped++;
		unlock(id_JumpBall);
		if (passLvl) unlock(id_JumpFiveBalls);
	}

	public static void supermanHandler() {
		unlock(id_Superman);
	}

	/// <summary>
	/// The thresholds add up: a score of 30 unlocks both the 10 and the 25 achievements.
	/// </summary>
	public static void scoreHandler(int score) {
		if (score >= 10) unlock(id_Score10);
		if (score >= 25) unlock(id_Score25);
		if (score >= 50) unlock(id_Score50);
		if (score >= 100) unlock(id_Score100);
	}

	/// <summary>
	/// For example, a saved total of 20 plus 6 jumps this round gives 26, which unlocks the 25
	/// achievement. Clearing the counter stops a second call from adding the same jumps twice.
	/// </summary>
	public static void saveGrindNumbers() {
		int total = SaveData.getAchievementScore(GRIND_BALLS) + _ballsJumped;
		SaveData.setAchievementScore(GRIND_BALLS, total);
		_ballsJumped = 0;
		if (total >= 25) unlock(id_BallsJumped25);
	}

	/// <summary>
	/// Drops the round's jumps without saving them.
	/// </summary>
	public static void resetGrindNumbers() {
		_ballsJumped = 0;
	}

	public static void setPlayDay(bool day) {
		unlock(day ? id_PlayDay : id_PlayNight);
	}
}
