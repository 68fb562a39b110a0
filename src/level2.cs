using UnityEngine;

/// <summary>
/// The level's setting that its doors may show open.
/// </summary>
public class level2 : MonoBehaviour {
	public bool dver;
}
