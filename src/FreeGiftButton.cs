/*
 * Free gift button with a cooldown. Each physics step it measures the time left until three hours
 * after the saved claim time. It enables the button when at most a minute remains; otherwise it
 * shows a countdown and disables the button. Claiming stores the current time right away and flies
 * a coin particle effect. The coins are credited and saved only when that flight completes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class FreeGiftButton : MonoBehaviour
{
    public UIButton uiButton;
    public Image OnGift;
    public Image OffGift;
    public TextMeshProUGUI timeText;
    public ParticleSystem coinEmitter;

    private void Awake()
    {
        coinEmitter.EnableEmission(false);

        uiButton.OnButtonClicked = () =>
        {
            GetGift();
        };
    }

    private void FixedUpdate()
    {
        // For example, a claim at 10:00 checked at 11:30 leaves 1:30:00, shown as "01:30:00".
        var deltaTime = Utilities.ToDateTime(GameController.Instance.Data.freeGiftTime.ToString()).AddHours(3) - UnbiasedTime.Instance.Now();
        if (deltaTime.TotalMinutes <= 1)
        {
            timeText.text = string.Empty;
            OnGift.gameObject.SetActive(true);
            OffGift.gameObject.SetActive(false);
            uiButton.Enabled = true;
        }
        else
        {
            timeText.text = string.Format("{0:00}:{1:00}:{2:00}", deltaTime.Hours, deltaTime.Minutes, deltaTime.Seconds);
            OnGift.gameObject.SetActive(false);
            OffGift.gameObject.SetActive(true);
            uiButton.Enabled = false;
        }
    }

    public void GetGift()
    {
        // Stamping the time first means the next FixedUpdate already disables the button.
        GameController.Instance.Data.freeGiftTime = UnbiasedTime.Instance.Now().ToString();
        coinEmitter.EnableEmission(true);
        coinEmitter.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        coinEmitter.transform.DOLocalMove(new Vector3(69, 1431, -10), 0.7f).SetEase(Ease.InSine).OnComplete(() =>
        {
            coinEmitter.EnableEmission(false);
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "Coin", GameController.Instance.balanceData.freeGiftCoin, "FreeGift", "Coin");
            GameController.Instance.Coin += GameController.Instance.balanceData.freeGiftCoin;
            GameController.Instance.dataManager.SavePlayerData();
        });
    }
}
