/*
 * Plays rounds from home to the result screen and checks how the video and no-ads buttons take
 * turns, when an interstitial shows, the best score on result and home, the video reward and the
 * saved counts. A second test covers the shared screenshot and the one-time challenge unlock at
 * snake level 5. Play is called once per test, then Die and Restart alternate, each waiting for
 * the state it expects.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
    readonly List<string> logs = new List<string>();

    // Starts a normal round from home and waits for play.
    void Play()
    {
        Launch();
        Application.logMessageReceived += (message, trace, type) => logs.Add(message);
        Do("click homeUI/playButton");
        // Waits up to 6 seconds for the round to start playing.
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 6));
    }

    // Ends the round through the dead zone with the given score and waits for the result.
    static void Die(int score)
    {
        // Set before death so the result screen reads this score.
        G.Score = score;
        G.PrimarySnake.SetPosition(new Vector3(0f, -8.5f, 0f));
        Assert.True(RunUntil(() => G.currentState == GameState.Result, 2));
        // Gives the result screen time to show its buttons before they are checked.
        Do("wait 0.3");
    }

    static void Restart()
    {
        Do("click resultUI/restartButton", "wait 0.3");
        // A restart passes through Ready with the score back at 0 before play resumes.
        Assert.Equal(GameState.Ready, G.currentState);
        Assert.Equal(0, G.Score);
        Assert.True(RunUntil(() => G.currentState == GameState.Playing, 5));
    }

    static bool Shown(Component c)
    {
        return c.gameObject.activeSelf;
    }

    [Fact]
    public void RoundsCycleTheAdButtonsAndHomeShowsTheNewBest()
    {
        Play();
        Die(5);
        ResultUI result = G.ui.resultUI;
        // First round: 5 is the first best, so the new-record mark shows in place of the best
        // score.
        Assert.True(Shown(result.adsButton));
        Assert.False(Shown(result.noadsButton));
        Assert.True(Shown(result.newRecord));
        Assert.False(Shown(result.bestScore));

        Restart();
        Die(3);
        // The second round swaps the buttons and shows an interstitial, which pauses the game
        // until it closes within 2 seconds.
        Assert.False(Shown(result.adsButton));
        Assert.True(Shown(result.noadsButton));
        Assert.Contains("[Heyzap] Interstitial ad: show", logs);
        Assert.True(G.IsPaused);
        Assert.True(RunUntil(() => !G.IsPaused, 2));
        Do("wait 0.3");
        Assert.True(Shown(result.bestScore));
        // 3 is not a record, so the earlier best of 5 is shown.
        Assert.Equal("5", result.bestScore.text);

        // The cycle starts again; a watched video pays and restarts it.
        Restart();
        Die(4);
        Assert.True(Shown(result.adsButton));
        int coins = G.Data.coins;
        Do("click resultUI/adsButton");
        Assert.True(RunUntil(() => G.Data.coins > coins, 8));
        // Coins grow by exactly adRewardCoin.
        Assert.Equal(coins + G.balanceData.adRewardCoin, (int)G.Data.coins);
        Assert.False(Shown(result.adsButton));
        // The watched video resets the ad counter, so the cycle starts again.
        Assert.Equal(0, G.adsCounter);

        Do("click resultUI/buttonHolder/homeButton", "wait 1");
        Assert.Equal(GameState.Home, G.currentState);
        Assert.Equal(1f, G.ui.homeUI.Alpha);
        Assert.Equal(0f, result.Alpha);
        Assert.Equal("5", G.ui.homeUI.bestScore.text);
        Assert.Equal(5, (int)Saved().bestScore);
        // Three rounds were played in this run: 5, 3 and 4.
        Assert.Equal(3, (int)Saved().playCount);
    }

    [Fact]
    public void ShareWritesTheScreenshotAndLevelFiveUnlocksChallengesOnce()
    {
        Play();
        // Set before death, so the unlock is judged at level 5.
        G.SnakeLevel = 5;
        Die(7);
        Assert.True(G.Data.challengeUnlocked);
        Assert.True(Saved().challengeUnlocked);
        Assert.Equal(1f, G.ui.challengeUnlockUI.Alpha);
        Do("click challengeUnlockUI/okButton", "wait 1");
        Assert.Equal(0f, G.ui.challengeUnlockUI.Alpha);

        Do("click resultUI/shareButton", "wait 1.5");
        byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ScreenShot.png"));
        // The PNG signature's first four bytes, proving an image file was written.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
        // The share text carries the round's score of 7 and the screenshot's file name.
        Assert.Contains(logs, l => l.StartsWith("[NativeShare] Share: OMG!I scored 7 points") && l.Contains("ScreenShot.png"));

        Restart();
        G.SnakeLevel = 6;
        Die(2);
        // At level 6 the unlock panel stays closed, as the challenge is already unlocked.
        Assert.Equal(0f, G.ui.challengeUnlockUI.Alpha);
    }
}
