using UnityEngine;

/// <summary>
/// Running enemy: damage set spares the player's heart on a side hit.
/// </summary>
public class enemyRun : MonoBehaviour {
	public bool damage;
	public bool dead;
}
