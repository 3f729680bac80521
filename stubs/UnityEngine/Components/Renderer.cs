// Stands in for UnityEngine's Renderer, SpriteRenderer, Material and Shader: their state only, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }

        public int sortingOrder { get; set; }

        // As in Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (sharedMaterial != null && sharedMaterial.owner != this)
                {
                    sharedMaterial = new Material(sharedMaterial) { owner = this };
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        private Vector2? setSize;

        public SpriteRenderer()
        {
            sharedMaterial = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
        }

        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        // Until set, the sprite's own size in world units.
        public Vector2 size
        {
            get
            {
                if (setSize.HasValue || sprite == null)
                {
                    return setSize ?? Vector2.zero;
                }
                return sprite.rect.size / sprite.pixelsPerUnit;
            }
            set
            {
                setSize = value;
            }
        }
    }

    public class Material : Object
    {
        // The renderer whose own copy this is, if any.
        internal Renderer owner;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            name = source.name;
        }

        public Shader shader { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public sealed class Shader : Object
    {
        private Shader()
        {
        }

        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }
}
