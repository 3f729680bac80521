/*
 * Asset holding one TextMeshPro font per supported language. GetFont and GetFontName look up the
 * entry for the language read from GameController.Instance, so they follow the setting at call
 * time. GameFontComponent assigns the asset itself, while GameTextComponent uses only its name
 * inside a rich-text font tag.
 */
using UnityEngine;
using TMPro;

[System.Serializable]
[CreateAssetMenu(fileName = "GameFontData", menuName = "Data/GameFontData")]
public class GameFontData : ScriptableObject {

    public TMP_FontAsset English;
    public TMP_FontAsset Korean;
    public TMP_FontAsset ChineseSimplified;
    public TMP_FontAsset ChineseTraditional;
    public TMP_FontAsset Japanese;
    public TMP_FontAsset French;
    public TMP_FontAsset German;
    public TMP_FontAsset Spanish;
    public TMP_FontAsset Portugues;
    public TMP_FontAsset Italian;
    public TMP_FontAsset Russian;
    public TMP_FontAsset Arabic;

    /// <summary>
    /// Maps each GameLanguage value to its field through an if chain. A value not listed returns
    /// null, and so does an unassigned field.
    /// </summary>
    private TMP_FontAsset GetFontAssetByLanguage(GameLanguage language)
    {
        if(language == GameLanguage.English)
        {
            return English;
        }
        else if(language == GameLanguage.Korean)
        {
            return Korean;
        }
        else if(language == GameLanguage.ChineseSimplified)
        {
            return ChineseSimplified;
        }
        else if(language == GameLanguage.ChineseTraditional)
        {
            return ChineseTraditional;
        }
        else if(language == GameLanguage.Japanese)
        {
            return Japanese;
        }
        else if(language == GameLanguage.French)
        {
            return French;
        }
        else if(language == GameLanguage.German)
        {
            return German;
        }
        else if(language == GameLanguage.Spanish)
        {
            return Spanish;
        }
        else if(language == GameLanguage.Portugues)
        {
            return Portugues;
        }
        else if(language == GameLanguage.Italian)
        {
            return Italian;
        }
        else if(language == GameLanguage.Russian)
        {
            return Russian;
        }
        else if(language == GameLanguage.Arabic)
        {
            return Arabic;
        }

        return null;

    }

    public TMP_FontAsset GetFont()
    {
        return GetFontAssetByLanguage(GameController.Instance.Language);
    }

    /// <summary>
    /// Returns string.Empty instead of null when no asset is found. GameTextComponent then builds a
    /// font tag with an empty name.
    /// </summary>
    public string GetFontName()
    {
        var asset = GetFontAssetByLanguage(GameController.Instance.Language);

        if(asset == null)
        {
            return string.Empty;
        }

        return asset.name;
    }
}
