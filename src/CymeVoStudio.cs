using UnityEngine;

/// <summary>
/// The level data the race reads by PlayerPositionManager.currentLevel: each level's objective text and
/// its time limit in seconds.
/// </summary>
public class CymeVoStudio : MonoBehaviour {

	public string[] levelObjectives = {
		"Level 1: reach the finish before the time runs out.",
		"Level 2: reach the finish before the time runs out.",
		"Level 3: reach the finish before the time runs out.",
		"Level 4: reach the finish before the time runs out.",
		"Level 5: reach the finish before the time runs out.",
		"Level 6: reach the finish before the time runs out.",
		"Level 7: reach the finish before the time runs out.",
		"Level 8: reach the finish before the time runs out.",
		"Level 9: reach the finish before the time runs out.",
		"Level 10: reach the finish before the time runs out."
	};

	public float[] levelTimes = { 120f, 130f, 140f, 150f, 160f, 170f, 180f, 190f, 200f, 210f };
}
