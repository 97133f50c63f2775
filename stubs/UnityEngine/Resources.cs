// Stand-in for the Unity engine (UnityEngine): Resources.Load from assets the Host registers, text files under Assets/Resources, or blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text ?? ""; }
        public string text { get; private set; } = "";
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.Ordinal);
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.Ordinal);
        static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv" };

        /// <summary>Stand-in only: Host registers a prefab (or any asset) under a Resources path ("Prefabs/Parts/Lemon").</summary>
        public static void Register(string path, Object asset) { registered[Norm(path)] = asset; }

        static string Norm(string path) { return path.Replace('\\', '/').Trim('/'); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string key = Norm(path);
            Object asset;
            if (registered.TryGetValue(key, out asset) && asset)
            {
                if (type.IsInstanceOfType(asset)) return asset;
                var go = asset as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            string ck = type.FullName + "|" + key;
            if (cache.TryGetValue(ck, out asset) && asset) return asset;
            asset = null;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = Path.Combine(Application.dataPath, "Resources", key);
                foreach (string ext in TextExtensions)
                    if (File.Exists(file + ext)) { asset = new TextAsset(File.ReadAllText(file + ext)); break; }
            }
            // A path that matches no registered asset and no text file still gives a blank
            // texture, material, audio clip, mesh or sprite named after the last path part,
            // whereas Unity returns null for a missing resource.
            if (asset == null) asset = Placeholder(type);
            if (asset == null) return null;
            asset.name = key.Substring(key.LastIndexOf('/') + 1);
            cache[ck] = asset;
            return asset;
        }

        // Blank asset for the kinds of art/sound the game loads; null for GameObject, TextAsset, Object and other kinds.
        static Object Placeholder(Type type)
        {
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1);
            if (type == typeof(Material)) return new Material((Shader)null);
            if (type == typeof(AudioClip)) return new AudioClip();
            if (type == typeof(Mesh)) return new Mesh();
            if (type == typeof(Sprite)) return new Sprite();
            return null;
        }

        /// <summary>
        /// Does nothing here, so cached and registered assets stay loaded.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
