/*
 * Checks the shop: buying a tier-1 skin with coins, the social-button skin rewards, picking an
 * owned skin, swiping to tier 2, the ad coin reward and that unlocked skins survive a relaunch.
 * Shop and Tier1Items read the current game objects on each use, so they stay valid after Launch
 * starts a new run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    static ShopUI Shop
    {
        get { return G.ui.shopUI; }
    }

    static List<SkinItem> Tier1Items
    {
        get { return Shop.shopCategoryHolder.GetShopCategory(0).skinItems; }
    }

    [Fact]
    public void BuyingSpendsTheTierPriceAndSavesTheRolledSkinUnlessCoinsFallShort()
    {
        Launch();
        int price = G.balanceData.skinPriceTier1;
        // Leaves 50 coins after one purchase; the second purchase below is refused, so the coins
        // stay at 50.
        G.Coin = price + 50;
        Do("click homeUI/buttonHolder/shopButton", "wait 1", "click shopUI/buyButton", "wait 3");

        Assert.Equal(50, (int)G.Data.coins);
        // Tier 1's list holds the starting skin and the one rolled by the purchase.
        Assert.Equal(2, Saved().unlockedSkins[0].Count);
        Assert.Equal(50, (int)Saved().coins);
        Assert.False(Tier1Items[1].Locked);
        // The saved id in slot 1 is the skin shown unlocked in the shop's slot 1.
        Assert.Equal(Saved().unlockedSkins[0].ids[1], Tier1Items[1].skinData.id);

        Do("click skinPopupUI/closeButton", "wait 1", "click shopUI/buyButton", "wait 3");

        Assert.Equal(50, (int)G.Data.coins);
        Assert.Equal(2, G.Data.unlockedSkins[0].Count);
        // The refused purchase unlocks nothing and opens no popup.
        Assert.True(Tier1Items[2].Locked);
        Assert.Equal(0f, G.ui.skinPopupUI.Alpha);
    }

    [Fact]
    public void FacebookSkinOnceThenPickSwipeAndAdsFollowTheRules()
    {
        Launch();
        Do("click homeUI/buttonHolder/shopButton", "wait 1", "click shopUI/instagramButton", "wait 4", "click skinPopupUI/closeButton", "wait 1");
        Do("click shopUI/facebookButton", "wait 4", "click skinPopupUI/closeButton", "wait 1");

        // A new player taking Instagram first keeps it: Facebook's skin goes in slot 1, Instagram's in 2, saved.
        string facebook = Tier1Items[1].skinData.id;
        // Exact saved order: starting skin, Facebook's, then Instagram's.
        Assert.Equal(new[] { "Snake1", facebook, Tier1Items[2].skinData.id }, Saved().unlockedSkins[0].ids);
        Assert.True(G.Data.facebookRewarded);

        // A second Facebook click grants nothing: no popup and still three skins.
        Do("click shopUI/facebookButton", "wait 2");
        Assert.Equal(0f, G.ui.skinPopupUI.Alpha);
        Assert.Equal(3, G.Data.unlockedSkins[0].Count);

        // Picking the owned skin moves the selection mark to it.
        Do("click SkinItem(Clone)/button#1");
        Assert.Equal(facebook, G.CurrentSkinData.id);
        Assert.True(Tier1Items[1].Selected);
        Assert.False(Tier1Items[0].Selected);

        // A drag to the left in the middle band shows the second tier and its price.
        int y = Screen.height / 2;
        // Drags right to left at mid-height, e.g. on a 1080-wide screen from 810 through 540 to
        // 270.
        Do($"down {Screen.width * 3 / 4} {y}", $"move {Screen.width / 2} {y}", $"up {Screen.width / 4} {y}", "wait 1");
        Assert.Equal(SkinTier.Tier2, Shop.CurrentTier);
        Assert.Equal(G.balanceData.skinPriceTier2.ToString(), Shop.buyButton.text.text);

        Do("click shopUI/adsButton", "wait 6.5");
        // Coins equal the reward alone, so the run held none before the ad.
        Assert.Equal(G.balanceData.shopAdRewardCoin, (int)G.Data.coins);

        Launch();
        // The new run loads the Facebook skin from the save into the same slot.
        Assert.Equal(facebook, G.Data.unlockedSkins[0].ids[1]);
        Assert.Equal(facebook, Tier1Items[1].skinData.id);
    }
}
