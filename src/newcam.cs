/*
 * Eases this object each frame toward the target's x and y, keeping its own z, and does nothing
 * while target is unset.
 */
using UnityEngine;

public class newcam : MonoBehaviour {
    public float dampTime = 0.15f;
    public Transform target;
    private Vector3 velocity = Vector3.zero;


    // Update is called once per frame
    void Update () {
        if (target)
        {
            // SmoothDamp keeps velocity across frames in that field.
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(target.position.x, target.position.y, transform.position.z), ref velocity, dampTime);
        }
	}
}
