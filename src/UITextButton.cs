/*
 * A UIButton that also holds a TextMeshProUGUI text reference.
 */
using TMPro;

public class UITextButton : UIButton
{
    public TextMeshProUGUI text;
}
