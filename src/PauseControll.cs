/*
 * Runs the pause menu and the music and sound toggles, reaching the match state through the
 * GoalControll on ball. Start plays background music if the "music" preference is 1, and Update
 * hides this object once the game is over. Pause freezes time and opens view_pause, and Resume
 * reverses both. Music and Sound each flip their preference between 0 and 1, then call
 * SetMusicSound to refresh both button pairs and the music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseControll : MonoBehaviour {
    public GameObject view_pause;
    public GameObject ball;

    public Button bt_music, bt_sound,bt_music2,bt_sound2;
    public Sprite music_e, music_d, sound_e, sound_d;

    private AudioSource audio_music;

	// Use this for initialization
	public void Start () {
        audio_music = GetComponent<AudioSource>();
        int music = PlayerPrefs.GetInt("music", 1);
        if (music == 1)
        {
            audio_music.Play();
        }
	}
	
	// Update is called once per frame
	public void Update () {
        bool isGameOver = ball.GetComponent<GoalControll>().GetIsGameOver();
        if (isGameOver)
        {
            gameObject.SetActive(false);
        }
    }

    public void Pause()
    {
        bool isGameOver = ball.GetComponent<GoalControll>().GetIsGameOver();
        if (!isGameOver)
        {
            ball.GetComponent<GoalControll>().Pause();
            view_pause.SetActive(true);
            SetMusicSound();
        }
        // Hides itself even when the game is already over; in that case no pause menu opens.
        gameObject.SetActive(false);
    }

    public void Resume()
    {
        ball.GetComponent<GoalControll>().Resume();
        view_pause.SetActive(false);
        gameObject.SetActive(true);
    }

    public void Restart()
    {
        // Lets GoalControll show the ad or restore the time scale before the current scene
        // reloads.
        ball.GetComponent<GoalControll>().Restart();
        Application.LoadLevel(Application.loadedLevel);
    }

	public void Home(){
		// Restores the time scale first, because Time.timeScale is global and a zero value set by
		// the pause menu would otherwise carry into scene 0.
		ball.GetComponent<GoalControll>().Resume();
		SceneManager.LoadScene(0);
	}

    public void SetMusicSound()
    {
        int sound = PlayerPrefs.GetInt("sound", 1);
        int music = PlayerPrefs.GetInt("music", 1);
        if (sound == 1)
        {
            bt_sound.image.overrideSprite = sound_e;
            bt_sound2.image.overrideSprite = sound_e;
        }
        else
        {
            bt_sound.image.overrideSprite = sound_d;
            bt_sound2.image.overrideSprite = sound_d;
        }
        if (music == 1)
        {
            bt_music.image.overrideSprite = music_e;
            bt_music2.image.overrideSprite = music_e;
            // Calling Play on an AudioSource that is already playing restarts the clip from the
            // beginning.
            audio_music.Play();

        }
        else
        {
            bt_music.image.overrideSprite = music_d;
            bt_music2.image.overrideSprite = music_d;
            audio_music.Stop();
        }
    }

    public void Music()
    {
        int music = PlayerPrefs.GetInt("music", 1);
        if (music == 1)
        {
            PlayerPrefs.SetInt("music", 0);
        }
        else
        {
            PlayerPrefs.SetInt("music", 1);
        }
        SetMusicSound();
    }

    public void Sound()
    {
        int sound = PlayerPrefs.GetInt("sound", 1);
        if (sound == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        SetMusicSound();
    }
}
