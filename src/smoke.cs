/*
 * Greys the sprite and sets the animator's go flag when domSimon enters the trigger, then restores
 * full colour and clears go about 0.3 seconds later.
 */
using UnityEngine;

public class smoke : MonoBehaviour {



	float time;

	// Use this for initialization
	void Start () {
		
	}

	
	// Update is called once per frame
    void Update () 
	{
		// The go check lets the reset run once per hit.
		if (Time.time - time > 0.3 && GetComponent<Animator>().GetBool("go") == true) 
		{
			this.GetComponent<SpriteRenderer>().color = new Vector4 (1, 1, 1, 1);
			GetComponent<Animator> ().SetBool ("go", false);
		}
    }
    void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name == "domSimon")
	    {
			this.GetComponent<SpriteRenderer>().color = new Vector4 (0.75f, 0.75f, 0.75f, 1);
			time = Time.time;
			GetComponent<Animator> ().SetBool ("go", true); 

	    }
	}
}
