// Stand-in for UnityEngine Renderer, SpriteRenderer, Material, Shader, Sprite, Texture, Texture2D, Mesh and MeshFilter
// (engine not available here; rendering data only, nothing is drawn).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_SharedMaterial;
        bool ownMaterial;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public Material sharedMaterial { get => m_SharedMaterial; set { m_SharedMaterial = value; ownMaterial = false; } }

        /// <summary>This renderer's own copy of its material, made on first use (as the engine does).</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material(Shader.Find("Sprites/Default"));
                    ownMaterial = true;
                }
                return m_SharedMaterial;
            }
            set => sharedMaterial = value;
        }

        /// <summary>Centred on the transform; the sprite's size (or one unit) times the world scale.</summary>
        public Bounds bounds
        {
            get
            {
                Sprite s = this is SpriteRenderer sr ? sr.sprite : null;
                Vector2 size = s != null ? s.rect.size / s.pixelsPerUnit : Vector2.one;
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y), 0f));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        /// <summary>True for "_Color", "_MainTex" and any property given a value (the stand-in has no shader sources).</summary>
        public bool HasProperty(string name) => name == "_Color" || name == "_MainTex" || colors.ContainsKey(name) || offsets.ContainsKey(name);
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

        /// <summary>The shader of that name (made on first request; there are no shader sources here).</summary>
        public static Shader Find(string name)
        {
            if (!known.TryGetValue(name, out Shader s)) known[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }
}
