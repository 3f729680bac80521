/*
 * Persistent player state, most of it in anti-cheat obscured types, built on PlayerDataBase;
 * UnlockedSkinList wraps a plain list of skin id strings so it can sit as an element of the
 * serialized unlockedSkins array.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class PlayerData: PlayerDataBase
{
	public ObscuredBool noads = false;
	public ObscuredInt bestScore = 0;
    public ObscuredInt coins = 0;
    public ObscuredString skinId = string.Empty;
	/// <summary>
	/// Three lists; only the first starts with an id, Snake1, already unlocked.
	/// </summary>
	public UnlockedSkinList[] unlockedSkins = new UnlockedSkinList[] {
        new UnlockedSkinList() { ids = new List<string>() { "Snake1" } },
        new UnlockedSkinList(),
        new UnlockedSkinList()
    };
    /// <summary>
    /// Five entries, the same count as BalanceData.dailyRewardsCoin; each starts as an empty
    /// string.
    /// </summary>
    public ObscuredString[] dailyRewarded = new ObscuredString[]
    {
        string.Empty,
        string.Empty , 
        string.Empty,
        string.Empty,
        string.Empty
    };
    public ObscuredBool facebookRewarded = false;
    public ObscuredBool instaRewarded = false;

    public ObscuredString freeGiftTime = string.Empty;
    public ObscuredBool rateShowed = false;
    public ObscuredInt unlockedSkin = 0;
    public ObscuredInt playCount = 0;
    // Challenge
    public ObscuredBool challengeUnlocked = false;
    public ObscuredInt challengeCleared = 0;

}

[System.Serializable]
public class UnlockedSkinList
{
    public List<string> ids = new List<string>();

    /// <summary>
    /// Returns the live list rather than a copy, so changes made through it change this object.
    /// </summary>
    public List<string> ToList()
    {
        return ids;
    }

    public int Count
    {
        get
        {
            return ids.Count;
        }
    }

    public void Add(string str)
    {
        ids.Add(str);
    }

    public bool Contains(string str)
    {
        return ids.Contains(str);
    }
}
