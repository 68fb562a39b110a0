using UnityEngine;

/// <summary>
/// Walking enemy: damage set spares the player's heart on a side hit.
/// </summary>
public class enemy : MonoBehaviour {
	public bool damage;
	public bool dead;
}
