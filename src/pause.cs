using UnityEngine;

/// <summary>
/// Stops the game's time while isPaused is set.
/// </summary>
public class pause : MonoBehaviour {
	public bool isPaused;

	void Update () {
		if (isPaused) {
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1f;
		}
	}
}
