/*
 * Fills a TextMeshProUGUI with a localized string, refreshed in Start and on each
 * ON_LANGUAGE_CHANGED broadcast. The text is built in this order: localized lookup, substitution
 * into formatString, upper-casing, and finally wrapping in a font tag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


[RequireComponent(typeof(TextMeshProUGUI))]
public class GameTextComponent : MonoBehaviour
{
    private TextMeshProUGUI text;
    
    [Header("Data")]
    public GameTextSet gameTextSet;
    public GameFontData gameFontData;

    [Header("Properties")]
    public bool upperCase;
    public string formatString = string.Empty;

    // Use this for initialization
    public void Awake()
    {
        Messenger.AddListener(GameControllerBase.ON_LANGUAGE_CHANGED, SetText);

        text = GetComponent<TextMeshProUGUI>();
        
        if (text == null)
        {
            throw new MissingComponentException("There is no TextMeshProUGUI component.");
        }

        // The authored size becomes the auto-size ceiling, so long translations shrink but never
        // grow past it.
        text.fontSizeMax = text.fontSize;
        text.enableAutoSizing = true;
    }

    void Start()
    {
        SetText();
    }

    void SetText()
    {
        if (text == null)
        {
            return;
        }

        string result = gameTextSet.Text;

        if (formatString != string.Empty)
        {
            // Every "<text>" placeholder is replaced. For example, "Score: <text>!" with "Best"
            // gives "Score: Best!".
            result = formatString.Replace("<text>", result);
        }

        if (upperCase)
        {
            // Upper-casing runs after formatting, so markup in formatString is upper-cased too,
            // but the font tag added below is not.
            result = result.ToUpper();
        }

        if(gameFontData != null)
        {
            result = "<font=\"" + gameFontData.GetFontName() + "\">" + result + "</font>";
        }

        text.SetText(result);
    }
}
