/*
 * Holds one player data object whose concrete type is chosen in the Inspector, and stores it as
 * JSON in ObscuredPrefs under the key "PlayerData". Awake creates a default instance and then
 * tries to load over it, so a missing or unreadable save leaves the defaults in place. Saving
 * writes the current object back. Resetting clears all stored prefs and then saves a fresh
 * default.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    [TypeReferences.ClassExtends(typeof(PlayerDataBase))]
    public TypeReferences.ClassTypeReference playerDataType;
    
    
    private object playerData;

    private void Awake()
    {
        playerData = Activator.CreateInstance(playerDataType);
        
        LoadPlayerData();
    }

    public PlayerDataBase Data
    {
        get { return playerData as PlayerDataBase; }
    }

    /// <summary>
    /// Hard cast: it throws InvalidCastException if T is neither the runtime type nor one of its
    /// bases.
    /// </summary>
    public T GetPlayerData<T>() where T : PlayerDataBase
    {
        return (T)playerData;
    }

    /// <summary>
    /// Load data from player prefs.
    /// </summary>
    public void LoadPlayerData()
    {
        // Runs from Awake and again from GameControllerBase.Start. Each successful load replaces
        // the object, so references taken before it still point at the old instance.
        if (ObscuredPrefs.HasKey("PlayerData"))
        {
            try
            {
                Debug.Log("[Data Manager] Loading Player Data");
                
                // If parsing throws, the assignment never happens and the previous object is kept.
                playerData = JsonUtility.FromJson(ObscuredPrefs.GetString("PlayerData"), playerDataType);
                
                Debug.Log("[Data Manager] Player Data Loaded.");
            }
            catch (Exception e)
            {
                Debug.LogError("[Data Manager] Player Data Load Failed ," + e);
            }
        }
        else
        {
            Debug.Log("[Data Manager] Player Data Load Failed , There is none saved playerdata.");
        }
    }

    /// <summary>
    /// Save data.
    /// </summary>
    public void SavePlayerData()
    {
        Debug.Log("[DataManager] Saving Player Data.");

        var savedData = JsonUtility.ToJson(playerData);
        ObscuredPrefs.SetString("PlayerData", savedData);

        Debug.Log("[DataManager] Player Data Saved.");

        
    }

    /// <summary>
    /// Reset data.
    /// </summary>
    public void ResetPlayerData()
    {
        Debug.Log("[DataManager] Reset playerdata.");

        // DeleteAll clears every ObscuredPrefs key, not just PlayerData.
        ObscuredPrefs.DeleteAll();

        playerData = Activator.CreateInstance(playerDataType);

        SavePlayerData();
    }
}
