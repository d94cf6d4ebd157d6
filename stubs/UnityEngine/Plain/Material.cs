// Stand-in for UnityEngine.Material, Shader, Texture, Texture2D, FilterMode and Sprite: assets that hold the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public Shader() { }
        public Shader(string name) { this.name = name; }

        /// <summary>
        /// Any name gives a new Shader here, whereas Unity's Shader.Find returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader(name); }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private HashSet<string> keywords = new HashSet<string>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            keywords = new HashSet<string>(source.keywords);
        }
    }

    public enum FilterMode { Point = 0, Bilinear = 1 }

    public class Texture : Object
    {
        [SerializeField] private int m_Width;
        [SerializeField] private int m_Height;
        public FilterMode filterMode = FilterMode.Bilinear;

        protected void SetSize(int width, int height) { m_Width = width; m_Height = height; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(100, 100) { }
        public Texture2D(int width, int height) { SetSize(width, height); }
    }

    public class Sprite : Object
    {
        [SerializeField] private Texture2D m_Texture;
        [SerializeField] private Rect m_Rect;
        [SerializeField] private Vector2 m_Pivot;
        [SerializeField] private float m_PixelsPerUnit;

        /// <summary>
        /// Unity offers no public Sprite constructor (sprites come from Sprite.Create); here new
        /// Sprite() is 100 x 100 pixels, centred, at 100 pixels per unit.
        /// </summary>
        public Sprite() : this(new Texture2D(), new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f), 100f) { }

        private Sprite(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            m_Texture = texture;
            m_Rect = rect;
            m_Pivot = pivot;
            m_PixelsPerUnit = pixelsPerUnit;
        }

        public Texture2D texture { get { return m_Texture; } }

        // The pivot is normalized (0.5, 0.5 is the centre), as Sprite.Create takes it.
        public Bounds bounds
        {
            get
            {
                var size = new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0f);
                var center = new Vector3((0.5f - m_Pivot.x) * size.x, (0.5f - m_Pivot.y) * size.y, 0f);
                return new Bounds(center, size);
            }
        }
    }
}
