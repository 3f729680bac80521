/*
 * Displays one editor block. Squares and octagons show their number and take a color from
 * blockColorData for it, upgrades show "x" plus the number, and coins show nothing.
 */
using UnityEngine;
using TMPro;

namespace stageeditor
{
    public class StageEditorItem : MonoBehaviour 
    {
        public BlockType blockType;
        public TextMeshPro text;
        public SpriteRenderer imageRenderer;
        public BlockColorData blockColorData;

        private Material imageMaterial;

        void Awake()
        {
            // Renderer.material gives this renderer its own material copy, so recoloring one item
            // leaves the others alone.
            imageMaterial = imageRenderer.material;
            if (this.blockType == BlockType.Octa || this.blockType == BlockType.Square)
            {
                // Colors numbered blocks for 5, the count a new block starts with.
                this.BlockColor = blockColorData.GetColor(5);
            }
        }

        public void SetNumber(int num)
        {
            if (this.blockType == BlockType.Square)
            {
                text.text = num.ToString();
                this.BlockColor = blockColorData.GetColor(num);
            }
            if (this.blockType == BlockType.Octa)
            {
                text.text = num.ToString();
                this.BlockColor = blockColorData.GetColor(num);
            }
            if (this.blockType == BlockType.Coin)
            {
                // Coins carry no number, so nothing changes.
                return;
            }
            if (this.blockType == BlockType.Upgrade)
            {
                text.text = "x" + num.ToString();
            }
        }

        public Color BlockColor
        {
            get
            {
                return imageMaterial.color;
            }
            set
            {
                imageMaterial.color = value;
            }
        }
    }
}
