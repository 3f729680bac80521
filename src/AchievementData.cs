/*
 * Asset holding an achievement's name and per-store IDs; ID always returns the Play Store ID,
 * whatever the platform.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "", menuName = "Data/AchievementData")]
public class AchievementData : ScriptableObject
{
    public string name = string.Empty;
    public string appstoreID = string.Empty;
    public string playstoreID = string.Empty;

    public string ID
    {
        get
        {
            return playstoreID;
        }
    }
}
