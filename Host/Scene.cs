// The game's scene, built in code as the Unity editor's scene and prefabs would hold it (engine scenes are not written).
// Inspector fields are filled the way Unity's serializer does it (reflection, private [SerializeField] fields too);
// references the scene does not name get a placeholder child of the right type, as a wired-up scene would have.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Host {
	public static partial class Scene {
		public const int LayerGUI = 11, LayerMenu = 12;
		static Camera fillCamera;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// Holds the first component of each type added as single. Fill hands these out for
		/// references to game components.
		/// </summary>
		static readonly Dictionary<Type, Component> singles = new Dictionary<Type, Component>();
		static readonly List<GameObject> roots = new List<GameObject>();
		/// <summary>
		/// Counts the colliders given a button place. It is reset on every open.
		/// </summary>
		static int slot;

		/// <summary>The save folder: --save DIR, else a folder in the user's home (never inside the repo).</summary>
		public static void Build(string save) {
			if (string.IsNullOrEmpty(save))
				save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-save");
			// Set before the scene is built, so anything that reads the persistent path during
			// Awake already sees the save folder.
			Application.SetPersistentDataPath(Path.GetFullPath(save));
			Open(false);
		}

		/// <summary>
		/// A static constructor, so the handler is subscribed only once per process.
		/// </summary>
		static Scene() { Application.LevelLoadRequested += level => Open(true); }

		/// <summary>Opens the scene: on a new start, in place of the whole last run; when the game loads its level again
		/// (Application.LoadLevel), in the same run (save folder, PlayerPrefs, static fields, time, random numbers), keeping
		/// the profile singleton and the objects the game made and marked DontDestroyOnLoad (the other kept root, _Manager
		/// with SoundManager, is the scene's own and is built again).</summary>
		static void Open(bool reload) {
			foreach (GameObject old in EngineLoop.SceneRoots.ToList())
				if (!reload || old.GetComponent<ProfileManager>() == null && (roots.Contains(old) || !EngineLoop.IsKeptOnLoad(old)))
					UnityEngine.Object.DestroyImmediate(old);   // a new start
			if (!reload) {   // a new process; a level loaded again keeps them
				ResetStatics();
				EngineLoop.ResetTime();
				EngineLoop.QuitRequested = false;
				Time.timeScale = 1;   // a new process runs at normal speed (the nag screen stops time)
				Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));   // the mouse rests mid-screen, not where the last run left it
				UnityEngine.Random.InitState(Seed);   // each start draws the same random numbers, so a run can be repeated
			}
			// Cleared on every open, so fields never get components destroyed above.
			singles.Clear(); roots.Clear(); slot = 0;
			// Later builders read singles registered by earlier ones; for example, BuildBattle
			// reads gDataLocations, debugCoverage, Manager, BrameroDebug and myWin. Keep this
			// order.
			BuildCameras();
			BuildManagers();
			BuildMenu();
			BuildGameGUI();
			BuildDebug();
			BuildSound();
			BuildConfigs();
			BuildLocations();
			BuildWorkers();
			BuildMap();
			BuildPlayer();
			BuildTrade();
			BuildStory();
			BuildBattle();
			BuildBuildings();
			foreach (GameObject root in roots) root.SetActive(true);   // Awake/OnEnable, as when the scene opens
			EngineLoop.Frame();                                       // Start, then the first Update
		}

		/// <summary>The random numbers' seed of a start (Host's --seed N).</summary>
		public static int Seed = 1;
		static Dictionary<FieldInfo, object> initialStatics;

		/// <summary>A new start is a new process: the game's static fields go back to what their initializers gave them
		/// (kept from the first start; lists, arrays and plain objects are copied again, so nothing of the last run is kept).</summary>
		static void ResetStatics() {
			// The first start only records values, before this start builds anything. Every later
			// start restores them.
			if (initialStatics == null) {
				initialStatics = new Dictionary<FieldInfo, object>();
				// Static fields of open generic types cannot be read, so those types are skipped.
				foreach (Type t in typeof(Manager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)) {
					// Runs the static constructor first so that the snapshot holds what the
					// initializers assign.
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = Copy(f.GetValue(null));
				}
				return;
			}
			// The value is copied again on each restore, so the snapshot itself never picks up
			// changes from a run.
			foreach (var kv in initialStatics) kv.Key.SetValue(null, Copy(kv.Value));
		}

		static object Copy(object v) {
			// Immutable values and engine objects are shared as they are.
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate || v is UnityEngine.Object) return v;
			if (v is Array) return ((Array)v).Clone();
			// Relies on the collection type having a constructor that takes the old collection.
			// The elements themselves are shared.
			if (v is ICollection) return Activator.CreateInstance(v.GetType(), v);   // List<>, Queue, Dictionary<,> … from the kept one
			// A shallow copy: objects inside the copy are still shared with the snapshot.
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		}

		// ---- building blocks ----

		/// <summary>A root object, inactive until the whole scene is built (Unity runs Awake on a complete scene).</summary>
		static GameObject Root(string name, int layer = 0) {
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.layer = layer;
			roots.Add(go);
			return go;
		}

		static GameObject Child(GameObject parent, string name, bool active = true) {
			GameObject go = new GameObject(name);
			go.SetActive(active);
			go.layer = parent.layer;
			// With worldPositionStays false, the child keeps local zero under its parent.
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		static T Add<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T)); }

		static Component Add(GameObject go, Type type, bool single = true) {
			Component c = go.AddComponent(type);
			if (single && !singles.ContainsKey(type)) singles[type] = c;   // the scene's own objects, which fields point at
			if (c is BoxCollider) {   // every button gets its own place on the GUI plane
				BoxCollider box = (BoxCollider)c;
				box.size = new Vector3(20, 20, 1);
				int n = slot++;
				// Fifty places per row, 25 units apart. Slot 0 is at (-620, 340), slot 49 at (605,
				// 340) and slot 50 at (-620, 315).
				go.transform.localPosition = new Vector3(-620 + (n % 50) * 25, 340 - (n / 50) * 25, 0);
			}
			return c;
		}

		static FieldInfo Field(Type t, string name) {
			// DeclaredOnly does not return private fields of base types, so each base type is
			// searched in turn.
			for (; t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			throw new MissingFieldException(name);
		}

		/// <summary>Sets an inspector field, private ones too.</summary>
		public static void Set(object target, string field, object value) { Field(target.GetType(), field).SetValue(target, value); }

		public static T Get<T>(object target, string field) { return (T)Field(target.GetType(), field).GetValue(target); }

		static bool Serialized(FieldInfo f) {
			// Follows Unity's rule: a field is serialized if it is public or [SerializeField], and
			// not static, readonly, [NonSerialized] or [HideInInspector].
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		/// <summary>Fills the inspector references still empty on a component (or a serialized class inside one):
		/// objects get a placeholder child named after the field, game components the scene already has are reused.</summary>
		static void Fill(object target, GameObject owner, int depth = 0) {
			// This limit ends the recursion for serialized classes that contain their own type.
			if (depth > 6) return;
			// Stops at engine base classes, so only fields the game declares are filled.
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly)) {
					if (!Serialized(f)) continue;
					object v = f.GetValue(target);
					Type ft = f.FieldType;
					// An unset string becomes "", not null, as Unity gives it.
					if (ft == typeof(string)) { if (v == null) f.SetValue(target, ""); }
					else if (ft.IsArray) {
						Type et = ft.GetElementType();
						// an array the game leaves unsized is sized in the inspector: 8 entries cover the indices it reads
						Array a = (Array)v ?? Array.CreateInstance(et, typeof(UnityEngine.Object).IsAssignableFrom(et) || Plain(et) ? 8 : 0);
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null || Plain(et)) a.SetValue(Make(et, a.GetValue(i), owner, f.Name + i, depth, false), i);
						f.SetValue(target, a);
					} else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
						if (v == null) f.SetValue(target, Activator.CreateInstance(ft));
					} else if (v == null || (Plain(ft) && !ft.IsValueType)) {
						object made = Make(ft, v, owner, f.Name, depth, true);
						if (made != null) f.SetValue(target, made);
					}
				}
			}
		}

		/// <summary>A game class or struct that Unity serializes inside a component.</summary>
		static bool Plain(Type t) {
			return !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& t.Assembly != typeof(Component).Assembly && t.Assembly != typeof(object).Assembly && !t.IsEnum && !t.IsPrimitive;
		}

		static object Make(Type t, object current, GameObject owner, string name, int depth, bool reuse) {
			if (Plain(t)) {
				object o = current ?? (t.GetConstructor(All, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
				GameObject holder = Child(owner, name);
				Fill(o, holder, depth + 1);
				return o;
			}
			if (t == typeof(GameObject)) return Child(owner, name);
			if (t == typeof(Camera)) return fillCamera;   // the windows' input camera
			if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return null;
			// Only game components are reused. Array entries pass reuse false, so each entry gets
			// its own placeholder.
			if (reuse && t.Assembly == typeof(Manager).Assembly && singles.ContainsKey(t)) return singles[t];
			if (t == typeof(Transform)) return Child(owner, name).transform;
			// A BoxCollider made here also takes the next button place on the GUI plane.
			Type make = t == typeof(Collider) ? typeof(BoxCollider) : t;
			GameObject go = Child(owner, name);
			// single is false so that a placeholder never becomes the scene's shared component.
			Component c = Add(go, make, false);
			// Engine and UI-library components are left as they were created.
			if (make.Assembly != typeof(Component).Assembly && make.Assembly != typeof(UILabel).Assembly) Fill(c, go, depth + 1);
			return c;
		}

		/// <summary>A game component with its inspector fields filled.</summary>
		static T Put<T>(GameObject go) where T : Component {
			T c = Add<T>(go);
			Fill(c, go);
			return c;
		}
	}
}
