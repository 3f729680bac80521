/*
 * Picks which block type the editor places. Start binds the four items and selects the square. A
 * click slides the cursor to index × 1.6 (index 2 gives 3.2) and makes that item current.
 */
using UnityEngine;

namespace stageeditor
{
    public class ItemChooser : MonoBehaviour
    {
        public GameObject cursorObject;
        public int cursor = 0;

        public const float SPACING = 1.6f;

        public ChooserItem square;
        public ChooserItem octa;
        public ChooserItem coin;
        public ChooserItem upgrade;

        [System.NonSerialized]public ChooserItem currentChooserItem;

        void Start()
        {
            square.OnClicked = () => OnClicked(square);
            octa.OnClicked = () => OnClicked(octa);
            coin.OnClicked = () => OnClicked(coin);
            upgrade.OnClicked = () => OnClicked(upgrade);

            currentChooserItem = square;
        }

        private void OnClicked(ChooserItem item)
        {
            cursor = item.index;
            cursorObject.transform.localPosition = new Vector2(SPACING * cursor, 0);
            currentChooserItem = item;
            FindObjectOfType<SoundManager>().PlaySound("Click");
        }
    }
}
