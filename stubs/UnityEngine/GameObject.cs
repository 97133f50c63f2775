// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state, tag, layer, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool _activeSelf = true;
        internal bool prefabMark;
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            tr.awoken = true;
            this.components.Add(tr);
            EngineLoop.Register(this);
            if (components != null) foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        /// <summary>
        /// Any tag string is accepted here, and null becomes "Untagged"; Unity throws when a tag is
        /// not defined in the Tag Manager.
        /// </summary>
        public string tag { get { return _tag; } set { _tag = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return _tag == tag; }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { for (var t = tr; t != null; t = t.parentTr) if (!t.go._activeSelf) return false; return !destroyed; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            EngineLoop.ChangeHierarchy(this, () => _activeSelf = value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return tr;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (EngineLoop.IsLive(this)) EngineLoop.AwakeComponent(c);
            return c;
        }

        static bool Match(Component c, Type t) { return t.IsInstanceOfType(c); }
        static Type TypeByName(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var t in SafeTypes(a)) if (t.Name == name || t.FullName == name) return t;
            return null;
        }
        static Type[] SafeTypes(System.Reflection.Assembly a) { try { return a.GetTypes(); } catch { return new Type[0]; } }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default(T); }
        public Component GetComponent(Type type) { foreach (var c in components) if (Match(c, type)) return c; return null; }
        public Component GetComponent(string type) { var t = TypeByName(type); return t == null ? null : GetComponent(t); }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t) l.Add(t); return l.ToArray(); }
        public Component[] GetComponents(Type type) { var l = new List<Component>(); foreach (var c in components) if (Match(c, type)) l.Add(c); return l.ToArray(); }

        void Collect<T>(List<T> into, Type type, bool includeInactive, bool first)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components)
                if (type == null ? c is T : Match(c, type)) { into.Add((T)(object)c); if (first) return; }
            foreach (var ch in tr.children)
            {
                ch.go.Collect(into, type, includeInactive, first);
                if (first && into.Count > 0) return;
            }
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(l, null, includeInactive, true); return l.Count > 0 ? l[0] : default(T); }
        public Component GetComponentInChildren(Type type) { var l = new List<Component>(); Collect(l, type, false, true); return l.Count > 0 ? l[0] : null; }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(l, null, includeInactive, false); return l.ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { var l = new List<Component>(); Collect(l, type, includeInactive, false); return l.ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.parentTr) if (t.go.activeInHierarchy) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (var t = tr; t != null; t = t.parentTr) if (includeInactive || t.go.activeInHierarchy) l.AddRange(t.go.GetComponents<T>());
            return l.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        { EngineLoop.SendMessage(this, methodName, value, options == SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            // The options argument is ignored and no receiver is ever required, while Unity
            // reports an error when RequireReceiver finds none.
            EngineLoop.SendMessage(this, methodName, value, false);
            foreach (var ch in tr.children.ToArray()) ch.go.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored here as well, so a missing receiver anywhere up the
            // parent chain is never reported.
            for (var t = tr; t != null; t = t.parentTr) EngineLoop.SendMessage(t.go, methodName, value, false);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name[0] == '/';
            string path = rootOnly ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var g in EngineLoop.LiveObjects())
            {
                if (g.name != first || (rootOnly && g.tr.parentTr != null)) continue;
                if (slash < 0) return g;
                var t = g.tr.Find(path.Substring(slash + 1));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that no object carries gives null here, or an empty array below; Unity throws
        /// instead when the tag is not defined at all.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { foreach (var g in EngineLoop.LiveObjects()) if (g._tag == tag) return g; return null; }
        public static GameObject[] FindGameObjectsWithTag(string tag) { var l = new List<GameObject>(); foreach (var g in EngineLoop.LiveObjects()) if (g._tag == tag) l.Add(g); return l.ToArray(); }
    }
}
