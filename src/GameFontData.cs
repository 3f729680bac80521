using UnityEngine;
using TMPro;

/// <summary>
/// One font asset per language, chosen by the current game language.
/// </summary>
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

    private TMP_FontAsset GetFontAssetByLanguage(GameLanguage languge)
    {
        if(languge == GameLanguage.English)
        {
            return English;
        }
        else if(languge == GameLanguage.Korean)
        {
            return Korean;
        }
        else if(languge == GameLanguage.ChineseSimplified)
        {
            return ChineseSimplified;
        }
        else if(languge == GameLanguage.ChineseTraditional)
        {
            return ChineseTraditional;
        }
        else if(languge == GameLanguage.Japanese)
        {
            return Japanese;
        }
        else if(languge == GameLanguage.French)
        {
            return French;
        }
        else if(languge == GameLanguage.German)
        {
            return German;
        }
        else if(languge == GameLanguage.Spanish)
        {
            return Spanish;
        }
        else if(languge == GameLanguage.Portugues)
        {
            return Portugues;
        }
        else if(languge == GameLanguage.Italian)
        {
            return Italian;
        }
        else if(languge == GameLanguage.Russian)
        {
            return Russian;
        }
        else if(languge == GameLanguage.Arabic)
        {
            return Arabic;
        }

        // Returns null for any language without a branch here; GetFontName turns that into an
        // empty string.
        return null;

    }

    public TMP_FontAsset GetFont()
    {
        // Reads the language through GameController, not GameControllerBase, so that instance must
        // exist.
        return GetFontAssetByLanguage(GameController.Instance.Language);
    }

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
