/*
 * Serializable base for player settings: language, sound and haptic toggles, an obscured
 * language-changed flag and play dates stored as strings; subclasses such as PlayerDataExample add
 * fields.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[Serializable]
public class PlayerDataBase
{
    [Header("Language")]
    public GameLanguage language;

    [Header("Game Setting")]
    public bool sound = true;

    public bool haptic = true;

    public ObscuredBool hasLanguageChanged = false;

    [Header("Play Time")]
    public string firstPlayedDate = String.Empty;

    public string lastPlayedDate = String.Empty;
}

public class PlayerDataExample : PlayerDataBase
{
    public int coin;
}
