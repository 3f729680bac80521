// Stands in for UnityEngine.UI's Selectable and Button.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // Not Unity API: the host's click. Unity's event system clicks only an active, enabled, interactable button.
        public void Press()
        {
            if (enabled && gameObject.activeInHierarchy && interactable)
            {
                onClick.Invoke();
            }
        }
    }
}
