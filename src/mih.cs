using UnityEngine;

/// <summary>
/// Launch pad for the chaser: its own launch force.
/// </summary>
public class mih : MonoBehaviour {
	public float x;
	public float y;
}
