/*
 * Holds the flag that Block sets and DisBlock clears; the host's Clickable refuses clicks under a
 * blocked UIBase. Reset and HideAll reach every UIComponent below it, inactive ones included.
 */
using UnityEngine;

/// <summary>
/// Root of the screens. While blocked, UI clicks are refused.
/// </summary>
public class UIBase : MonoBehaviour
{
    public Fader fader;

    private bool isBlocked;

    public void Block()
    {
        isBlocked = true;
    }

    public void DisBlock()
    {
        isBlocked = false;
    }

    public bool IsBlocked
    {
        get
        {
            return isBlocked;
        }
    }

    public void Reset()
    {
        foreach (var component in GetComponentsInChildren<UIComponent>(true))
        {
            component.Reset();
        }
    }

    public void HideAll()
    {
        foreach (var component in GetComponentsInChildren<UIComponent>(true))
        {
            // Objects stay active; only their Alpha drops to 0.
            component.Alpha = 0;
        }
    }
}
