/*
 * Checks engine services on the main scene alone: delayed calls with owners, kill rules and time
 * scales, player data round trips through saving and reset, and the load path for unreadable saved
 * data. StartMain runs the main scene and waits a second so it is at home before the test acts.
 * Saved data is compared both through the data manager and by reading the prefs directly.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class EngineTests : GameTest
{
    // The main scene on its own: launched after 0.1 s, at home after a second.
    void StartMain()
    {
        Start("Main");
        Do("wait 1");
    }

    [Fact]
    public void DelayedCallsFireOnceAfterTheirDelayUnlessKilledOnTheirClock()
    {
        StartMain();
        object a = new object(), b = new object();
        List<string> fired = new List<string>();
        DelayedCaller.DelayedCall(0.5f, () => fired.Add("once"));
        DelayedCaller.DelayedCall(a, 0.5f, () => fired.Add("a"));
        // With these flags, this call outlives both KillOf(a) and KillEvery below.
        DelayedCaller.DelayedCall(a, 1f, () => fired.Add("a kept"), false, true);
        DelayedCaller.DelayedCall(b, 0.5f, () => fired.Add("b"));
        DelayedCaller.DelayedCall(b, 1f, () => fired.Add("b late"));
        // Kills a's unflagged half-second call before it can fire.
        DelayedCaller.KillOf(a);
        Do("wait 0.4");
        Assert.Empty(fired);
        Do("wait 0.2");
        // At 0.6 s, the ownerless call and b's half-second call have each fired once, in the order
        // they were made.
        Assert.Equal(new[] { "once", "b" }, fired);
        // Drops b's one-second call before it is due, so "b late" never fires.
        DelayedCaller.KillEvery();
        Do("wait 2");
        Assert.Equal(new[] { "once", "b", "a kept" }, fired);

        fired.Clear();
        G.timeScale = 0f;
        DelayedCaller.DelayedCall(0.5f, () => fired.Add("scaled"));
        // This flag runs the call on unscaled time, so it fires while G.timeScale is 0, and the
        // scaled call waits until time resumes.
        DelayedCaller.DelayedCall(0.5f, () => fired.Add("unscaled"), false, false, true);
        Do("wait 1");
        Assert.Equal(new[] { "unscaled" }, fired);
        G.timeScale = 1f;
        Do("wait 1");
        Assert.Equal(new[] { "unscaled", "scaled" }, fired);
    }

    [Fact]
    public void PlayerDataSurvivesSavingAndResetLeavesDefaults()
    {
        StartMain();
        PlayerData data = G.dataManager.GetPlayerData<PlayerData>();
        data.coins = 321;
        data.bestScore = 54;
        data.unlockedSkins[1].Add("Snake7");
        // Stamps of today: the launch offers no further reward.
        string today = UnbiasedTime.Instance.Now().ToString();
        data.dailyRewarded[0] = today;
        data.dailyRewarded[1] = today;
        G.dataManager.SavePlayerData();
        StartMain();

        data = G.dataManager.GetPlayerData<PlayerData>();
        Assert.Equal(321, (int)data.coins);
        Assert.Equal(54, (int)data.bestScore);
        // Tier one keeps its default Snake1, and the Snake7 added to tier two survives the reload.
        Assert.Equal(new[] { "Snake1" }, data.unlockedSkins[0].ids);
        Assert.Equal(new[] { "Snake7" }, data.unlockedSkins[1].ids);
        Assert.Equal(today, (string)data.dailyRewarded[0]);
        Assert.Equal(today, (string)data.dailyRewarded[1]);
        Assert.Equal(string.Empty, (string)data.dailyRewarded[2]);

        G.dataManager.ResetPlayerData();
        // Reset must clear both the live copy and what is stored in the prefs.
        foreach (PlayerData fresh in new[] { G.dataManager.GetPlayerData<PlayerData>(), Saved() })
        {
            Assert.Equal(0, (int)fresh.coins);
            Assert.Equal(0, (int)fresh.bestScore);
            Assert.Equal(new[] { "Snake1" }, fresh.unlockedSkins[0].ids);
            Assert.Empty(fresh.unlockedSkins[1].ids);
            Assert.All(fresh.dailyRewarded, stamp => Assert.Equal(string.Empty, (string)stamp));
            Assert.Equal(string.Empty, fresh.firstPlayedDate);
        }
    }

    [Fact]
    public void UnreadableSavedDataIsLoggedAndTheCurrentDataKept()
    {
        StartMain();
        G.Data.firstPlayedDate = "kept";
        List<string> errors = new List<string>();
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (type == LogType.Error)
            {
                errors.Add(text);
            }
        };
        // A truncated JSON string cannot be parsed, so loading logs an error and keeps the current
        // data instead of replacing it.
        ObscuredPrefs.SetString("PlayerData", "{\"coins\":");
        G.dataManager.LoadPlayerData();

        Assert.Equal("kept", G.Data.firstPlayedDate);
        Assert.Contains(errors, e => e.StartsWith("[Data Manager] Player Data Load Failed"));
    }
}
