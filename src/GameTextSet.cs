/*
 * Asset holding one string per supported language. It returns the string for the current game
 * language and falls back to English. Text reads the language from GameControllerBase.Instance, so
 * it reflects the setting at call time. GameTextComponent and the controller's quit dialog read
 * their strings through it.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "GameTextSet", menuName = "Data/GameTextSet")]
public class GameTextSet : ScriptableObject {

    [Multiline]
    public string English = "English";
    [Multiline]
    public string Korean = string.Empty;
    [Multiline]
    public string ChineseSimplified = string.Empty;
    [Multiline]
    public string ChineseTraditional = string.Empty;
    [Multiline]
    public string Japanese = string.Empty;
    [Multiline]
    public string French = string.Empty;
    [Multiline]
    public string German = string.Empty;
    [Multiline]
    public string Spanish = string.Empty;
    [Multiline]
    public string Portugues = string.Empty;
    [Multiline]
    public string Italian = string.Empty;
    [Multiline]
    public string Russian = string.Empty;
    [Multiline]
    public string Arabic = string.Empty;

    
    public string GetTextByLanguage(GameLanguage language)
    {
        var text = string.Empty;

        // A language not listed keeps the empty string set above and so falls through to English.
        switch(language)
        {
            case GameLanguage.English:
                text = English;
                break;
            case GameLanguage.Korean:
                text = Korean;
                break;
            case GameLanguage.ChineseSimplified:
                text = ChineseSimplified;
                break;
            case GameLanguage.ChineseTraditional:
                text = ChineseTraditional;
                break;
            case GameLanguage.Japanese:
                text = Japanese;
                break;
            case GameLanguage.French:
                text = French;
                break;
            case GameLanguage.German:
                text = German;
                break;
            case GameLanguage.Spanish:
                text = Spanish;
                break;
            case GameLanguage.Portugues:
                text = Portugues;
                break;
            case GameLanguage.Italian:
                text = Italian;
                break;
            case GameLanguage.Russian:
                text = Russian;
                break;
            case GameLanguage.Arabic:
                text = Arabic;
                break;
            default:
                break;
        
        }

        // An empty translation falls back to English. For example, with Japanese selected and the
        // Japanese field left blank, the English string is returned.
        if(text == string.Empty)
        {
            return English;
        }

        return text;
    }

    public string Text
    {
        get
        {
            return GetTextByLanguage(GameControllerBase.Instance.Language);
        }
    }

}
