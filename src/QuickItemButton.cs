/*
 * A quick-item button that broadcasts itself through Messenger when clicked and, every frame in
 * Update, decides whether it can be pressed. LongBody items are bought with coins when the balance
 * covers quickItemPrice, and otherwise fall back to the free overlay. Every other type is always
 * tied to rewarded video availability.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using Random = UnityEngine.Random;

public class QuickItemButton : MonoBehaviour
{
    public const string ON_QUICK_ITEM_CLICKED = "OnQuickItemClicked";

    public QuickItemType quickItemType;
    public Item.ItemType itemType;

    public CanvasGroup canvasGroup;
    public Image coinIcon;
    public TextMeshProUGUI coinText;

    public Free free;
    public Button button;

    void Start()
    {
        coinText.text = GameController.Instance.balanceData.quickItemPrice.ToString();

        button.onClick.AddListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        // Sends this component as the argument so listeners know which button fired.
        Messenger.Broadcast(ON_QUICK_ITEM_CLICKED, this);
    }

    void Update()
    {
        if (quickItemType == QuickItemType.LongBody)
        {
            // With a price of 100, a balance of 120 hides the free overlay and allows a purchase,
            // while a balance of 80 leaves the button usable only while a rewarded video is
            // available.
            if (GameController.Instance.Coin >= GameController.Instance.balanceData.quickItemPrice)
            {
                free.gameObject.SetActive(false);
                free.Enabled = false;

                button.enabled = true;
            }
            else
            {
                free.gameObject.SetActive(true);

                free.Enabled = GameController.Instance.adsManager.GetRewardedVideoAvailable();
                button.enabled = GameController.Instance.adsManager.GetRewardedVideoAvailable();
            }
        }
        else
        {
            free.gameObject.SetActive(true);

            free.Enabled = GameController.Instance.adsManager.GetRewardedVideoAvailable();
            button.enabled = GameController.Instance.adsManager.GetRewardedVideoAvailable();
        }
    }
}
