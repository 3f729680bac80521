/*
 * Checks that the loader gives way to the home screen with the first play and free gift stamped
 * and the banner shown, and that coins and best score saved in one launch appear in the next.
 */
using StandIn;
using Heyzap;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LoaderLeadsToTheHomeScreenWithDataStampedAndBanner()
    {
        Launch();

        // The loader object no longer exists once the home screen is reached.
        Assert.Null(Object.FindObjectOfType<Loader>());
        Assert.Equal(GameState.Home, G.currentState);
        Assert.Equal(1f, G.ui.homeUI.Alpha);
        Assert.Equal("0", G.ui.homeUI.bestScore.text);
        Assert.NotEqual(string.Empty, Saved().firstPlayedDate);
        Assert.NotEqual(string.Empty, (string)G.Data.freeGiftTime);
        Assert.True(HZBannerAd.IsShowing);

        G.Data.coins = 120;
        G.Data.bestScore = 45;
        G.dataManager.SavePlayerData();
        Launch();

        Assert.Equal(120, (int)G.Data.coins);
        Assert.Equal("45", G.ui.homeUI.bestScore.text);
    }
}
