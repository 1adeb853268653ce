/*
 * Builds the match scene as a list of GameObjects, wires the game's components to one another,
 * sends Start to each, then drives the scene one fixed step at a time. Main prints the starting
 * state and passes each input line to Do. Do sets up touches, axes or messages for one command,
 * runs frames where the command needs them, and returns Show's one-line summary of the scene.
 * Scene loads that the game asks for go through Application.load back into Load, which replaces
 * the whole object list, so a GameObject reference taken before a load still points at the old
 * scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the match scene, runs its frames and turns typed commands into
/// touches, axes, trigger and collision events and button clicks, printing what the screen shows.
/// </summary>
public class Host
{
    /// <summary>
    /// Returned unchanged for any command that matches no case in Do, including an empty line or
    /// one with the wrong number of words.
    /// </summary>
    const string Commands = "commands: wait S | touch X DX DY | keys H V | enter A B | hit A B | click pause|resume|restart|home|music|sound";
    /// <summary>
    /// Replaced by a fresh list on every Load; Find, Frame, Each and Show all search whichever list
    /// is current.
    /// </summary>
    List<GameObject> scene;

    public static void Main()
    {
        // The constructor already builds the scene, so the first printed line shows the match
        // before any frame has run.
        var host = new Host();
        Console.WriteLine(host.Show());
        string line;
        // Reads until end of input; each line gets exactly one line of output.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(host.Do(line));
        }
    }

    /// <summary>A new run: stored settings cleared, time running, the scene loaded.</summary>
    public Host()
    {
        // Stored settings such as the music and sound switches start cleared, so every new Host
        // begins from the same state.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        // Routes the game's own scene loads here, so restarting rebuilds the object list instead
        // of failing; the index is not used.
        Application.load = Load;
        Load(0);
    }

    /// <summary>
    /// Matches by exact name and returns the first match; an unknown name throws from First rather
    /// than returning null.
    /// </summary>
    public GameObject Find(string name) => scene.First(o => o.name == name);

    void Load(int index)
    {
        scene = new List<GameObject>();
        GameObject Make(string name, string tag = "Untagged")
        {
            var made = new GameObject(name) { tag = tag };
            scene.Add(made);
            return made;
        }
        Text Label(string name, string text)
        {
            var label = Make(name).AddComponent<Text>();
            label.text = text;
            return label;
        }
        GameObject Body(string name, string tag, float x, float y)
        {
            var body = Make(name, tag);
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<Collider2D>();
            // The position is set after the components are added; Show and the kick-off checks
            // read only x and y.
            body.transform.position = new Vector3(x, y, -0.01f);
            return body;
        }
        GameObject Hidden(string name)
        {
            var hidden = Make(name);
            hidden.SetActive(false);
            return hidden;
        }
        Button Switch(string name)
        {
            var button = Make(name);
            button.AddComponent<Image>();
            return button.AddComponent<Button>();
        }

        var ball = Body("Ball", "Ball", 0.154f, 0.087f);
        var goals = ball.AddComponent<GoalControll>();
        goals.goal_l = Make("BannerL");
        goals.goal_r = Make("BannerR");
        goals.goal_l.AddComponent<SpriteRenderer>();
        goals.goal_r.AddComponent<SpriteRenderer>();
        goals.time_count = Label("Count", "");
        goals.score_goal_l = Label("ScoreL", "0");
        goals.score_goal_r = Label("ScoreR", "0");
        goals.play_l = Body("PlayerL", "Player", -4.95f, 0f);
        goals.play_r = Body("PlayerR", "Player", 5.2673f, 0f);
        goals.play_l.AddComponent<L_Player>().speed = 10;
        goals.play_r.AddComponent<R_Player>().speed = 10;
        goals.goal = new Sprite { name = "goal" };
        goals.win = new Sprite { name = "win" };
        goals.draw = new Sprite { name = "draw" };
        goals.lose = new Sprite { name = "lose" };
        goals.option = Hidden("Option");
        goals.audio = new[] { Make("HitSound").AddComponent<AudioSource>(), Make("GoalSound").AddComponent<AudioSource>() };
        Make("Border", "Border").AddComponent<Collider2D>();

        var goalL = Make("GoalL");
        goalL.AddComponent<Collider2D>();
        goalL.AddComponent<L_Goal>().ball = ball;
        var goalR = Make("GoalR");
        goalR.AddComponent<Collider2D>();
        goalR.AddComponent<R_Goal>().ball = ball;

        var clock = Make("Clock").AddComponent<TimeControll>();
        clock.ball = ball;
        clock.text_time = Label("Time", "2:00");

        var pauseButton = Make("PauseButton");
        pauseButton.AddComponent<AudioSource>();
        var pause = pauseButton.AddComponent<PauseControll>();
        pause.view_pause = Hidden("PauseView");
        pause.ball = ball;
        pause.bt_music = Switch("Music");
        pause.bt_sound = Switch("Sound");
        pause.bt_music2 = Switch("Music2");
        pause.bt_sound2 = Switch("Sound2");
        pause.music_e = new Sprite { name = "music_e" };
        pause.music_d = new Sprite { name = "music_d" };
        pause.sound_e = new Sprite { name = "sound_e" };
        pause.sound_d = new Sprite { name = "sound_d" };

        // Start goes out only after every field is wired, so no component reads a reference that
        // is still unset; the snapshot keeps the loop valid if Start adds objects.
        foreach (var made in scene.ToList())
        {
            made.SendMessage("Start");
        }
    }

    /// <summary>FixedUpdate on active objects, the bodies moved by their velocity, then Update.</summary>
    public void Frame()
    {
        // Runs before the move, so velocities set in FixedUpdate take effect in the same frame.
        Each("FixedUpdate");
        // Moves every body with a Rigidbody2D, active or not, by velocity times Time.deltaTime: a
        // velocity of (3, 1) moves it 3·deltaTime right and 1·deltaTime up.
        foreach (var made in scene)
        {
            var body = made.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                var at = made.transform.position;
                made.transform.position = new Vector3(at.x + body.velocity.x * Time.deltaTime, at.y + body.velocity.y * Time.deltaTime, at.z);
            }
        }
        Each("Update");
    }

    void Each(string message)
    {
        // Iterates a copy, so a handler that reloads the scene or adds objects doesn't disturb the
        // loop; inactive objects get no message.
        foreach (var made in scene.ToList())
        {
            if (made.activeSelf)
            {
                made.SendMessage(message);
            }
        }
    }

    /// <summary>Carries out one typed command and returns what the screen shows after it.</summary>
    public string Do(string command)
    {
        // Only sounds started by this command are reported, and an ad counts as shown only if the
        // counter rose during it.
        AudioSource.played.Clear();
        int adsBefore = InterstitialAd.shown;
        // Repeated spaces are dropped, so "wait  1" still has two words.
        var word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses with the invariant culture, so "1.5" works in any locale; text that isn't a
        // number throws.
        float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
        // The case key joins the first word with the word count, so "wait 1" becomes "wait/2"; an
        // empty line becomes "/0" and falls to the default.
        switch (word.FirstOrDefault() + "/" + word.Length)
        {
            case "wait/2":
                // Converts seconds to fixed steps and rounds: with a step of 0.02, "wait 1.5" runs
                // 75 frames. Zero or negative times run none.
                for (int frames = (int)Math.Round(Number(1) / Time.fixedDeltaTime); frames > 0; frames--)
                {
                    Frame();
                }
                break;
            case "touch/4":
                Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(Number(1), 0), deltaPosition = new Vector2(Number(2), Number(3)) } };
                Frame();
                // The touch exists for one frame only; without clearing it, every later frame
                // would see it again.
                Input.touches = new Touch[0];
                break;
            case "keys/3":
                Input.axes["Horizontal"] = Number(1);
                Input.axes["Vertical"] = Number(2);
                Frame();
                // Axes last one frame only, like touches.
                Input.axes.Clear();
                break;
            case "enter/3":
                // Each side of the pair gets the other's collider; the second named object hears
                // first.
                Find(word[2]).SendMessage("OnTriggerEnter2D", Find(word[1]).GetComponent<Collider2D>());
                Find(word[1]).SendMessage("OnTriggerEnter2D", Find(word[2]).GetComponent<Collider2D>());
                break;
            case "hit/3":
                // Both objects get a collision naming the other, first-named object first.
                Find(word[1]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find(word[2]) });
                Find(word[2]).SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find(word[1]) });
                break;
            case "click/2" when new[] { "pause", "resume", "restart", "home", "music", "sound" }.Contains(word[1]):
                // Turns the click word into a method name on the pause button, so "restart" sends
                // "Restart".
                Find("PauseButton").SendMessage(char.ToUpper(word[1][0]) + word[1].Substring(1));
                break;
            default:
                return Commands;
        }
        // The music source on the pause button is left out, so only effect sounds are listed.
        return Show() + " | sounds " + string.Join(",", AudioSource.played.Where(n => n != "PauseButton")) + " | ad " + (InterstitialAd.shown > adsBefore ? "shown" : "no");
    }

    string Show()
    {
        string On(GameObject o) => o.activeSelf ? "on" : "off";
        string Sprite(Sprite s) => s == null ? "-" : s.name;
        // Positions use two decimals and a dot, so 0.154 shows as 0.15.
        string At(string name) => string.Format(CultureInfo.InvariantCulture, "{0:0.00},{1:0.00}", Find(name).transform.position.x, Find(name).transform.position.y);
        // Reads the override sprite of the four switches in a fixed order; a switch with none
        // shows "-".
        var buttons = new[] { "Music", "Sound", "Music2", "Sound2" }.Select(b => Sprite(Find(b).GetComponent<Button>().image.overrideSprite));
        string Label(string name) => Find(name).GetComponent<Text>().text;
        return "clock " + Label("Time") + " | score " + Label("ScoreL") + "-" + Label("ScoreR") + " | count " + Label("Count")
            + " | banners " + Sprite(Find("BannerL").GetComponent<SpriteRenderer>().sprite) + "/" + Sprite(Find("BannerR").GetComponent<SpriteRenderer>().sprite)
            + " | ball " + At("Ball") + " | paddles " + At("PlayerL") + " " + At("PlayerR")
            + " | option " + On(Find("Option")) + " | pause view " + On(Find("PauseView")) + " | pause button " + On(Find("PauseButton"))
            + " | time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
            + " | music " + (Find("PauseButton").GetComponent<AudioSource>().isPlaying ? "on" : "off")
            + " | buttons " + string.Join(" ", buttons);
    }
}
