/*
 * Tests the daily reward calendar, the day-five skin and the free gift timer by writing saved
 * player data stamped relative to the unbiased clock. LaunchOn starts the loader, builds data
 * whose first play was 100 hours ago, applies the test's change and writes it to prefs during the
 * same launch, and LaunchOnDayFive adds four claims spaced 25 hours apart. The checks compare live
 * coins with saved coins and stamps, and the saved unlocked skins with the shop's tier pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class DailyRewardTests : GameTest
{
    static string HoursAgo(double hours)
    {
        // Stamps are the string form of the unbiased clock's time, the same form the saved date
        // fields hold.
        return UnbiasedTime.Instance.Now().AddHours(-hours).ToString();
    }

    // Launches on saved data as a player left it, written before the game reads it.
    void LaunchOn(Action<PlayerData> change)
    {
        Start();
        PlayerData data = new PlayerData();
        // By default the first play was 100 hours ago, so the first reward is long due unless a
        // test changes that.
        data.firstPlayedDate = HoursAgo(100);
        change(data);
        ObscuredPrefs.SetString("PlayerData", JsonUtility.ToJson(data));
        Do("wait 6");
    }

    // Launches with four rewards claimed a day apart and waits out day five's skin roll.
    void LaunchOnDayFive(Action<PlayerData> change)
    {
        LaunchOn(d =>
        {
            for (int i = 0; i < 4; i++)
            {
                // Claims made 100, 75, 50 and 25 hours ago, each 25 hours after the one before, so
                // day five is due now.
                d.dailyRewarded[i] = HoursAgo(100 - 25 * i);
            }
            change(d);
        });
        Do("wait 5");
    }

    // Skins of tier pages, saved and shown.
    static void AssertTiers(params int[] counts)
    {
        // Only the first three tier pages are checked, so counts must hold at least three values.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(counts[i], Saved().unlockedSkins[i].Count);
            Assert.Equal(counts[i], G.ui.shopUI.shopCategoryHolder.GetShopCategory(i).skinItems.Count(s => !s.Locked));
        }
    }

    static List<string> Skins(int first, int count)
    {
        // For example, Skins(17, 16) gives Snake17 through Snake32.
        return Enumerable.Range(first, count).Select(i => "Snake" + i).ToList();
    }

    [Fact]
    public void FirstDayRewardComesADayAfterTheFirstPlayAndOnlyOnce()
    {
        LaunchOn(d => d.firstPlayedDate = HoursAgo(25));
        Do("wait 2");

        DailyRewardUI calendar = G.ui.dailyRewardUI;
        Assert.Equal(1f, calendar.Alpha);
        // Today's entry is marked in yellow, and the next entry shows the time left until it is
        // due.
        Assert.Equal(Color.yellow, calendar.rewardItems[0].numberText.color);
        Assert.True(calendar.rewardItems[1].ShowTime);
        Assert.Equal(G.balanceData.dailyRewardsCoin[0], (int)G.Data.coins);
        Assert.NotEqual(string.Empty, (string)Saved().dailyRewarded[0]);
        Assert.Equal(G.balanceData.dailyRewardsCoin[0], (int)Saved().coins);
        Do("click dailyRewardUI/closeButton", "wait 1");
        Assert.Equal(0f, calendar.Alpha);

        // A second launch shortly after must not pay day two, because fewer than 24 hours have
        // passed since day one.
        Launch();
        Do("wait 2");

        Assert.Equal(0f, G.ui.dailyRewardUI.Alpha);
        Assert.Equal(G.balanceData.dailyRewardsCoin[0], (int)G.Data.coins);
        Assert.Equal(string.Empty, (string)Saved().dailyRewarded[1]);
    }

    [Fact]
    public void DayTwoWaitsADayAfterDayOne()
    {
        // Day one was claimed 23 hours ago, which is too soon, so there is no calendar and no
        // coins; at 25 hours, day two pays.
        LaunchOn(d => d.dailyRewarded[0] = HoursAgo(23));
        Do("wait 2");
        Assert.Equal(0f, G.ui.dailyRewardUI.Alpha);
        Assert.Equal(0, (int)G.Data.coins);

        G.Data.dailyRewarded[0] = HoursAgo(25);
        G.dataManager.SavePlayerData();
        Launch();
        Do("wait 2");

        Assert.Equal(1f, G.ui.dailyRewardUI.Alpha);
        Assert.Equal(G.balanceData.dailyRewardsCoin[1], (int)G.Data.coins);
        Assert.NotEqual(string.Empty, (string)Saved().dailyRewarded[1]);
    }

    [Fact]
    public void DayFiveUnlocksASkinAndAFreeGiftIsClaimedOnce()
    {
        LaunchOnDayFive(d => d.freeGiftTime = HoursAgo(4));

        Assert.Equal(1f, G.ui.skinPopupUI.Alpha);
        // Day five pays a skin rather than coins: coins stay at 0 and tier one gains its second
        // skin.
        Assert.Equal(0, (int)G.Data.coins);
        Assert.Equal(2, Saved().unlockedSkins[0].Count);
        string skin = Saved().unlockedSkins[0].ids[1];
        Assert.False(G.ui.shopUI.GetSkinItemById(skin).Locked);

        Do("click skinPopupUI/closeButton", "wait 1");
        // Of two quick clicks, only one pays the gift.
        Do("click homeUI/buttonHolder/freeGiftButton", "click homeUI/buttonHolder/freeGiftButton", "wait 1");

        Assert.Equal(G.balanceData.freeGiftCoin, (int)G.Data.coins);
        Assert.Equal(G.balanceData.freeGiftCoin, (int)Saved().coins);
        FreeGiftButton gift = G.ui.homeUI.buttonHolder.freeGiftButton.GetComponent<FreeGiftButton>();
        Assert.False(gift.uiButton.Enabled);
        // After claiming, the button shows a countdown just under three hours, in hh:mm:ss form.
        Assert.Matches(@"^02:5\d:\d\d$", gift.timeText.text);
        Do("click homeUI/buttonHolder/freeGiftButton", "wait 1");
        Assert.Equal(G.balanceData.freeGiftCoin, (int)G.Data.coins);
    }

    [Fact]
    public void DayFiveSkinGoesToTheFirstTierPageWithRoom()
    {
        LaunchOnDayFive(d => d.unlockedSkins[1].ids = Skins(17, 16));
        // Tier one, which holds the default skin, has room and takes the new skin even though tier
        // two is full; once tier one holds 16 skins, the new one goes to tier two.
        AssertTiers(2, 16, 0);

        LaunchOnDayFive(d => d.unlockedSkins[0].ids = Skins(1, 16));
        AssertTiers(16, 1, 0);
    }
}
