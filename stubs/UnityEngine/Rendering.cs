// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures, meshes and text meshes as plain value-keeping objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        /// <summary>Any name gives a shader object of that name (the same object each time).</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            if (!found.TryGetValue(name, out s) || !s) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal Renderer owner; // renderer that made this copy through Renderer.material

        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : "Material"; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>The encoded image bytes last loaded (the image is not decoded).</summary>
        public byte[] ImageBytes { get; private set; }
        public bool LoadImage(byte[] data) { ImageBytes = data; return data != null && data.Length > 0; }
    }

    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Color[] colors { get; set; } = new Color[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0]; // replaced, never written in place
        public bool enabled { get; set; } = true;
        /// <summary>Box of the drawn mesh in the object's own space (default a unit cube; Host sets it, e.g. 10×0×10 for a plane).</summary>
        public Bounds localBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
        /// <summary>World-space box around localBounds as placed by the transform.</summary>
        public Bounds bounds
        {
            get
            {
                Bounds lb = localBounds;
                Transform t = transform;
                if (t == null) return lb;
                Vector3 mn = lb.min, mx = lb.max;
                Vector3 p0 = t.TransformPoint(mn);
                var b = new Bounds(p0, Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
                return b;
            }
        }

        /// <summary>First material shared with other renderers (no copy).</summary>
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { var a = mats.Length == 0 ? new Material[1] : (Material[])mats.Clone(); a[0] = value; mats = a; } }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }

        /// <summary>This renderer's own copy of the first material (made on first read, as Unity does).</summary>
        public Material material
        {
            get { if (mats.Length == 0) mats = new Material[] { new Material((Shader)null) { owner = this } }; return Own(0); }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
            set { sharedMaterials = value; }
        }
        Material Own(int i)
        {
            Material m = mats[i];
            if (m == null || m.owner == this) return m;
            m = new Material(m) { owner = this };
            var a = (Material[])mats.Clone(); a[i] = m; mats = a; // never write into an array a copied object may share
            return m;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
