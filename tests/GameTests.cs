/*
 * Checks the game's behaviour through the host: each test drives a fresh scene with typed commands
 * and matches parts of the returned summary line. xUnit creates a new instance of the class for
 * each test, so every test gets its own Host, with cleared settings and time running. Ad counters
 * are static and live across tests, so tests compare them before and after instead of against
 * fixed numbers.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// One class, so the tests never run in parallel over the stand-ins' shared statics.
public class GameTests
{
    /// <summary>
    /// Built anew for each test, so scene state never carries over between them.
    /// </summary>
    readonly Host host = new Host();

    /// <summary>
    /// Looks the object up on each call, so it follows the current scene after a reload.
    /// </summary>
    float X(string name) => host.Find(name).transform.position.x;

    [Fact]
    public void ClockCountsDownThenEndsTheMatch()
    {
        Assert.Contains("clock 2:00 ", host.Do("wait 0.02"));
        // The clock shows whole seconds remaining: 120 − 55.52 leaves 64.48, which reads 1:04.
        Assert.Contains("clock 1:04 ", host.Do("wait 55.5"));
        Assert.Contains("clock 0:00 | score 0-0 | count  | banners draw/draw", host.Do("wait 65"));
    }

    [Theory]
    [InlineData("enter Ball GoalR", "score 1-0", "banners win/lose")]
    [InlineData("enter Ball GoalL", "score 0-1", "banners lose/win")]
    public void EndOfMatchShowsTheResultAndIgnoresLaterGoals(string goal, string score, string banners)
    {
        // Scores near the end, so the three-second wait runs past the two-minute mark with the
        // goal on the board.
        host.Do("wait 118");
        host.Do(goal);
        var end = host.Do("wait 3");
        Assert.Contains("count  | " + banners, end);
        Assert.Contains("option on | pause view off | pause button off", end);
        // Goals after the final whistle leave the score as it stood.
        Assert.Contains(score, host.Do("enter Ball GoalL"));
        Assert.Contains(score, host.Do("enter Ball GoalR"));
    }

    [Fact]
    public void LeftHalfTouchesPushOnlyTheLeftPaddle()
    {
        // Touches at x 400 and 700 leave the left paddle where it started; only the one at x 100
        // moves it.
        host.Do("touch 400 20 0");
        host.Do("touch 700 20 0");
        Assert.Equal(-4.95f, X("PlayerL"));
        host.Do("touch 100 20 0");
        host.Do("wait 1");
        Assert.True(X("PlayerL") > -4.95f);
    }

    [Fact]
    public void RightPaddleTakesAxesAndRightHalfTouches()
    {
        host.Do("keys 1 0");
        Assert.True(host.Find("PlayerR").GetComponent<Rigidbody2D>().velocity.x > 0);
        // A touch at x 400 gives the right paddle no vertical speed, while one at x 700 does.
        host.Do("touch 400 0 20");
        Assert.Equal(0f, host.Find("PlayerR").GetComponent<Rigidbody2D>().velocity.y);
        host.Do("touch 700 0 20");
        Assert.True(host.Find("PlayerR").GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Equal(-4.95f, X("PlayerL"));
    }

    [Fact]
    public void EachGoalScoresOnceForTheOtherSide()
    {
        var goal = host.Do("enter Ball GoalL");
        Assert.Contains("score 0-1 | count 5 | banners -/goal", goal);
        Assert.Contains("sounds GoalSound", goal);
        // A second trigger during the countdown changes nothing and plays no sound; the whole
        // summary line is pinned here.
        Assert.Contains("score 0-1 | count 5 | banners -/goal | ball 0.15,0.09 | paddles -4.95,0.00 5.27,0.00 | option off | pause view off | pause button on | time scale 1 | music on | buttons - - - - | sounds  |", host.Do("enter Ball GoalL"));
        host.Do("wait 5.1");
        // A paddle in the goal doesn't score; only the ball does.
        Assert.Contains("score 0-1 ", host.Do("enter PlayerL GoalR"));
        Assert.Contains("score 1-1 | count 5 | banners goal/-", host.Do("enter Ball GoalR"));
    }

    [Fact]
    public void KickOffClearsTheBannersAndPutsEverythingBack()
    {
        host.Find("Ball").GetComponent<Rigidbody2D>().velocity = new Vector2(3, 1);
        host.Find("PlayerL").transform.position = new Vector3(1, 1, 0);
        host.Do("enter Ball GoalR");
        // 1.5 seconds after the goal the countdown has dropped from 5 to 4.
        Assert.Contains("count 4 ", host.Do("wait 1.5"));
        var after = host.Do("wait 3.6");
        // After 5.1 seconds in all, banners are cleared, ball and paddles are back at their
        // starting spots and the ball has stopped.
        Assert.Contains("count  | banners -/- | ball 0.15,0.09 | paddles -4.95,0.00 5.27,0.00", after);
        Assert.Equal(0f, host.Find("Ball").GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void PauseStopsTheClockUntilResume()
    {
        host.Do("wait 1.5");
        var paused = host.Do("click pause");
        // 1.5 seconds in leaves 118.5, which reads 1:58.
        Assert.Contains("clock 1:58 ", paused);
        Assert.Contains("pause view on | pause button off | time scale 0 | music on | buttons music_e sound_e music_e sound_e", paused);
        // With time scale 0 the clock stands still while paused.
        Assert.Contains("clock 1:58 ", host.Do("wait 5"));
        Assert.Contains("pause view off | pause button on | time scale 1", host.Do("click resume"));
        Assert.Contains("clock 1:57 ", host.Do("wait 1"));
        host.Do("wait 121");
        // Once the match is over, pausing shows no pause view.
        Assert.Contains("pause view off | pause button off | time scale 1", host.Do("click pause"));
    }

    [Fact]
    public void RestartShowsTheAdAndStartsANewMatch()
    {
        host.Do("click music");
        host.Do("click sound");
        host.Do("enter Ball GoalL");
        host.Do("click pause");
        int ads = InterstitialAd.live;
        var restarted = host.Do("click restart");
        // The restart leaves as many live ads as there were before it.
        Assert.Equal(ads, InterstitialAd.live);
        Assert.Contains("clock 2:00 | score 0-0 | count  | banners -/-", restarted);
        Assert.Contains("time scale 1 | music off", restarted);
        Assert.Contains("ad shown", restarted);
        // Switch settings survive the restart: both still show off at the next pause.
        Assert.Contains("buttons music_d sound_d", host.Do("click pause"));
    }

    [Fact]
    public void HomeStartsANewMatchWithoutAnAd()
    {
        host.Do("enter Ball GoalL");
        host.Do("click pause");
        var home = host.Do("click home");
        Assert.Contains("clock 2:00 | score 0-0 ", home);
        Assert.Contains("time scale 1 ", home);
        // Home rebuilds the match like restart but shows no ad.
        Assert.Contains("ad no", home);
        Assert.Contains("clock 2:00 ", host.Do("wait 0.02"));
    }

    [Fact]
    public void MusicAndSoundSwitchesFlipAndSilence()
    {
        // Each click flips both copies of a switch together.
        Assert.Contains("music off | buttons music_d sound_e music_d sound_e", host.Do("click music"));
        Assert.Contains("music on | buttons music_e sound_e music_e sound_e", host.Do("click music"));
        Assert.Contains("buttons music_e sound_d music_e sound_d", host.Do("click sound"));
        // With sound off, neither a hit nor a goal plays anything.
        Assert.Contains("sounds  |", host.Do("hit Ball Border"));
        Assert.Contains("sounds  |", host.Do("enter Ball GoalR"));
        Assert.Contains("buttons music_e sound_e music_e sound_e", host.Do("click sound"));
    }

    [Fact]
    public void HitsOnPaddlesAndBorderPlayTheHitSound()
    {
        Assert.Contains("sounds HitSound", host.Do("hit Ball PlayerL"));
        Assert.Contains("sounds HitSound", host.Do("hit PlayerR Ball"));
        Assert.Contains("sounds HitSound", host.Do("hit Ball Border"));
        // Touching a goal collider plays no hit sound.
        Assert.Contains("sounds  |", host.Do("hit Ball GoalL"));
    }
}
