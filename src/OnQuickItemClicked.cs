/*
 * Buys a quick item, either with a rewarded video when the button's free badge is shown, or with
 * coins. Both paths set timeScale back to 1, then 0.05 seconds later hide the quick item UI and
 * apply the item through ProcessItem. A failed ad only restores time and hides the UI.
 */
using DG.Tweening;
using GameAnalyticsSDK;
using UnityEngine;

public class OnQuickItemClicked : MonoBehaviour
{
    private void Awake()
    {
        Messenger.AddListener<QuickItemButton>("OnQuickItemClicked", new Callback<QuickItemButton>(Execute));
    }

    private void Execute(QuickItemButton itemButton)
    {
        if (itemButton.free.gameObject.activeSelf == true)
        {
            // Both ad callbacks are assigned before ShowRewardedVideo, replacing any callbacks
            // left by another screen.
            GameController.Instance.adsManager.OnAdsFailed = delegate ()
            {
                GameController.Instance.timeScale = 1f;
                DelayedCaller.DelayedCall(0.05f,
                    delegate () { GameController.Instance.ui.quickItemUI.Hide(); }, false, true);
            };

            // Only a completed ad resets adsCounter and grants the item.
            GameController.Instance.adsManager.OnAdsSucceed = delegate ()
            {
                GameController.Instance.timeScale = 1f;

                DelayedCaller.DelayedCall(0.05f,
                    delegate () {
                        GameController.Instance.ui.quickItemUI.Hide();
                        GameController.Instance.adsCounter = 0;
                        GameAnalytics.NewDesignEvent("ADS:QuickItemAds");

                        ProcessItem(itemButton.itemType);
                    }, false, true);
            };

            GameController.Instance.adsManager.ShowRewardedVideo();
        } else {
            // The coin path deducts quickItemPrice at once and records it as a coin sink tagged
            // with the item type.
            GameController.Instance.Coin -= GameController.Instance.balanceData.quickItemPrice;

            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", GameController.Instance.balanceData.quickItemPrice, "QuickItem", itemButton.itemType.ToString());

            GameController.Instance.timeScale = 1f;

            DelayedCaller.DelayedCall(0.05f,
                delegate () {
                    GameController.Instance.ui.quickItemUI.Hide();

                    ProcessItem(itemButton.itemType);
                }, false, true);
        }
    }

    /// <summary>
    /// Applies an item with the same rules as the collected-item handler. Effects always play, but
    /// the item applies only while Playing. Earlier modes are cancelled and cleared, and Bar, Fever
    /// and Shoot revert after 20, 15 and 15 seconds.
    /// </summary>
    public void ProcessItem(Item.ItemType itemType)
    {
        Bar bar = GameController.Instance.bar;
        GameController.Instance.soundManager.PlaySound("Item", 1f, 1f, false);
        GameController.Instance.effectManager.PlayEffect("Sparkling", GameController.Instance.bar.transform.position);

        if (GameController.Instance.currentState != GameState.Playing)
        {
            return;
        }

        DelayedCaller.KillOf(bar);
        // The wide-bar timer is owned by the bar and shared with the collected-item handler. Fever
        // and Shoot timers are owned per component, so KillOf(this) here leaves that handler's
        // timers running.
        DelayedCaller.KillOf(this);

        bar.ClearItemMode();
        foreach (Snake snake in GameController.Instance.snakes)
        {
            snake.FeverMode = false;
        }

        bar.Blink();

        switch (itemType)
        {
            case Item.ItemType.Bar:
                DOTween.To(() => bar.Size, (x) => bar.Size = x, GameController.Instance.balanceData.barWideSize, 0.3f)
                            .SetEase(Ease.OutSine);

                DelayedCaller.DelayedCall(bar, 20f, delegate ()
                {
                    DOTween.To(() => bar.Size, (x) => bar.Size = x, GameController.Instance.balanceData.barSize, 0.3f)
                            .SetEase(Ease.InSine);
                }, false, false);
                break;
            case Item.ItemType.Fever:
                foreach (Snake snake in GameController.Instance.snakes)
                {
                    snake.FeverMode = true;
                }

                DelayedCaller.DelayedCall(this, 15f, delegate ()
                {
                    foreach (Snake snake in GameController.Instance.snakes)
                    {
                        snake.FeverMode = false;
                    }
                }, false, false);
                break;

            case Item.ItemType.Shoot:
                GameController.Instance.bar.ShootMode = true;

                DelayedCaller.DelayedCall(this, 15f, delegate ()
                {
                    GameController.Instance.bar.ShootMode = false;
                }, false, false);
                break;
            case Item.ItemType.Snake:
                GameController.Instance.AddSnake();
                break;
        }
    }
}
