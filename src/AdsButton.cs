/*
 * A tappable reward button. When Enabled is false a click is swallowed. Otherwise the click plays
 * a scale pulse and the click sound, then invokes OnButtonClicked. Enabled recolours the icon,
 * coin, text and background between two fixed palettes, and Reward writes the label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;

public class AdsButton : MonoBehaviour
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
            // The Unity Button stays interactable while this is disabled, so this check is what
            // blocks the callback.
            if (!Enabled)
                return;

            // The scale snaps to 0.8 and eases back to 1 over 0.2 seconds.
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            transform.DOScale(1, 0.2f).SetEase(Ease.OutSine);

            GameController.Instance.soundManager.PlaySound("Click");

            if (OnButtonClicked != null)
                OnButtonClicked();
        });
    }

    public int Reward
    {
        set
        {
            // A plus sign is prefixed, so a reward of 50 shows as "+50"; there is no getter, so
            // the value is not kept.
            text.text = "+" + value;
        }
    }

    /// <summary>
    /// Starts true without recolouring, so the authored colours stay until the setter first runs.
    /// </summary>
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
                background.color = Utilities.ToColor("#ED5628FF");
            }
            else
            {
                icon.color = Utilities.ToColor("#4d5a6d");
                coin.color = Utilities.ToColor("#4d5a6d");
                text.color = Utilities.ToColor("#4d5a6d");
                background.color = Utilities.ToColor("#39475c");
            }

            en = value;
        }
    }
}
