// Host: plays the Unity player's part for the game. It builds the scene in code (Scene.cs), runs Awake/Start and the
// frame loop of the engine stand-in, and takes typed commands from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host {
	public static class Program {
		public static int Main(string[] args) {
			string save = null;
			for (int i = 0; i < args.Length - 1; i++) {
				if (args[i] == "--save") save = args[i + 1];
				if (args[i] == "--seed") Scene.Seed = int.Parse(args[i + 1]);
				if (args[i] == "--screen") {   // the monitor's resolution, WxH
					string[] wh = args[i + 1].Split('x');
					Screen.SetCurrentResolution(int.Parse(wh[0]), int.Parse(wh[1]));
				}
			}
			Scene.Release = Array.IndexOf(args, "--release") >= 0;
			Scene.Build(save);
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				if (!Commands.Run(line, Console.Out)) break;
			}
			return 0;
		}
	}

	/// <summary>The typed commands, as PLAN.md lists them.</summary>
	public static class Commands {
		/// <summary>Runs one command line; false once the game has quit.</summary>
		public static bool Run(string line, TextWriter output) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return true;
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp);
			string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			try {
				switch (cmd) {
					case "frames": Frames(int.Parse(arg)); break;
					case "wait": Frames((int)Math.Ceiling(Float(arg) / EngineLoop.FrameTime)); break;
					case "click": Click(arg, output); break;
					case "mouse": {
						string[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
						if (OffScreen(Float(p[0]), Float(p[1]))) { output.WriteLine("off screen: " + arg); break; }
						Input.SetMousePosition(new Vector3(Float(p[0]), Float(p[1]), 0)); Frames(1);
						break;
					}
					case "down": Input.SetMouseButton(arg.Length > 0 ? int.Parse(arg) : 0, true); Frames(1); break;
					case "up": Input.SetMouseButton(arg.Length > 0 ? int.Parse(arg) : 0, false); Frames(1); break;
					case "key": {
						KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
						Input.SetKey(key, true); Frames(1); Input.SetKey(key, false); Frames(1);
						break;
					}
					case "type":
						if (UIInput.selection == null) output.WriteLine("no input is selected");
						else { UIInput.selection.Type(arg.Replace("\\b", "\b")); Frames(1); }   // \b: backspace
						break;
					case "show": {
						GameObject go = FindPath(arg);
						if (go == null) output.WriteLine("not found: " + arg); else Show(go, 0, output);
						break;
					}
					case "find":
						foreach (GameObject go in All().Where(g => g.name == arg)) output.WriteLine(PathOf(go));
						break;
					case "call": Call(arg, output); break;
					case "quit": Application.Quit(); break;
					default: output.WriteLine("unknown command: " + cmd); break;
				}
			} catch (Exception e) {
				output.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
			}
			output.Flush();
			return !EngineLoop.QuitRequested;
		}

		static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public static void Frames(int n) {
			for (int i = 0; i < n && !EngineLoop.QuitRequested; i++) EngineLoop.Frame();
		}

		static IEnumerable<GameObject> All() {
			var stack = new Stack<Transform>(EngineLoop.SceneRoots.Select(g => g.transform).Reverse());
			while (stack.Count > 0) {
				Transform t = stack.Pop();
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
			}
		}

		public static string PathOf(GameObject go) {
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			return path;
		}

		/// <summary>An object by its hierarchy path ("Root/Child/…"), or by a unique name.</summary>
		public static GameObject FindPath(string path) {
			foreach (GameObject go in All()) if (PathOf(go) == path) return go;
			return All().FirstOrDefault(g => g.name == path);
		}

		/// <summary>Moves the mouse over the object's collider, as seen by the camera that draws its layer, and clicks.</summary>
		static void Click(string path, TextWriter output) {
			GameObject go = FindPath(path);
			Collider col = go != null ? go.GetComponent<Collider>() : null;
			if (col == null) { output.WriteLine("no collider at: " + path); return; }
			Camera cam = UnityEngine.Object.FindObjectsOfType<Camera>()
				.Where(c => c.enabled && c.gameObject.activeInHierarchy && (c.cullingMask & (1 << go.layer)) != 0)
				.OrderByDescending(c => c.depth).FirstOrDefault();
			if (cam == null) { output.WriteLine("no camera draws layer " + go.layer); return; }
			Vector3 p = cam.WorldToScreenPoint(col.bounds.center);
			if (OffScreen(p.x, p.y)) { output.WriteLine("off screen: " + path); return; }   // a player clicks only what is on the screen
			Input.SetMousePosition(new Vector3(p.x, p.y, 0));
			Frames(1);
			Input.SetMouseButton(0, true); Frames(1);
			Input.SetMouseButton(0, false); Frames(1);
		}

		static bool OffScreen(float x, float y) { return x < 0 || y < 0 || x > Screen.width || y > Screen.height; }

		static void Show(GameObject go, int depth, TextWriter output) {
			var sb = new System.Text.StringBuilder();
			sb.Append(new string(' ', depth * 2)).Append(go.activeSelf ? "+ " : "- ").Append(go.name).Append(" [");
			sb.Append(string.Join(", ", go.GetComponents<Component>().Select(Describe)));
			output.WriteLine(sb.Append(']').ToString());
			for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, output);
		}

		static string Describe(Component c) {
			string n = c.GetType().Name;
			if (c is UILabel) return n + " \"" + ((UILabel)c).text + "\"";
			if (c is UISprite) return n + " " + ((UISprite)c).spriteName;
			if (c is UITexture) return n + (((UITexture)c).enabled && ((UITexture)c).mainTexture != null ? " " + ((UITexture)c).mainTexture.name : "");   // the icon shown
			if (c is UISlider) return n + " " + ((UISlider)c).value.ToString("0.###", CultureInfo.InvariantCulture);
			if (c is UIInput) return n + " \"" + ((UIInput)c).value + "\"";
			if (c is UnityEngine.UI.Text) return n + " \"" + ((UnityEngine.UI.Text)c).text + "\"";
			if (c is AudioSource) {
				AudioSource a = (AudioSource)c;
				return n + " " + (a.clip ? a.clip.name : "-") + " vol " + a.volume.ToString("0.###", CultureInfo.InvariantCulture) + (a.loop ? " loop" : "") + (a.isPlaying ? " playing" : "");
			}
			if (c is ScreenManager) return n + " screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full" : " windowed");
			if (c is mCursor) return n + " " + mCursor.cursor;
			return n;
		}

		/// <summary>call PATH.Component.Method [args]: as an inspector-wired button or an animation event would. The method may be
		/// reached through fields/properties (PATH.Component.field.Method; Type.Instance.Method from a game type's static member),
		/// and followed by more members (….Serialize.ToJson); each method takes the args it can, in order. A field/property last
		/// in the line is printed, or set to the value left over, as the inspector would.</summary>
		static void Call(string arg, TextWriter output) {
			int sp = arg.IndexOf(' ');
			string target = sp < 0 ? arg : arg.Substring(0, sp);
			string[] args = sp < 0 ? new string[0] : arg.Substring(sp + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string[] names = target.Split('.');
			object obj = null; Type type = null; int n = 0;
			for (int i = names.Length - 2; i >= 1 && type == null; i--) {   // PATH.Component, the longest path first
				GameObject go = FindPath(string.Join(".", names, 0, i));
				Component comp = go != null ? go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == names[i]) : null;
				if (comp != null) { obj = comp; type = comp.GetType(); n = i + 1; }
			}
			if (type == null && names.Length > 1) { type = typeof(Manager).Assembly.GetType(names[0]); n = 1; }
			if (type == null) { output.WriteLine("not found: " + target); return; }
			const BindingFlags any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			int given = args.Length;
			for (; n < names.Length; n++) {
				FieldInfo f = type.GetField(names[n], any);
				PropertyInfo p = f == null ? type.GetProperty(names[n], any) : null;
				if (f != null || p != null) {
					if (n == names.Length - 1 && given > 0) {   // set, as in the inspector
						object v = Arg(f != null ? f.FieldType : p.PropertyType, string.Join(" ", args.Skip(args.Length - given)));
						if (f != null) f.SetValue(obj, v); else p.SetValue(obj, v);
						obj = null;
					} else obj = f != null ? f.GetValue(obj) : p.GetValue(obj);
				} else {
					Func<int, MethodInfo> fit = k => type.GetMethods(any).FirstOrDefault(x => x.Name == names[n]
						&& x.GetParameters().Length >= k && x.GetParameters().Count(q => !q.IsOptional) <= k);
					int take = given;   // each method takes the args it can, in order
					MethodInfo mi = fit(take);
					while (mi == null && take > 0) mi = fit(--take);
					if (mi == null) { output.WriteLine("no method " + names[n] + " on " + type.Name); return; }
					object[] values = mi.GetParameters().Select((q, i) => i < take ? Arg(q.ParameterType, args[args.Length - given + i]) : q.DefaultValue).ToArray();
					given -= take;
					obj = mi.Invoke(mi.IsStatic ? null : obj, values);
				}
				if (obj == null) break;
				type = obj.GetType();
			}
			if (obj != null) output.WriteLine(obj is Array ? string.Join("; ", ((Array)obj).Cast<object>()) : obj);   // an array: its items
			Frames(1);
		}

		/// <summary>An argument from its text: an enum by name, an array as "a;b", a game value (class or struct) as
		/// "field=value,field=value" (e.g. a cResource "type=Money,count=50", a Vector3 "x=0,y=0,z=0").</summary>
		static object Arg(Type t, string s) {
			if (t.IsEnum) return Enum.Parse(t, s);
			if (t.IsArray) {
				string[] items = s.Split(';');
				Array a = Array.CreateInstance(t.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(Arg(t.GetElementType(), items[i]), i);
				return a;
			}
			if (t.IsPrimitive || t == typeof(string)) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			object o = Activator.CreateInstance(t);
			foreach (string[] kv in s.Split(',').Select(x => x.Split('='))) {
				FieldInfo f = t.GetField(kv[0]);
				f.SetValue(o, Arg(f.FieldType, kv[1]));
			}
			return o;
		}
	}
}
