/*
 * Moves the left player by touch. On each physics step, every touch moving on the left half of the
 * screen pushes the body with a force equal to its movement since the last frame times speed, so
 * several touches there add up.
 */
using UnityEngine;

public class L_Player : MonoBehaviour {
    public int speed;
    private Rigidbody2D rb;
    
    private Touch currentTouch;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
    }
	void FixedUpdate()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                currentTouch = Input.GetTouch(i);
                if (currentTouch.phase == TouchPhase.Moved)
                {
                    if (currentTouch.position.x < Screen.width / 2)
                    {
                        rb.AddForce(currentTouch.deltaPosition * speed);
                    }
                }
            }
        }
    }
}
