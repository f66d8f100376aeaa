/*
 * Per-level data set in the Inspector; holds no logic.
 */
using UnityEngine;

public class LevelVariables : MonoBehaviour {
	[Header ("Level Variables")]
	public int levelNumber;
	public float timerValue;
	public Vector2 winTimers;
}
