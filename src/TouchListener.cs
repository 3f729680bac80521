/*
 * Tracks whether a pointer is held on this UI element, using event-system down and up events, and
 * raises the optional OnTouchDown and OnTouchUp actions. OnTouched reflects the most recent event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    bool onTouched;

    public bool OnTouched
    {
        get
        {
            return onTouched;
        }
    }

    public System.Action OnTouchDown;
    public System.Action OnTouchUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The flag is set before the callback runs, so handlers already read the new state.
        onTouched = true;
        if (OnTouchDown != null)
        {
            OnTouchDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        onTouched = false;
        if (OnTouchUp != null)
        {
            OnTouchUp();
        }
    }
}
