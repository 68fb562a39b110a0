/*
 * Swaps a door sprite: dver2 while open is set and don is within 4 units on x and 1.5 on y, and
 * dver1, which wins, whenever don's level2 dver flag is false.
 */
using UnityEngine;

public class dver : MonoBehaviour {
	public Sprite dver1;
	public Sprite dver2;
	public Vector3 x;

	public GameObject don;

	public bool open;

	void Start () {
	
	}

	void Update () {
		if (open == true) {
			if(Mathf.Abs(transform.position.y - don.transform.position.y) < 1.5f){
				if(Mathf.Abs(transform.position.x - don.transform.position.x) < 4f){
					GetComponent<SpriteRenderer>().sprite = dver2;
				}
			}
		}
		if (don.GetComponent<level2>().dver == false) {
			GetComponent<SpriteRenderer>().sprite = dver1;
		}
	}
}
