/*
 * Plays the challenge coin reward and credits it.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using GameAnalyticsSDK;

public class CoinReceiverUI : UIComponent
{
    public TextMeshProUGUI text;
    public CoinReceiverCoin[] coins;

    public override void Reset()
    {
    }

    /// <summary>
    /// Logs the coins as an analytics resource source, credits GameController.Coin at once and
    /// starts the text pop-in and coin burst. After 0.7 s the coins fly off while the text shrinks
    /// and fades over 0.5 s.
    /// </summary>
    public void Receive(int coin)
    {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coin, "Challenge", "Coin");
        text.text = "+" + coin;
        Fade(1, 0.2f);

        var rectTransform = text.GetComponent<RectTransform>();
        rectTransform.DOScale(0, 0);
        rectTransform.DOScale(1, 0.5f).SetEase(Ease.OutBack);

        GameController.Instance.Coin += coin;
        foreach (var item in coins)
        {
            item.Show();
        }

        DelayedCaller.DelayedCall(0.7f, () =>
        {
            foreach (var item in coins)
            {
                item.Fly();
            }

            rectTransform.DOScale(0, 0.5f).SetEase(Ease.InSine);
            Fade(0, 0.5f);
        }, false, true);
    }
}
