using UnityEngine;


public class mihail : MonoBehaviour {
    
	public AudioClip pad;
	public GameObject cam; 
	 private Animator anim;
	private AudioSource AS;
	private float time;
	public float speed =10;
    //Rigidbody для передвижения
    private Rigidbody2D rb;

	private	bool padSound = true;

	

	void Start () {
        rb = this.GetComponent<Rigidbody2D>();
		AS = GetComponent<AudioSource> ();
		anim = GetComponent<Animator> ();
    }
    void Update()
    {
		if(speed!=0)
		{
			anim.SetBool ("go", true); 
		}
		rb.velocity = new Vector2 (speed, rb.velocity.y);

		// The shake flag is cleared one second after the last landing thud, so each landing shakes
		// the camera for about a second.
		if (Time.time - time > 1)
			cam.GetComponent<CammShot> ().i = 0;

    }
		
	//Столкновение с другими объектами
	
    void OnTriggerEnter2D(Collider2D col)
    {
		if (col.gameObject.name == "mih") {
			// Launch impulse comes from the pad's own x and y, so each pad sets its own jump;
			// padSound is re-armed so the next landing plays the thud.
			rb.AddForce (new Vector2 (col.gameObject.GetComponent<mih> ().x, col.gameObject.GetComponent<mih> ().y));
			anim.SetBool ("jump1", true);
			padSound=true;
		}

    }

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "earth") 
		{
			anim.SetBool ("jump1", false);
			// padSound makes the thud and shake fire once per launch, not on every touch of the
			// ground.
			if (padSound) {
				AS.PlayOneShot (pad, 0.5f);
				time = Time.time;
				cam.GetComponent<CammShot> ().i = 1;  
				padSound = false;
			}
		}
	}


}
