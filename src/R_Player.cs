/*
 * Moves the right player on each physics step. The keyboard or joystick axes push it by their
 * value times speed. Every touch moving on the right half of the screen adds a force equal to its
 * movement since the last frame times speed.
 */
using UnityEngine;

public class R_Player : MonoBehaviour {
    public int speed;
    private Rigidbody2D rb;
   
    private Touch currentTouch;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
	}
    void FixedUpdate()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");

        Vector2 mov = new Vector2(h, v);

        rb.AddForce(mov * speed);
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                currentTouch = Input.GetTouch(i);
                if (currentTouch.phase == TouchPhase.Moved)
                {
                    // A touch exactly on the centre line moves neither player.
                    if (currentTouch.position.x > Screen.width / 2)
                    {
                        rb.AddForce(currentTouch.deltaPosition * speed);
                    }
                }
            }
        }
    }
}
