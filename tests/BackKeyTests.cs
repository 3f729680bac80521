/*
 * Drives the Escape key and window focus through the host's command lines and checks how the game
 * answers: a quit alert from home, closing the shop, ignoring input while the UI is blocked, and
 * pausing a round when focus is lost. Each test launches afresh and inspects the native alert, the
 * engine flags, the saved data and the panels' alpha values.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class BackKeyTests : GameTest
{
    [Fact]
    public void EscapeAtHomeAsksToQuitAndConfirmQuitsSavingTheLastPlayedDate()
    {
        Launch();
        // A fresh data folder has no play date yet, so the non-empty check after quitting shows
        // that the quit itself saved one.
        Assert.Equal(string.Empty, Saved().lastPlayedDate);
        Do("key Escape");

        Assert.True(MobileNative.IsAlertOpen);
        // The alert lists cancel before confirm, and the answer command picks a button by its
        // text.
        Assert.Equal(new[] { G.cancelText.Text, G.confirmText.Text }, MobileNative.AlertButtons);

        Do("answer " + G.confirmText.Text);

        Assert.True(Engine.HasQuit);
        Assert.NotEqual(string.Empty, Saved().lastPlayedDate);
    }

    [Fact]
    public void EscapeClosesTheShopWithoutAlertAndDoesNothingWhileBlocked()
    {
        Launch();
        Do("click homeUI/buttonHolder/shopButton", "wait 1");
        Assert.Equal(1f, G.ui.shopUI.Alpha);

        // While the UI is blocked, Escape must neither close the shop nor raise the quit alert.
        G.ui.Block();
        Do("key Escape", "wait 1");
        Assert.Equal(1f, G.ui.shopUI.Alpha);
        Assert.False(MobileNative.IsAlertOpen);

        G.ui.DisBlock();
        Do("key Escape", "wait 1");
        Assert.Equal(0f, G.ui.shopUI.Alpha);
        Assert.Equal(1f, G.ui.homeUI.Alpha);
        Assert.False(MobileNative.IsAlertOpen);
    }

    [Fact]
    public void FocusLostDuringPlayPausesUnderTheOverlayUntilItsPlayButton()
    {
        Launch();
        Do("click homeUI/playButton", "wait 5", "focus false", "pause true");

        Assert.True(G.IsPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.NotEqual(string.Empty, Saved().lastPlayedDate);

        // Getting focus back does not resume the round: it stays paused with time stopped until
        // the overlay's play button is clicked.
        Do("pause false", "focus true", "wait 1");
        Assert.Equal(GameState.Playing, G.currentState);
        Assert.True(G.IsPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1f, G.ui.pauseUI.Alpha);

        Do("click pauseUI/playButton", "wait 0.1");
        Assert.False(G.IsPaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0f, G.ui.pauseUI.Alpha);
    }
}
