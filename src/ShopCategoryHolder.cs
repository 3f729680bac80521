/*
 * A horizontal pager over three ShopCategory pages, one per tier, placed 960 units apart as
 * children of this transform. Start builds the pages and opens on the page for the current skin
 * tier. MovePrevious and MoveNext step the index, or play a short bounce at either end. SetByIndex
 * slides the whole holder to -index × 960 and updates the tier indicator.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class ShopCategoryHolder : MonoBehaviour
{
    public TierIndicator tierIndicator;

    public GameObject ShopCategoryPrefab;
    
    private List<ShopCategory> shopCategories;

    private int index;

    void Start()
    {
        shopCategories = new List<ShopCategory>();

        SkinTier[] tiers = { SkinTier.Tier1, SkinTier.Tier2, SkinTier.Tier3 };

        for (int i = 0; i < 3; i++)
        {
            ShopCategory shopCategory = Instantiate(ShopCategoryPrefab).GetComponent<ShopCategory>();
            shopCategory.transform.SetParent(transform, false);
            shopCategory.transform.localPosition = new Vector3(i * 960, 0, 0);
            shopCategory.Setup(tiers[i]);
            shopCategories.Add(shopCategory);
        }

        // If the current tier is none of the three, index keeps its default of 0.
        if (GameController.Instance.CurrentSkinTier == SkinTier.Tier1)
        {
            index = 0;
        }
        if (GameController.Instance.CurrentSkinTier == SkinTier.Tier2)
        {
            index = 1;
        }
        if (GameController.Instance.CurrentSkinTier == SkinTier.Tier3)
        {
            index = 2;
        }

        SetByIndex(false);
    }

    public SkinItem GetSkinItemById(string id)
    {
        foreach (ShopCategory shopCategory in shopCategories)
        {
            foreach (SkinItem si in shopCategory.skinItems)
            {
                // Slots still locked from Setup have no skinData and are skipped; null is returned
                // when no slot matches.
                if (si.skinData == null)
                    continue;

                if (si.skinData.id == id)
                {
                    return si;
                }
            }
        }

        return null;
    }

    public void MovePrevious()
    {
        if (index == 0)
        {
            // On the first page the holder jumps 70 to the right and eases back to 0, a bounce
            // instead of a move.
            transform.DOLocalMoveX(70, 0);
            transform.DOLocalMoveX(0, 0.15f).SetEase(Ease.OutSine);
        }
        else
        {
            index--;
            SetByIndex();
        }
    }

    public void MoveNext()
    {
        if (index == 2)
        {
            // -1920 is the resting position of the last page (2 × 960), so this overshoots by 70
            // and eases back.
            transform.DOLocalMoveX(-1990, 0);
            transform.DOLocalMoveX(-1920, 0.15f).SetEase(Ease.OutSine);
        }
        else
        {
            index++;
            SetByIndex();
        }
    }

    public void SetByIndex(bool sound = true)
    {
        // Index 1, for example, slides to -960 over 0.25 seconds.
        transform.DOLocalMoveX(-index * 960, 0.25f).SetEase(Ease.OutSine);

        tierIndicator.ShowTier(CurrentShopCategory.tier);

        if (sound)
        {
            GameController.Instance.soundManager.PlaySound("Swipe");
        }
    }

    public ShopCategory GetShopCategory(int index)
    {
        return shopCategories[index];
    }

    public ShopCategory CurrentShopCategory
    {
        get
        {
            return shopCategories[index];
        }
    }
}
