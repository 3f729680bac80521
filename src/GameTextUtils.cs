/*
 * Language helpers used by the controller. GetNextLanguage steps the current setting one place
 * along a fixed cycle for the debug switches. GetSystemLanguage maps the device language to a
 * GameLanguage, defaulting to English.
 */
using UnityEngine;

public static class GameTextUtils {

    /// <summary>
    /// The cycle runs English, Korean, ChineseSimplified, ChineseTraditional, Japanese, French,
    /// German, Spanish, Portugues, Italian, Russian, Arabic, and then back to English. Arabic and
    /// any value not listed both return English. Each branch rereads
    /// GameController.Instance.Language rather than caching it.
    /// </summary>
    public static GameLanguage GetNextLanguage()
    {
        if(GameController.Instance.Language == GameLanguage.English)
        {
            return GameLanguage.Korean;
        }
        else if(GameController.Instance.Language == GameLanguage.Korean)
        {
            return GameLanguage.ChineseSimplified;
        }
        else if(GameController.Instance.Language == GameLanguage.ChineseSimplified)
        {
            return GameLanguage.ChineseTraditional;
        }
        else if(GameController.Instance.Language == GameLanguage.ChineseTraditional)
        {
            return GameLanguage.Japanese;
        }
        else if(GameController.Instance.Language == GameLanguage.Japanese)
        {
            return GameLanguage.French;
        }
        else if(GameController.Instance.Language == GameLanguage.French)
        {
            return GameLanguage.German;
        }
        else if(GameController.Instance.Language == GameLanguage.German)
        {
            return GameLanguage.Spanish;
        }
        else if(GameController.Instance.Language == GameLanguage.Spanish)
        {
            return GameLanguage.Portugues;
        }
        else if(GameController.Instance.Language == GameLanguage.Portugues)
        {
            return GameLanguage.Italian;
        }
        else if(GameController.Instance.Language == GameLanguage.Italian)
        {
            return GameLanguage.Russian;
        }
        else if(GameController.Instance.Language == GameLanguage.Russian)
        {
            return GameLanguage.Arabic;
        }
        else 
        {
            return GameLanguage.English;
        }
    }

    public static GameLanguage GetSystemLanguage()
    {
        // English is the starting value, so a device language with no branch below, such as Dutch,
        // stays English.
        GameLanguage language = GameLanguage.English;

        // These are independent if statements, but systemLanguage equals only one value, so at
        // most one assignment takes effect. The generic SystemLanguage.Chinese matches neither
        // Chinese branch and stays English.
        if(Application.systemLanguage == SystemLanguage.English)
        {
            language = GameLanguage.English;
        }
        if(Application.systemLanguage == SystemLanguage.Korean)
        {
            language = GameLanguage.Korean;
        }
        if(Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            language = GameLanguage.ChineseSimplified;
        }
        if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            language = GameLanguage.ChineseTraditional;
        }
        if(Application.systemLanguage == SystemLanguage.Japanese)
        {
            language = GameLanguage.Japanese;
        }
        if(Application.systemLanguage == SystemLanguage.French)
        {
            language = GameLanguage.French;
        }
        if(Application.systemLanguage == SystemLanguage.German)
        {
            language = GameLanguage.German;
        }
        if(Application.systemLanguage == SystemLanguage.Spanish)
        {
            language = GameLanguage.Spanish;
        }
        // Portuguese maps to the enum member spelled Portugues.
        if(Application.systemLanguage == SystemLanguage.Portuguese)
        {
            language = GameLanguage.Portugues;
        }
        if(Application.systemLanguage == SystemLanguage.Italian)
        {
            language = GameLanguage.Italian;
        }
        if(Application.systemLanguage == SystemLanguage.Russian)
        {
            language = GameLanguage.Russian;
        }
        if(Application.systemLanguage == SystemLanguage.Arabic)
        {
            language = GameLanguage.Arabic;
        }
        
        return language;

    }
}
