/*
 * Passes a click on this object's collider to OnClicked, if a callback is set.
 */
using System;
using UnityEngine;

namespace stageeditor
{
    public class ChooserItem : MonoBehaviour
    {
        public Action OnClicked;
        public BlockType blockType;
        public int index;

        private void OnMouseUpAsButton()
        {
            if (OnClicked != null)
            {
                OnClicked();
            }
        }
    }
}
