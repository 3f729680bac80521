/*
 * Checks the info panel's sign-in, which reports the best score to the leaderboard, and sign-out,
 * which swaps the buttons back; then that sound off survives a quit and relaunch, that the
 * leaderboard button signs in before showing boards, and that the privacy link opens after a
 * delay. LaunchAndLog starts the game and then records its log lines, which the assertions match
 * exactly or by prefix.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    readonly List<string> logs = new List<string>();

    // Launches and records the game's log lines (sign-in, scores, URLs).
    void LaunchAndLog()
    {
        Launch();
        Application.logMessageReceived += (message, trace, type) => logs.Add(message);
    }

    [Fact]
    public void InfoPanelSignInReportsTheBestScoreAndSignOutSwapsBack()
    {
        LaunchAndLog();
        // Set before sign-in so the report sent on sign-in carries 42.
        G.Data.bestScore = 42;
        InfoUI info = G.ui.infoUI;
        Do("click homeUI/infoButton", "wait 1", "click infoUI/signinButton", "wait 0.5");

        Assert.Equal(1f, info.Alpha);
        Assert.True(info.signoutButton.gameObject.activeSelf);
        Assert.False(info.signinButton.gameObject.activeSelf);
        // The line holds the leaderboard ID and both the reported score and the best, 42.
        Assert.Contains("[Social] Score 42 reported to " + G.socialManager.leaderboardData.ID + ", best 42", logs);

        Do("click infoUI/signoutButton", "wait 0.5");

        Assert.True(info.signinButton.gameObject.activeSelf);
        Assert.False(info.signoutButton.gameObject.activeSelf);
        Assert.False(G.socialManager.IsAuthenticated);

        Do("click infoUI/closeButton", "wait 1");
        Assert.Equal(0f, info.Alpha);
    }

    [Fact]
    public void SoundIsKeptOverARelaunchAndLeaderboardAndPrivacyFollowTheRules()
    {
        LaunchAndLog();
        SoundButton sound = G.ui.homeUI.buttonHolder.soundButton.GetComponent<SoundButton>();
        Do("click homeUI/buttonHolder/soundButton", "wait 0.5");

        Assert.False(G.Sound);
        // Sound off pauses the global audio listener, not only a flag.
        Assert.True(AudioListener.pause);
        Assert.Same(sound.off, sound.GetComponent<Image>().sprite);

        Do("quit");
        LaunchAndLog();
        // The relaunch builds new objects, so the button is looked up again rather than reusing
        // the previous run's reference.
        sound = G.ui.homeUI.buttonHolder.soundButton.GetComponent<SoundButton>();

        Assert.False(G.Sound);
        Assert.True(AudioListener.pause);

        Do("click homeUI/buttonHolder/soundButton", "wait 0.5");
        Assert.True(G.Sound);
        Assert.False(AudioListener.pause);
        Assert.Same(sound.on, sound.GetComponent<Image>().sprite);

        // Signed out, the leaderboard button signs in first, then shows the boards.
        Do("click homeUI/buttonHolder/leaderboardButton", "wait 1");
        Assert.True(G.socialManager.IsAuthenticated);
        int signedIn = logs.IndexOf("[Social] Local player signed in");
        // The sign-in line must come before the leaderboards line, proving sign-in happened first.
        Assert.True(signedIn >= 0 && logs.FindIndex(l => l.StartsWith("[Social] Leaderboards:")) > signedIn);
        // No UI block is left after the boards open.
        Assert.False(G.ui.IsBlocked);

        Do("click homeUI/infoButton", "wait 1", "click infoUI/privacyButton", "wait 0.4");
        // Not yet opened 0.4 seconds after the click.
        Assert.DoesNotContain("[Application] Open URL: " + G.ui.infoUI.privacyLink, logs);
        Do("wait 0.2");
        // Opened by 0.6 seconds after the click, so the link follows a delay between the two.
        Assert.Contains("[Application] Open URL: " + G.ui.infoUI.privacyLink, logs);
    }
}
