/*
 * Small maths helpers shared by the game's scripts: random pitches and draws, angle and rounding
 * helpers, and easing that always lands on its target.
 */
using UnityEngine;

public class Utils {

	// A pitch between 0.9 and 1.1, so repeated sounds do not all sound the same.
	public static float varyPitch() {
		return 1f + Random.Range(-10, 11) * 0.01f;
	}

	// A whole number from min to max, both included: the rounded mean of `draws` even draws, so
	// more draws gather the result around the middle.
	public static int randomDistribution(int min, int max, int draws) {
		float total = 0;
		for(int i = 0; i < draws; i++) {
			total += Random.Range(min, max + 1);
		}
		return Mathf.RoundToInt(total / draws);
	}

	public static int randomPosOrNeg() {
		return Random.Range(0, 2) == 0 ? -1 : 1;
	}

	public static float degreesToRads(float degrees) {
		return degrees * Mathf.PI / 180f;
	}

	public static float roundToDecimalPlace(float val, int places) {
		return (float)System.Math.Round(val, places, System.MidpointRounding.AwayFromZero);
	}

	public static float clamp(float val, float min, float max) {
		if(val < min) return min;
		if(val > max) return max;
		return val;
	}

	// Moves the given share of the way to the target, and onto it once closer than 0.001.
	public static Vector2 easeTo(Vector2 from, Vector2 to, float ease) {
		return new Vector2(easeFloatTo(from.x, to.x, ease), easeFloatTo(from.y, to.y, ease));
	}

	public static float easeFloatTo(float from, float to, float ease) {
		float next = from + (to - from) * ease;
		if(Mathf.Abs(to - next) < 0.001f) {
			return to;
		}
		return next;
	}
}
