/*
 * Counts a two-minute match down from 120 seconds and shows it as minutes and zero-padded seconds,
 * so 65.7 appears as "1:05". It calls TimeOut once, when the time drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeControll : MonoBehaviour {
    public GameObject ball;

    public Text text_time;

    private float time_s = 120;
    private bool isFirstTimeOut = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(time_s>=0){
			int minute = ((int)time_s)/60;
			int second = ((int)time_s)%60;
			text_time.text = minute + ":"+string.Format("{0:00}", second);
			time_s-=Time.deltaTime;
		}
		else if(isFirstTimeOut)
		{
			ball.GetComponent<GoalControll>().TimeOut();
			isFirstTimeOut = false;
		}
	}
}
