/*
 * A badge with a background, an ad icon and a label. Its Enabled setter switches all three between
 * one palette for the enabled state and another for the disabled state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Free : MonoBehaviour {
    public Image background;
    public Image adsIcon;
    public TextMeshProUGUI text;
    /// <summary>
    /// This starts true, but colors change only when Enabled is set, so the colors set in the
    /// inspector show until then.
    /// </summary>
    bool isEnabled = true;

    public bool Enabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
            if (value)
            {
                background.color = Utilities.ToColor("#eb4900");
                text.color = Utilities.ToColor("#ffffff");
                adsIcon.color = Utilities.ToColor("#ffffff");
            }
            else
            {
                background.color = Utilities.ToColor("#39475c");
                text.color = Utilities.ToColor("#4d5a6d");
                adsIcon.color = Utilities.ToColor("#4d5a6d");
            }
        }
    }
}
