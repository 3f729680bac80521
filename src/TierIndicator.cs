/*
 * Shows only the objects paired with the given tier. Each set's object is deactivated first and
 * re-activated if its tier matches, so several sets for one tier all show, and an unmatched tier
 * shows none.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class TierIndicator : MonoBehaviour
{
    public TierObjectSet[] tierObjectSets;

    public void ShowTier(SkinTier skinTier)
    {
        foreach (TierObjectSet tierObjectSet in tierObjectSets)
        {
            tierObjectSet.tierObject.SetActive(false);

            if (tierObjectSet.skinTier == skinTier)
            {
                tierObjectSet.tierObject.SetActive(true);
            }
        }
    }
}

[System.Serializable]
public class TierObjectSet
{
    public SkinTier skinTier;
    public GameObject tierObject;
}
