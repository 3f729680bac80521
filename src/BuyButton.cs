/*
 * A price button with the same click flow as AdsButton. While Enabled it pulses, plays the click
 * sound and calls OnButtonClicked, and while disabled it ignores taps. Enabled swaps the four
 * graphics between an active and an inactive palette, and Price writes the label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class BuyButton : MonoBehaviour
{
    public System.Action OnButtonClicked;

    public TextMeshProUGUI text;
    public Image background;
    public Image icon;
    public Image coin;
    public Button button;

    void Awake()
    {
        button.onClick.AddListener(() =>
        {
            if (!Enabled)
                return;

            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            transform.DOScale(1, 0.2f).SetEase(Ease.OutSine);

            GameController.Instance.soundManager.PlaySound("Click");

            if (OnButtonClicked != null)
                OnButtonClicked();
        });
    }

    public int Price
    {
        set
        {
            // Shows the bare number with no prefix, so 300 appears as "300"; there is no getter,
            // so the price is not stored here.
            text.text = value.ToString();
        }
    }

    private bool en = true;
    public bool Enabled
    {
        get
        {
            return en;
        }
        set
        {
            if (value)
            {
                icon.color = Color.white;
                coin.color = Color.white;
                text.color = Color.white;
                background.color = Utilities.ToColor("#4481C6FF");
            }
            else
            {
                icon.color = Utilities.ToColor("#868687");
                coin.color = Utilities.ToColor("#868687");
                text.color = Utilities.ToColor("#868687");
                background.color = Utilities.ToColor("#515253");
            }

            // The flag is stored after recolouring, and the click handler in Awake reads this
            // flag, not the colours.
            en = value;
        }
    }
}
