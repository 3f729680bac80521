// Stands in for UnityEngine.Events (UnityAction, UnityEvent): listeners added from code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        // Runtime listeners are not serialized in Unity, so a copied event starts without them.
        [NonSerialized]
        private List<UnityAction> listeners;

        private List<UnityAction> Listeners
        {
            get { return listeners ??= new List<UnityAction>(); }
        }

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in Listeners.ToArray())
            {
                call();
            }
        }
    }
}
