using UnityEngine;

public class R_Goal : MonoBehaviour {
    public GameObject ball;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The ball entering this goal scores a point for the left player.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Ball"))
        {
            ball.GetComponent<GoalControll>().GoalR();
        }
    }
}
