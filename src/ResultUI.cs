/*
 * Drives the end-of-round screen for both normal and challenge play. Start wires every button to a
 * GameController action; most of them block UI input first and do the work through DelayedCaller.
 * ShowNormalResult and ShowChallengeResult each begin with HideAll, switch on only the texts and
 * buttons for their case, then fade in. The rewarded-ad button and the no-ads button are toggled
 * as a pair by the three Show*Button methods.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;

public class ResultUI : UIComponent
{
    public TextMeshProUGUI successText;
    public TextMeshProUGUI failedText;
    public TextMeshProUGUI nextText;
    public TextMeshProUGUI retryText;
    public TextMeshProUGUI bestScore;
    public TextMeshProUGUI newRecord;
    public TextMeshProUGUI currentScore;

    public UIButton shareButton;
    public UIButton playButton;
    public UIButton restartButton;
    public UIButton noadsButton;
    public UITextButton adsButton;
    public RectTransform squareBannerGuide;
    public ButtonHolder buttonHolder;
    public UIButton backButton;
    public ChallengeButton challengeButton;
    public SnakeDisplayer snakeDisplayer;

    void Start()
    {
        // Each tap replaces the ads manager's success and failure callbacks, so only the handlers
        // from the latest tap run. Both paths disable the button and lift the UI block.
        adsButton.OnButtonClicked = () =>
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ADS:RewardedAds");
            GameController.Instance.ui.Block();

            GameController.Instance.adsManager.OnAdsSucceed = () =>
            {
                adsButton.Enabled = false;

                ShowNoButton();

                GameController.Instance.adsCounter = 0;

                // The analytics event logs the same adRewardCoin amount that is then added to the
                // balance.
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coin", GameController.Instance.balanceData.adRewardCoin, "Reward", "Coin");
                GameController.Instance.Coin += GameController.Instance.balanceData.adRewardCoin;

                GameController.Instance.ui.DisBlock();
            };
            GameController.Instance.adsManager.OnAdsFailed = () =>
            {
                adsButton.Enabled = false;

                GameController.Instance.ui.DisBlock();
            };


            DelayedCaller.DelayedCall(0.5f, () => 
            {
                GameController.Instance.adsManager.ShowRewardedVideo();
            });
        };

        shareButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.5f, () =>
            {
                // The message embeds the current score and the store link from socialManager.
                GameController.Instance.shareManager.ShareScreenShot("OMG!I scored " + GameController.Instance.Score + " points in #SnakeBricks ! Can you beat my score? " +
                    GameController.Instance.socialManager.StoreLink);
            });
            // The unblock runs on its own timer, one second after the share call, not when the
            // share finishes.
            DelayedCaller.DelayedCall(1.5f, () =>
            {
                GameController.Instance.ui.DisBlock();
            });
        };

        noadsButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.5f, () =>
            {
                // Always buys the first entry in productDatas, and lifts the block as soon as the
                // purchase call returns.
                GameController.Instance.purchaseManager.PurchaseProduct(GameController.Instance.purchaseManager.productDatas[0]);

                GameController.Instance.ui.DisBlock();
            });
        };

        restartButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.2f, () =>
            {
                // The reset is broadcast before the start message, so the new round begins from a
                // cleared state. The mode started matches the one just played, and a challenge
                // reuses the current challengeDataItem.
                Messenger.Broadcast("DoReset");

                if (GameController.Instance.currentMode == GameMode.Normal)
                {
                    Messenger.Broadcast("DoStartNormalMode");
                }
                else
                {
                    Messenger.Broadcast("DoStartChallengeMode", GameController.Instance.challengeDataItem);
                }
            });
        };

        playButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();

            DelayedCaller.DelayedCall(0.2f, () =>
            {
            Messenger.Broadcast("DoReset");

            // challengeCleared is used as the index of the next challenge. ShowChallengeResult
            // hides this button once that count reaches items.Length, which keeps the index in
            // range.
            GameController.Instance.challengeDataItem = GameController.Instance.challengeData.items[GameController.Instance.Data.challengeCleared];
            Messenger.Broadcast("DoStartChallengeMode", GameController.Instance.challengeDataItem);
            });
        };

        challengeButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();

            // The challenge screen is shown at once, and half a second later the result screen is
            // swapped for home, after which input is unblocked.
            GameController.Instance.ui.challengeUI.Show();
            DelayedCaller.DelayedCall(0.5f, () =>
            {
                GameController.Instance.ui.resultUI.Hide();
                GameController.Instance.ui.homeUI.Show();

                GameController.Instance.ui.DisBlock();
            });
        };

        backButton.OnButtonClicked = () =>
        {
            GameController.Instance.ui.Block();

            GameController.Instance.ui.challengeUI.Show();
            DelayedCaller.DelayedCall(0.5f, () =>
            {
                GameController.Instance.ui.resultUI.Hide();
                GameController.Instance.ui.homeUI.Show();

                GameController.Instance.ui.DisBlock();
            });
        };

        // Collapses one of buttonHolder's buttons to zero scale instantly and deactivates its
        // restore button.
        buttonHolder.weiboButton.transform.DOScale(0, 0);
        buttonHolder.restoreButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves neither the no-ads button nor the ads button visible; this is called after a reward
    /// has been granted.
    /// </summary>
    public void ShowNoButton()
    {
        noadsButton.gameObject.SetActive(false);
        adsButton.gameObject.SetActive(false);
    }

    public void ShowNoadsButton()
    {
        noadsButton.gameObject.SetActive(true);
        adsButton.gameObject.SetActive(false);
    }

    public void ShowAdsButton()
    {
        noadsButton.gameObject.SetActive(false);
        adsButton.gameObject.SetActive(true);
    }

    public void ShowNormalResult(bool isNewRecord)
    {
        HideAll();

        restartButton.gameObject.SetActive(true);
        shareButton.gameObject.SetActive(true);
        currentScore.gameObject.SetActive(true);

        if (isNewRecord)
        {
            newRecord.gameObject.SetActive(true);
            bestScore.gameObject.SetActive(false);
        }
        else
        {
            newRecord.gameObject.SetActive(false);
            bestScore.gameObject.SetActive(true);
        }

        // Both ad-related buttons are re-enabled on every normal result, undoing the disable left
        // by an earlier reward or failed video. Which of the two is visible is left to the
        // Show*Button methods.
        noadsButton.Enabled = true;
        adsButton.Enabled = true;

        bestScore.text = GameController.Instance.Data.bestScore.ToString();
        currentScore.text = GameController.Instance.Score.ToString();

        Fade(1, 0.1f, 0);
    }

    public void ShowChallengeResult(bool isSuccess)
    {
        HideAll();

        if (isSuccess)
        {
            // A success shows the snake at the challenge's goalLevel, and a failure shows it at
            // its startLevel.
            snakeDisplayer.Setup(GameController.Instance.challengeDataItem.goalLevel, GameController.Instance.CurrentSkinData);

            successText.gameObject.SetActive(true);
            nextText.gameObject.SetActive(true);
            playButton.gameObject.SetActive(true);

            // When challengeCleared has reached the number of challenges, for example 20 of 20,
            // there is no next challenge, so the next prompt and the play button are hidden again.
            if (GameController.Instance.Data.challengeCleared >= GameController.Instance.challengeData.items.Length)
            {
                nextText.gameObject.SetActive(false);
                playButton.gameObject.SetActive(false);
            }
        }
        else
        {
            snakeDisplayer.Setup(GameController.Instance.challengeDataItem.startLevel, GameController.Instance.CurrentSkinData);

            failedText.gameObject.SetActive(true);
            retryText.gameObject.SetActive(true);
            restartButton.gameObject.SetActive(true);
        }

        backButton.gameObject.SetActive(true);

        snakeDisplayer.gameObject.SetActive(true);

        Fade(1, 0.1f, 0);
    }

    /// <summary>
    /// Does not touch the ads button, the no-ads button or challengeButton, whose visibility is
    /// managed separately.
    /// </summary>
    private void HideAll()
    {
        successText.gameObject.SetActive(false);
        failedText.gameObject.SetActive(false);
        nextText.gameObject.SetActive(false);
        retryText.gameObject.SetActive(false);
        playButton.gameObject.SetActive(false);
        restartButton.gameObject.SetActive(false);
        shareButton.gameObject.SetActive(false);
        currentScore.gameObject.SetActive(false);
        newRecord.gameObject.SetActive(false);
        bestScore.gameObject.SetActive(false);

        backButton.gameObject.SetActive(false);

        snakeDisplayer.gameObject.SetActive(false);
    }

    public override void Reset()
    {
        // Rebuilds the reward label from balanceData, so a configured adRewardCoin of 50 gives
        // "+50".
        adsButton.text.text = "+" + GameController.Instance.balanceData.adRewardCoin;

        buttonHolder.Reset();
    }
}
