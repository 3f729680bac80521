/*
 * Shows a bobbing notice on the shop button when a skin can be afforded. Skin tiers are checked in
 * order, and the first tier with fewer than 16 unlocked skins decides. The notice shows only if
 * Coin is strictly greater than that tier's price. When all three tiers have at least 16 skins,
 * the notice is hidden.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopButton : MonoBehaviour
{
    public Image noticeIcon;
    public UIButton uiButton;

    private void Start()
    {
        // A relative, endlessly looping yoyo moves the icon up 10 units and back.
        noticeIcon.transform.DOLocalMoveY(10, 0.5f).SetRelative().SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    private void FixedUpdate()
    {
        // For example, if tier 1 has 16 skins and tier 2 has 5, the check uses skinPriceTier2, and
        // a coin count exactly equal to that price keeps the notice hidden.
        if (GameController.Instance.Data.unlockedSkins[0].Count < 16)
        {
            if (GameController.Instance.Coin > GameController.Instance.balanceData.skinPriceTier1)
            {
                noticeIcon.gameObject.SetActive(true);
            }
            else
            {
                noticeIcon.gameObject.SetActive(false);
            }
            return;
        }

        if (GameController.Instance.Data.unlockedSkins[1].Count < 16)
        {
            if (GameController.Instance.Coin > GameController.Instance.balanceData.skinPriceTier2)
            {
                noticeIcon.gameObject.SetActive(true);
            }
            else
            {
                noticeIcon.gameObject.SetActive(false);
            }
            return;
        }

        if (GameController.Instance.Data.unlockedSkins[2].Count < 16)
        {
            if (GameController.Instance.Coin > GameController.Instance.balanceData.skinPriceTier3)
            {
                noticeIcon.gameObject.SetActive(true);
            }
            else
            {
                noticeIcon.gameObject.SetActive(false);
            }
            return;
        }

        noticeIcon.gameObject.SetActive(false);
    }
}
