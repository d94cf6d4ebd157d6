// Stand-in for UnityEngine.Renderer, MeshRenderer, SpriteRenderer and LineRenderer: they hold the values set on them; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        [NonSerialized] private List<Material> ownedInstances;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetFirst(value); }
        }

        // Like Unity, the first read of material gives this renderer its own copy of the shared one.
        public Material material
        {
            get { return m_Materials.Length > 0 ? Instance(0) : null; }
            set { SetFirst(value); Own(value); }
        }

        void SetFirst(Material value)
        {
            if (m_Materials.Length == 0) m_Materials = new Material[1];
            m_Materials[0] = value;
        }

        void Own(Material m)
        {
            if (ownedInstances == null) ownedInstances = new List<Material>();
            if ((object)m != null) ownedInstances.Add(m);
        }

        Material Instance(int i)
        {
            var m = m_Materials[i];
            if ((object)m == null || (ownedInstances != null && ownedInstances.Contains(m))) return m;
            var copy = new Material(m);
            copy.name = m.name + " (Instance)";
            m_Materials[i] = copy;
            Own(copy);
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        [SerializeField] private Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }
}
