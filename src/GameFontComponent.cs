/*
 * Sets the font of the TextMeshProUGUI on the same GameObject to match the current game language.
 * It runs once in Start and again on every ON_LANGUAGE_CHANGED broadcast.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class GameFontComponent : MonoBehaviour
{
    private TextMeshProUGUI text;

    [Header("Data")]
    public GameFontData gameFontData;

    void Awake()
    {
        Messenger.AddListener(GameControllerBase.ON_LANGUAGE_CHANGED, SetFont);

        text = GetComponent<TextMeshProUGUI>();

        if (text == null)
        {
            throw new MissingComponentException("There is no TextMeshProUGUI component.");
        }
    }

    // Use this for initialization
    void Start()
    {
        SetFont();
    }

    void SetFont()
    {
        if (text == null)
        {
            return;
        }
        // A language with no assigned asset sets the font to null.
        text.font = gameFontData.GetFont();        
    }
}
