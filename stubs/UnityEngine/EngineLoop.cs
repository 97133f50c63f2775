// Stand-in for the Unity engine (UnityEngine): the frame loop, object registry, messages, coroutines, Invoke, Destroy, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Each frame adds this fixed step times Time.timeScale to Time.time, and the step itself
        /// to the unscaled and real-time clocks, however much wall-clock time has passed. In Unity
        /// these clocks follow measured frame time, and realtimeSinceStartup follows the real
        /// clock.
        /// </summary>
        public static float FrameTime = 0.02f;
        public static bool QuitRequested;

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        class Inv { public MonoBehaviour mb; public string method; public float at, rate; public bool dead; }
        const float Eps = 1e-4f;

        // ---- registry ----
        internal static void Register(GameObject g) { all.Add(g); }
        internal static bool IsLive(GameObject g)
        {
            if (ReferenceEquals(g, null) || g.destroyed) return false;
            for (var t = g.tr; t != null; t = t.parentTr) if (!t.go._activeSelf || t.go.prefabMark) return false;
            return true;
        }
        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < all.Count; i++) if (IsLive(all[i])) yield return all[i];
        }
        internal static IEnumerable<Object> FindObjects(Type type, bool first)
        {
            foreach (var g in LiveObjects())
            {
                if (type.IsInstanceOfType(g)) { yield return g; continue; }
                foreach (var c in g.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
            }
        }
        public static IEnumerable<GameObject> SceneRoots
        {
            get { foreach (var g in all.ToArray()) if (!g.destroyed && g.tr.parentTr == null && !g.prefabMark) yield return g; }
        }
        static readonly HashSet<GameObject> keptOnLoad = new HashSet<GameObject>();
        internal static void KeepOnLoad(Object o) { var g = o as GameObject ?? (o as Component)?.go; if (g != null) keptOnLoad.Add(g.tr.root.go); }
        /// <summary>Stand-in only: true if DontDestroyOnLoad was called for this root (for Host's level loading).</summary>
        public static bool IsKeptOnLoad(GameObject root) { return root != null && keptOnLoad.Contains(root); }
        public static void MarkAsPrefab(GameObject go) { ChangeHierarchy(go, () => go.prefabMark = true); }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == argc && !m.ContainsGenericParameters) { found = m; break; }
            methodCache[key] = found;
            return found;
        }
        static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
                return r;
            }
            catch (TargetInvocationException ex) { LogException(target, m.Name, ex.InnerException ?? ex); }
            return null;
        }
        static void LogException(object target, string where, Exception ex)
        { Debug.LogError("Exception in " + (target == null ? "" : target.GetType().Name + ".") + where + ": " + ex); }
        internal static bool CallMessage(object target, string name)
        {
            var m = FindMethod(target.GetType(), name, 0);
            if (m == null) return false;
            Call(target, m, null);
            return true;
        }
        public static void SendMessage(GameObject go, string method, object arg, bool requireReceiver)
        {
            if (!IsLive(go)) return;
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                var m1 = FindMethod(c.GetType(), method, 1);
                if (m1 != null && (arg == null ? !m1.GetParameters()[0].ParameterType.IsValueType : m1.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                { Call(c, m1, new[] { arg }); received = true; continue; }
                var m0 = FindMethod(c.GetType(), method, 0);
                if (m0 != null) { Call(c, m0, null); received = true; }
            }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // ---- lifecycle ----
        internal static void Enable(Component c) { if (c.onEnableSent) return; c.onEnableSent = true; CallMessage(c, "OnEnable"); }
        internal static void Disable(Component c) { if (!c.onEnableSent) return; c.onEnableSent = false; CallMessage(c, "OnDisable"); }
        internal static void AwakeComponent(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb) behaviours.Add(mb);
                CallMessage(c, "Awake");
            }
            if (!c.destroyed && IsLive(c.go) && (!(c is Behaviour b) || b._enabled)) Enable(c);
        }
        static void Activate(GameObject g)
        {
            foreach (var c in g.components.ToArray()) { if (!IsLive(g)) return; if (!c.destroyed) AwakeComponent(c); }
        }
        static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
            }
        }
        static void Subtree(GameObject g, List<GameObject> into) { into.Add(g); foreach (var ch in g.tr.children) Subtree(ch.go, into); }
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            var sub = new List<GameObject>(); Subtree(go, sub);
            var was = new bool[sub.Count];
            for (int i = 0; i < sub.Count; i++) was[i] = IsLive(sub[i]);
            change();
            for (int i = 0; i < sub.Count; i++)
            {
                bool now = IsLive(sub[i]);
                if (now && !was[i]) Activate(sub[i]); else if (!now && was[i]) Deactivate(sub[i]);
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var sub = new List<GameObject>(); Subtree(g, sub);
                foreach (var x in sub) Deactivate(x);
                foreach (var x in sub) foreach (var c in x.components.ToArray()) if (c.awoken && !c.destroyed) CallMessage(c, "OnDestroy");
                if (g.tr.parentTr != null) { g.tr.parentTr.children.Remove(g.tr); g.tr.parentTr = null; }
                foreach (var x in sub) { x.destroyed = true; foreach (var c in x.components) Kill(c); }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                Disable(c);
                if (c.awoken) CallMessage(c, "OnDestroy");
                c.go.components.Remove(c);
                Kill(c);
            }
            else o.destroyed = true;
        }
        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!IsLive(mb.go))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = e, methodName = name };
            c.stack.Push(e);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var c in coroutines) if (c.owner == (object)mb && !c.done && which(c)) c.done = true;
        }
        static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            c.waitFor = null; c.resumeAt = 0; c.endOfFrame = false;
            while (!c.done)
            {
                if (c.stack.Count == 0)
                {
                    c.done = true;
                    foreach (var waiter in coroutines.ToArray()) if (waiter.waitFor == c && !waiter.done) Step(waiter);
                    return;
                }
                var e = c.stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { c.done = true; LogException(c.owner, "coroutine", ex); return; }
                if (c.done) return;
                if (!moved) { c.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                if (y is Coroutine co) { if (co.done) continue; c.waitFor = co; return; }
                if (y is WaitForSeconds w) { c.resumeAt = Time.time + w.seconds; return; }
                if (y is WaitForEndOfFrame) { c.endOfFrame = true; return; }
                // Any other yielded value, null included, resumes the coroutine on the next frame.
                // Unity instead waits for the fixed step on WaitForFixedUpdate and for completion
                // on an AsyncOperation, both of which resume after one frame here.
                return;
            }
        }
        static void TickCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                if (c.endOfFrame != endOfFrame) continue;
                if (!endOfFrame)
                {
                    if (c.steppedFrame == Time.frameCount) continue;
                    if (c.waitFor != null && !c.waitFor.done) continue;
                    if (Time.time + Eps < c.resumeAt) continue;
                }
                Step(c);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            if (FindMethod(mb.GetType(), method, 0) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called."); return; }
            invokes.Add(new Inv { mb = mb, method = method, at = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        { foreach (var i in invokes) if (i.mb == (object)mb && (method == null || i.method == method)) i.dead = true; }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        { foreach (var i in invokes) if (!i.dead && i.mb == (object)mb && (method == null || i.method == method)) return true; return false; }
        static void TickInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.dead) continue;
                if (i.mb.destroyed) { i.dead = true; continue; }
                if (Time.time + Eps < i.at) continue;
                if (i.rate < 0) i.dead = true; else i.at = Math.Max(i.at + i.rate, Time.time + Eps);
                CallMessage(i.mb, i.method);
            }
        }

        // ---- the frame ----
        static bool Runnable(MonoBehaviour b) { return !b.destroyed && b._enabled && b.awoken && IsLive(b.go); }
        /// <summary>Stand-in only: a new start (Host) begins at time 0, as a new process does.</summary>
        public static void ResetTime() { Time.time = Time.unscaledTime = Time.realtimeSinceStartup = 0f; Time.frameCount = 0; }

        /// <summary>
        /// The frame loop sends only Start, Update and LateUpdate, with Invoke and coroutine steps
        /// between them. Unlike Unity, it never sends FixedUpdate.
        /// </summary>
        public static void Frame()
        {
            Time.dt = FrameTime * Time.timeScale; Time.udt = FrameTime;
            Input.BeginFrame();
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var b in behaviours.ToArray())
                    if (!b.started && Runnable(b)) { b.started = true; any = true; CallMessage(b, "Start"); }
                if (!any) break;
            }
            foreach (var b in behaviours.ToArray()) if (b.started && Runnable(b)) CallMessage(b, "Update");
            TickInvokes();
            TickCoroutines(false);
            foreach (var b in behaviours.ToArray()) if (b.started && Runnable(b)) CallMessage(b, "LateUpdate");
            TickCoroutines(true);
            Predicate<KeyValuePair<Object, float>> due = p => p.Value <= Time.time + Eps;
            var now = pendingDestroy.FindAll(due);
            pendingDestroy.RemoveAll(due);
            foreach (var p in now) if (!p.Key.destroyed) DestroyNow(p.Key);
            if (QuitRequested) Quit();
            Input.EndFrame();
            Time.time += Time.dt; Time.unscaledTime += FrameTime; Time.realtimeSinceStartup += FrameTime; Time.frameCount++;
            all.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(i => i.dead);
        }
        /// <summary>Stand-in only: sends OnApplicationQuit (once) to every live object and sets QuitRequested.</summary>
        public static void Quit()
        {
            // Unlike Unity's Application.Quit, which ends the player, this only sends
            // OnApplicationQuit and sets the flag. Frame still runs whenever it is called
            // afterwards.
            if (QuitRequested) return;   // once a run (Host's scene build starts a new run)
            QuitRequested = true;
            foreach (var g in new List<GameObject>(LiveObjects()))
                foreach (var c in g.components.ToArray()) if (c.awoken && !c.destroyed) CallMessage(c, "OnApplicationQuit");
        }
    }

    // Copies a GameObject hierarchy (or a single asset) for Object.Instantiate.
    static class Cloner
    {
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        internal static Object Instantiate(Object original, Transform parent, bool setPos, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.go;
            if (srcGo == null)
            {
                var o = original.MemberwiseCopy();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var copy = CopyTree(srcGo, map, pairs);
            copy.name = srcGo.name + "(Clone)";
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            copy._activeSelf = false;
            if (parent != null) { copy.tr.parentTr = parent; parent.children.Add(copy.tr); }
            if (setPos) { copy.tr.position = pos; copy.tr.rotation = rot; }
            bool active = srcGo._activeSelf;
            EngineLoop.ChangeHierarchy(copy, () => copy._activeSelf = active);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g._activeSelf = src._activeSelf;
            map[src] = g;
            g.tr.CopyLocal(src.tr);
            map[src.tr] = g.tr;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                // Every field of the component is carried over, public or private, serialized or
                // not. References into the copied hierarchy are remapped, and Lists, Dictionaries,
                // arrays and serializable objects are deep-copied. Unity's Instantiate goes
                // through serialization, so fields it does not serialize, such as Dictionaries or
                // private fields without SerializeField, are not copied there.
                var d = (Component)c.MemberwiseCopy();
                d.go = g; d.awoken = false; d.onEnableSent = false; d.destroyed = false;
                if (d is MonoBehaviour mb) mb.started = false;
                g.components.Add(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (var ch in src.tr.children)
            {
                var cg = CopyTree(ch.go, map, pairs);
                cg.tr.parentTr = g.tr; g.tr.children.Add(cg.tr);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = dst.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsPlain(f.FieldType)) continue;
                    var v = f.GetValue(src);
                    var r = Remap(v, map);
                    if (!ReferenceEquals(r, v) || f.FieldType.IsValueType) f.SetValue(dst, r);
                }
        }
        static bool IsPlain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal); }

        static readonly Dictionary<Type, bool> deepStruct = new Dictionary<Type, bool>();
        static bool HasRefs(Type t)
        {
            if (deepStruct.TryGetValue(t, out var b)) return b;
            deepStruct[t] = false;
            b = false;
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!IsPlain(f.FieldType) && (!f.FieldType.IsValueType || HasRefs(f.FieldType))) { b = true; break; }
            return deepStruct[t] = b;
        }

        static bool DeepCopied(Type t)
        {
            if (typeof(YieldInstruction).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(Object).Assembly) return true;
            var an = t.Assembly.GetName().Name;
            if (an.StartsWith("System") || an == "mscorlib" || an == "netstandard" || typeof(Delegate).IsAssignableFrom(t)) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (IsPlain(t)) return v;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : v;
            if (t.IsValueType)
            {
                if (!HasRefs(t)) return v;
                var box = memberwise.Invoke(v, null);
                CopyFields(v, box, map);
                return box;
            }
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                if (!IsPlain(t.GetElementType()))
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                var n = Activator.CreateInstance(t);
                map[v] = n;
                if (v is IDictionary d) foreach (DictionaryEntry e in d) ((IDictionary)n)[Remap(e.Key, map)] = Remap(e.Value, map);
                else foreach (var e in (IList)v) ((IList)n).Add(Remap(e, map));
                return n;
            }
            if (DeepCopied(t))
            {
                var n = memberwise.Invoke(v, null);
                map[v] = n;
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }
    }
}
