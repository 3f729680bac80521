/*
 * Drives the no-ads purchase from the home screen's button against a scripted store and checks
 * what an unpaid, paid, failed-validation and duplicate purchase leaves in game data, the save,
 * the banner and the log. Each test calls LaunchAndListen first, because the log handler and
 * failure counter are hooked only after Launch. PickUpCoin measures one coin's gain, so calling it
 * before and after the purchase shows the no-ads effect on coins.
 */
using System.Collections.Generic;
using Heyzap;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : GameTest
{
    /// <summary>
    /// Every log message of the run, searched by prefix or exact text by the assertions.
    /// </summary>
    readonly List<string> log = new List<string>();
    /// <summary>
    /// Counts ON_PURCHASE_FAILED broadcasts; the counter only grows, so an exact count proves no
    /// further failure was raised.
    /// </summary>
    int failed;

    void LaunchAndListen()
    {
        Launch();
        Application.logMessageReceived += (message, stack, type) => log.Add(message);
        Messenger.AddListener(PurchaseManager.ON_PURCHASE_FAILED, () => failed++);
    }

    // A coin picked up by a snake, as a round's coin is: the coins gained.
    static int PickUpCoin()
    {
        int before = G.Coin;
        // The snake sits at the origin, where the coin is placed next, so the coin is touched on
        // the next frames.
        Object.Instantiate(G.snakePrefab).transform.position = Vector3.zero;
        GameObject coin = Object.Instantiate(G.blockHolder.coinPrefab);
        coin.transform.position = Vector3.zero;
        // Fails the calling test here if the coin is not taken within one second.
        Assert.True(RunUntil(() => !coin.activeSelf, 1f));
        // For example 2 before the purchase and 4 once no-ads is owned.
        return G.Coin - before;
    }

    [Fact]
    public void NoAdsClickFailsUnpaidAndRemovesAdsWhenTheStorePays()
    {
        LaunchAndListen();

        // The store does not pay yet, so this click raises exactly one failure and changes
        // nothing.
        Do("click homeUI/noadsButton", "wait 1");
        Assert.Equal(1, failed);
        Assert.False(G.Data.noads);
        Assert.True(HZBannerAd.IsShowing);

        // With remote validation off, a paid purchase is accepted without an answer from a server.
        G.purchaseManager.remoteValidationAndroid = false;
        StandInStore.Pays = true;
        Do("click homeUI/noadsButton", "wait 1");

        // Still 1: the paid purchase raised no failure of its own.
        Assert.Equal(1, failed);
        Assert.True(G.Data.noads);
        Assert.True(Saved().noads);
        Assert.False(HZBannerAd.IsShowing);
        Assert.False(G.ui.homeUI.noadsButton.gameObject.activeSelf);
        Assert.False(G.ui.resultUI.noadsButton.gameObject.activeSelf);
        Assert.Contains(log, l => l.StartsWith("[GameAnalytics] Business"));
        Assert.Contains("[GameAnalytics] Design: Purchase:No Ads", log);
        Assert.Contains(log, l => l.StartsWith("[AppsFlyer] Event: af_purchase"));
        Assert.Contains(log, l => l.StartsWith("[Flurry] Payment"));
    }

    [Fact]
    public void ValidationRestoreDuplicateTransactionAndDoubledCoins()
    {
        LaunchAndListen();
        Assert.Equal(2, PickUpCoin());

        // Remote validation on, as the scene holds it: this machine gives no answer, so a paid purchase fails.
        StandInStore.Pays = true;
        Do("click homeUI/noadsButton", "wait 0.5");
        // Waits up to 30 seconds, as the failure comes only after validation gives up.
        Assert.True(RunUntil(() => failed > 0, 30f));
        Assert.Contains("Validation failed.", string.Join("\n", log));
        Assert.Equal(new[] { "OK" }, MobileNative.AlertButtons);
        Do("answer OK");
        Assert.False(G.Data.noads);
        Assert.True(HZBannerAd.IsShowing);

        bool? restored = null;
        G.purchaseManager.OnRestoreSucceed = () => restored = true;
        G.purchaseManager.OnRestoreFailed = () => restored = false;
        G.purchaseManager.RestorePurchases();
        // Already false when RestorePurchases returns, so the failure callback ran before the call
        // returned.
        Assert.False(restored);

        G.purchaseManager.remoteValidationAndroid = false;
        StandInStore.Pays = false;
        // The store refuses with a duplicate transaction, which the assertions below show is
        // treated as already owned.
        StandInStore.FailureReason = PurchaseFailureReason.DuplicateTransaction;
        Do("click homeUI/noadsButton", "wait 1");
        // The duplicate adds no failure: the count stays at the one from validation.
        Assert.Equal(1, failed);
        Assert.True(Saved().noads);
        Assert.False(HZBannerAd.IsShowing);

        Assert.Equal(4, PickUpCoin());
    }
}
