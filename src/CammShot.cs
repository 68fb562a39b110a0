using UnityEngine;

/// <summary>
/// Camera shake: while i is 1 the camera's height jumps about the height it had when the shake began.
/// </summary>
public class CammShot : MonoBehaviour {
	public int i;
	private bool shaking;
	private float y;

	void Update () {
		if (i == 1) {
			if (!shaking) {
				y = transform.position.y;
				shaking = true;
			}
			transform.position = new Vector3(transform.position.x, y + Random.Range(-0.2f, 0.2f), transform.position.z);
		} else {
			shaking = false;
		}
	}
}
