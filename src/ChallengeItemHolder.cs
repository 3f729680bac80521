/*
 * Builds the challenge grid and keeps each item's state in step with the player's progress.
 * Initialize creates one ChallengeItem per entry, places it and then calls Refresh. Refresh can be
 * called again later, but only after Initialize has filled the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeItemHolder : MonoBehaviour
{
    public GameObject challengeItemPrefab;
    private List<ChallengeItem> items;

    public void Initialize(ChallengeData challengeData)
    {
        items = new List<ChallengeItem>();

        // Items are laid out on a 200-unit grid. X takes the values 0, 200, 400, 600 and 800. When
        // X passes 800 it wraps to 0 and Y moves down 200, so each row holds five items.
        var x = 0;
        var y = 0;
        for (var i = 0; i < GameController.Instance.challengeData.items.Length; i++)
        {
            var item = Instantiate(challengeItemPrefab).GetComponent<ChallengeItem>();
            item.Initialize(challengeData.items[i]);

            // Passing false keeps the prefab's local layout, so that localPosition below is
            // measured relative to this holder.
            item.transform.SetParent(transform, false);
            item.transform.localPosition = new Vector2(x, y);
            x += 200;
            if (x > 800)
            {
                x = 0;
                y -= 200;
            }

            items.Add(item);
        }

        Refresh();
    }

    /// <summary>
    /// Each index is compared with challengeCleared. For example, with challengeCleared at 2, items
    /// 0 and 1 are cleared, item 2 is active and the rest are locked. If challengeCleared is at
    /// least the item count, every item shows as cleared.
    /// </summary>
    public void Refresh()
    {
        for (var i = 0; i < items.Count; i++)
        {
            if (i < GameController.Instance.Data.challengeCleared)
            {
                items[i].MakeCleared();
            }
            if (i == GameController.Instance.Data.challengeCleared)
            {
                items[i].MakeActive();
            }
            if (i > GameController.Instance.Data.challengeCleared)
            {
                items[i].MakeLocked();
            }
        }
    }
}
