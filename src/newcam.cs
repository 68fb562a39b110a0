using UnityEngine;

public class newcam : MonoBehaviour {
    public float dampTime = 0.15f;
    public Transform target;
    private Vector3 velocity = Vector3.zero;


    // Update is called once per frame
    void Update () {
        // target is checked but nothing follows it yet.
        if (target)
        {
        }
	}
}
