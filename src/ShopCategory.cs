/*
 * One shop page for a single skin tier. Setup lays out a fixed grid of 16 SkinItem slots and
 * unlocks the first ones with the tier's skins. AllUnlocked checks whether any slot is still
 * locked, and UnlockSkin fills the earliest locked slot.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;

public class ShopCategory : MonoBehaviour
{
    public SkinTier tier;
    public GameObject skinItemPrefab;
    public Transform holder;

    public List<SkinItem> skinItems;

    public void Setup(SkinTier tier)
    {
        this.tier = tier;
        skinItems = new List<SkinItem>();

        // Columns step by 226 from x 115 and wrap once x passes 1000: 115, 341, 567, 793, then
        // 1019 wraps. That gives four columns and four rows, at y -110, -336, -562 and -788.
        float x = 115;
        float y = -110;
        SkinData[] skinDatas = GameController.Instance.GetSkinDatasByTier(tier);

        for (int i = 0; i < 16; i++)
        {
            SkinItem skinItem = Instantiate(skinItemPrefab).GetComponent<SkinItem>();

            // Skins beyond the sixteenth are not shown, and slots without data stay locked.
            if (i < skinDatas.Length)
            {
                skinItem.Unlock(skinDatas[i]);
            }

            skinItem.transform.SetParent(holder, false);
            skinItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

            x += 226;

            if (x > 1000)
            {
                y -= 226;
                x = 115;
            }

            skinItems.Add(skinItem);
        }
    }

    public bool AllUnlocked
    {
        get
        {
            bool unlocked = true;

            foreach (SkinItem skinItem in skinItems)
            {
                if (skinItem.Locked)
                {
                    unlocked = false;
                }
            }

            return unlocked;
        }
    }

    /// <summary>
    /// Slots fill in grid order, and nothing happens when no slot is locked.
    /// </summary>
    public void UnlockSkin(SkinData skinData)
    {
        foreach (SkinItem skinItem in skinItems)
        {
            if (skinItem.Locked)
            {
                skinItem.Unlock(skinData);

                break;
            }
        }
    }
}
