/*
 * The skin shop screen. Start wires the back button and the swipe gestures, and wires the buy and
 * ads buttons, which only broadcast message names for other code to handle. Swipes page through
 * shopCategoryHolder and then call Setup, which refreshes the buy price, whether buying is
 * allowed, and the ad reward for the page in view. Show slides the screen in from the right, and
 * Hide slides it back out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ShopUI : UIComponent
{
    public const string ON_SHOP_BUY_CLICKED = "OnShopBuyClicked";
    public const string ON_SHOP_ADS_CLICKED = "OnShopAdsClicked";

    public UIButton backButton;
    public ShopCategoryHolder shopCategoryHolder;
    public SwipeListener swipeListner;
    public AdsButton adsButton;
    public BuyButton buyButton;

    void Start()
    {
        backButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();

            Hide();
            // Input stays blocked for 0.4 seconds, covering most of the 0.5 second slide-out.
            DelayedCaller.DelayedCall(0.4f, GameController.Instance.ui.DisBlock);
        };

        swipeListner.OnSwipeLeft = OnSwipeLeft;
        swipeListner.OnSwipeRight = OnSwipeRight;

        buyButton.OnButtonClicked = () =>
        {
            Messenger.Broadcast(ON_SHOP_BUY_CLICKED);
        };

        adsButton.OnButtonClicked = () =>
        {
            Messenger.Broadcast(ON_SHOP_ADS_CLICKED);
        };

        // After 0.3 seconds the ads button is enabled to match rewarded video availability, unless
        // the shop is hidden at that moment.
        DelayedCaller.DelayedCall(0.3f, () =>
        {
            if (!Visible)
                return;

            adsButton.Enabled = GameController.Instance.adsManager.GetRewardedVideoAvailable();
        }, true, true);
    }

    public void UnlockFacebook(SkinData skinData)
    {
        // Fills fixed slots 1 and 2 of the first category, so these skins sit in set positions
        // rather than in the next free slot.
        shopCategoryHolder.GetShopCategory(0).skinItems[1].Unlock(skinData);
    }

    public void UnlockInstagram(SkinData skinData)
    {
        shopCategoryHolder.GetShopCategory(0).skinItems[2].Unlock(skinData);
    }

    public SkinItem GetCurrentSkinItem()
    {
        return shopCategoryHolder.GetSkinItemById(GameController.Instance.CurrentSkinData.id);
    }

    public SkinItem GetSkinItemById(string id)
    {
        return shopCategoryHolder.GetSkinItemById(id);
    }

    public override void Reset()
    {
        
    }

    private void OnSwipeLeft()
    {
        if (!Visible)
            return;

        // Paging is ignored while the skin popup is at all visible, so a swipe over it does not
        // change the page.
        if (GameController.Instance.ui.skinPopupUI.Alpha > 0)
            return;

        shopCategoryHolder.MoveNext();
        Setup();
    }

    private void OnSwipeRight()
    {
        if (!Visible)
            return;

        if (GameController.Instance.ui.skinPopupUI.Alpha > 0)
            return;

        shopCategoryHolder.MovePrevious();
        Setup();
    }

    public void Setup()
    {
        buyButton.Price = CurrentTierPrice;
        // Buying is offered only while the page in view still has a locked slot.
        buyButton.Enabled = !shopCategoryHolder.CurrentShopCategory.AllUnlocked;
        adsButton.Reward = GameController.Instance.balanceData.shopAdRewardCoin;
    }

    public SkinTier CurrentTier
    {
        get
        {
            return shopCategoryHolder.CurrentShopCategory.tier;
        }
    }

    public int CurrentTierPrice
    {
        get
        {
            if (CurrentTier == SkinTier.Tier1)
            {
                return GameController.Instance.balanceData.skinPriceTier1;
            }
            else if(CurrentTier == SkinTier.Tier2)
            {
                return GameController.Instance.balanceData.skinPriceTier2;
            }
            else if (CurrentTier == SkinTier.Tier3)
            {
                return GameController.Instance.balanceData.skinPriceTier3;
            }
            else
            {
                // A tier other than the three listed falls back to the Tier1 price.
                return GameController.Instance.balanceData.skinPriceTier1;
            }
        }
    }

    public override void Show()
    {
        Setup();

        // The screen starts 1080 units to the right and transparent, then slides to 0 with an
        // overshooting OutBack ease.
        Alpha = 0;
        X = 1080f;

        transform.DOLocalMoveX(0f, 0.5f).SetEase(Ease.OutBack);
        Fade(1, 0.1f, 0);
    }

    public override void Hide()
    {
        Fade(0, 0.1f, 0.4f);
        transform.DOLocalMoveX(1080f, 0.5f).SetEase(Ease.InBack);
    }

    public bool AllUnlocked
    {
        get
        {
            return shopCategoryHolder.GetShopCategory(0).AllUnlocked && shopCategoryHolder.GetShopCategory(1).AllUnlocked && shopCategoryHolder.GetShopCategory(2).AllUnlocked;
        }
    }
}
