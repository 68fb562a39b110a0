using UnityEngine;

public class Move : MonoBehaviour 
{
    public float speed;
    private Rigidbody2D rb;
    private float moveX;
	void Start () 
    {
        rb = GetComponent<Rigidbody2D>();
	}

    void FixedUpdate()
    {
        moveX = Input.GetAxis("Horizontal");
        // One sideways step a physics step, scaled by its deltaTime, so a speed of 5 moves about 5
        // units per second at full axis whatever the frame rate.
        rb.MovePosition(rb.position + Vector2.right * moveX * speed * Time.deltaTime);
    }

    void Update()
    {  
        if (Input.GetKeyDown(KeyCode.Space)) 
        {
            // One fixed upward push per press, with no ground check.
            rb.AddForce(Vector2.up * 1800);
        }
        
    }

}
