/*
 * Runs a match from the ball object. The goal triggers call GoalL or GoalR, which give the point
 * to the opposite side, show the goal sprite and start a five-second countdown. Update runs that
 * countdown and then puts the ball and both players back at their kickoff spots. While isGoal is
 * set, further goals are ignored. Once TimeOut sets isGameOver, no goal or countdown runs again,
 * and the win, lose or draw sprites stay up. Restart shows the interstitial that Start loaded, and
 * HandleAdClosed then restores the time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GoalControll : MonoBehaviour {
    public GameObject goal_l,goal_r;
    public Text time_count;
	public GameObject play_l,play_r;
    public Text score_goal_l,score_goal_r;
    public Sprite goal,win,draw,lose;
    public GameObject option;
    
    /// <summary>
    /// Seconds left in the pause after a goal; Update counts it down and sets it back to 5 when it
    /// runs out.
    /// </summary>
    private float countGoal = 5f;
    private bool isGoal;
    private bool isGameOver;
    private int score_l,score_r;
    private InterstitialAd interstitial;

    /// <summary>
    /// Index 0 plays when the ball hits a player or a border, and index 1 plays on a goal.
    /// </summary>
    public AudioSource[] audio;

	// Use this for initialization
	void Start () {
        RequestInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
        if (isGoal && !isGameOver)
        {
            countGoal -= Time.deltaTime;
            // Shows the whole seconds rounded up: with 4.3 left, (int)4.3+1 gives "5", and with
            // 0.2 left it gives "1".
            time_count.text = string.Empty + ((int)countGoal+1);

            if (countGoal <= 0)
            {
                countGoal = 5;
                isGoal = false;
                time_count.text = string.Empty;
                goal_l.GetComponent<SpriteRenderer>().sprite = null;
                goal_r.GetComponent<SpriteRenderer>().sprite = null;
                // Stops the ball before moving it, so play restarts from rest.
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                transform.position = new Vector3(0.154f, 0.087f, -0.01f);
                play_l.transform.position = new Vector3(-4.95f, 0.0f, -0.01f);
                play_r.transform.position = new Vector3(5.2673f, 0.0f, -0.01f);
            }
        }
	}

    /// <summary>
    /// Called by the left goal's trigger, so the point goes to the right side and the goal sprite
    /// shows on goal_r.
    /// </summary>
    public void GoalL()
    {
        if (!isGoal && !isGameOver)
        {
            goal_r.GetComponent<SpriteRenderer>().sprite = goal;
            goal_r.SetActive(true);
            time_count.text = "5";
            isGoal = true;
            score_r++;
            SetScore();
            // A preference that was never set reads as 1, so sound effects play until the
            // preference is turned off.
            int sound = PlayerPrefs.GetInt("sound", 1);
            if (sound == 1)
            {
                audio[1].Play();
            }
        }
    }

    public void GoalR()
    {
        if (!isGoal && !isGameOver)
        {
            goal_l.GetComponent<SpriteRenderer>().sprite = goal;
            goal_l.SetActive(true);
            time_count.text = "5";
            isGoal = true;
            score_l++;
            SetScore();
            int sound = PlayerPrefs.GetInt("sound", 1);
            if (sound == 1)
            {
                audio[1].Play();
            }
        }
    }

    void SetScore()
    {
        score_goal_l.text = score_l.ToString();
        score_goal_r.text = score_r.ToString();
    }

    public void TimeOut()
    {
        isGameOver = true;
        time_count.text = string.Empty;
        if (score_l > score_r)
        {
            goal_l.GetComponent<SpriteRenderer>().sprite = win;
            goal_r.GetComponent<SpriteRenderer>().sprite = lose;
        }
        else if (score_r > score_l)
        {
            goal_l.GetComponent<SpriteRenderer>().sprite = lose;
            goal_r.GetComponent<SpriteRenderer>().sprite = win;
        }
        else
        {
            goal_l.GetComponent<SpriteRenderer>().sprite = draw;
            goal_r.GetComponent<SpriteRenderer>().sprite = draw;
        }
        option.SetActive(true);
    }

    public void Pause()
    {
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        Time.timeScale = 1f;
    }

    public void Restart()
    {
        
        // When the ad shows, HandleAdClosed restores the time scale later; otherwise it is reset
        // here, because Restart can be called while paused at time scale 0.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            Time.timeScale = 1f;
            interstitial.Destroy();
        }
    }

    public bool GetIsGameOver()
    {
        return isGameOver;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        int sound = PlayerPrefs.GetInt("sound", 1);
        if (collision.gameObject.tag.Equals("Player") && sound == 1)
        {
           audio[0].Play();
        }
        else if (collision.gameObject.tag.Equals("Border") & sound == 1)
        {
            audio[0].Play();
        }
    }

    void RequestInterstitial()
    {
        string id = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        this.interstitial = new InterstitialAd(id);
        this.interstitial.OnAdClosed += HandleAdClosed;
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        Time.timeScale = 1f;
        interstitial.Destroy();
    }
}
