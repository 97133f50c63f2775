// The locations (job 2): the home village, the world map, the cave entry and the battle arenas as the game's inspector
// fields hold them (each location's grid, camera start and bounds, its BaseLocation script), the prefabs the locations
// instantiate (the units under Prefabs/Units, the world objects of gDataPrefabs that the save text names by number),
// the main buttons that switch home ↔ map, the workers' counter, the main panels that Manager sends "Update" to and the
// pause menu's buttons.
using System;
using System.Linq;
using UnityEngine;
using _DataLocation;

namespace Host {
	public static partial class Scene {
		/// <summary>gDataPrefabs' list: the number of a prefab is its kind in the save text (Base.txt).</summary>
		public static readonly string[] LocationPrefabs = { "Worker", "Shaman", "mapUnit", "Hut", "Elders_tent", "Trees_collect1", "Stones1", "Fishing1", "Plot", "mapCaveEntry", "Cave",
			"Hunters", "Barrack", "Barrack2", "Gold_mine", "Ore_mine", "Totem1" };
		/// <summary>
		/// Every prefab LocationPrefab builds goes on this layer, map objects included, since it is
		/// set before MapObject is tried.
		/// </summary>
		const int LayerWorld = 14;

		/// <summary>
		/// Sets up the locations, the prefab list, the main panel's buttons and the pause menu on
		/// the singletons already held in singles.
		/// </summary>
		static void BuildLocations() {
			GameObject manager = singles[typeof(Manager)].gameObject;
			gDataLocations data = (gDataLocations)singles[typeof(gDataLocations)];
			debugCoverage coverage = (debugCoverage)singles[typeof(debugCoverage)];

			// grids: cells 5 units apart on the ground plane (y = 0); every cell free
			int count = Enum.GetValues(typeof(ListLocation)).Length;
			// The three arrays are indexed by a location's enum value, one slot per value.
			coverage.coverages = new acCoverage[count];
			data.locations = new BaseLocation[count];
			data.gameLocations = new _DataWorldObjects.GameLocation[count];
			// ToList copies the children first, since destroying them while enumerating the
			// transform would change the set being walked.
			foreach (Transform t in manager.transform.Cast<Transform>().ToList())   // the placeholders filled before the locations were set
				if (t.name.StartsWith("gameLocations") || t.name.StartsWith("locations") || t.name.StartsWith("coverages")) UnityEngine.Object.DestroyImmediate(t.gameObject);
			data.scrNagScreen.gameObject.SetActive(false);   // shown by its Init when the trial ends; while on, no sound plays
			GameObject scripts = Child(manager, "Locations");
			foreach (ListLocation l in Enum.GetValues(typeof(ListLocation))) {
				int i = (int)l;
				// Skips values outside the arrays, and any second name sharing a value with one
				// already set, so the first name wins.
				if (i < 0 || i >= count || coverage.coverages[i] != null) continue;
				// Cells per side: Main 100, Map 50, every other location 20.
				int w = l == ListLocation.Main ? 100 : l == ListLocation.Map ? 50 : 20;
				int h = w;
				// The grid is centred on the origin: with w = 20 and 5-unit cells it spans 100
				// units and its first cell sits at (-50, 0, 50).
				coverage.coverages[i] = new acCoverage { name = l.ToString(), Width = w, Height = h, countCell = w * h, offsetCell = 5, sizeCell = 5,
					heightY = 0, positionFirstCell = new Vector3(-w * 2.5f, 0, h * 2.5f) };
				// A name starting with Map gets MapLocation; every location not named here
				// otherwise is a BattleLocation.
				Type script = l == ListLocation.Main ? typeof(MainLocation) : l.ToString().StartsWith("Map") ? typeof(MapLocation)
					: l == ListLocation.Additional_CaveEntry ? typeof(AdditionalLocation) : typeof(BattleLocation);
				data.locations[i] = (BaseLocation)Add(Child(scripts, l.ToString()), script, false);
				// Half the grid width less 60: w = 100 gives 190, w = 50 gives 65, w = 20 gives 0.
				float half = Math.Max(0, w * 2.5f - 60);   // a location smaller than the view: the camera stays at its start
				// The camera starts its own height back from the origin on z, so the z bounds are
				// shifted back by that same height.
				data.gameLocations[i] = new _DataWorldObjects.GameLocation { Id = l.ToString(), startPositionCamera = new Vector3(0, worldCamera.currentHeight, -worldCamera.currentHeight),
					mainAspect = new BoundsAspect(BoundsAspect.type.aspect_16on9, -half, half, -half - worldCamera.currentHeight, half - worldCamera.currentHeight) };
			}

			// the world objects, by their number in the save text
			gDataPrefabs prefabs = Add<gDataPrefabs>(manager);
			prefabs.CalculateLevelsTable(99, 3000, 400);   // the table its context menu fills in
			var list = new gDataPrefabs.DataPrefabs[LocationPrefabs.Length];
			for (int i = 0; i < list.Length; i++) {
				GameObject prefab = LocationPrefab(LocationPrefabs[i], i);
				list[i] = new gDataPrefabs.DataPrefabs { Id = i, name = prefab.name, prefab = prefab };
				// Only the first three, the units, are registered under Prefabs/Units, so the
				// order of LocationPrefabs fixes both the save numbers and this split.
				if (i < 3) Resources.Register("Prefabs/Units/" + prefab.name, prefab);
			}
			Set(prefabs, "list", list);

			// the main buttons home ↔ map (their ids as myWin's list names them; pUnLock shows them) and the panels
			myWin win = (myWin)singles[typeof(myWin)];
			var buttons = Get<Array>(win, "buttonsMainPanel");
			string[] ids = { "Shop", "Awards", "Inventary", "Army", "Map" };
			// Stops at the shorter of the two lists; buttons past the fifth keep their ids.
			for (int i = 0; i < buttons.Length && i < ids.Length; i++) Set(buttons.GetValue(i), "id", ids[i]);
			// Index 4 is the Map button, so at least five buttons are needed here.
			Get<Collider>(buttons.GetValue(4), "collider").name = "M_0";
			// An array can't grow: a copy one longer, of the same element type, takes the home
			// button at the end and then replaces the field.
			var home = Array.CreateInstance(buttons.GetType().GetElementType(), buttons.Length + 1);
			Array.Copy(buttons, home, buttons.Length);
			home.SetValue(Make(buttons.GetType().GetElementType(), null, win.gameObject, "buttonsMainPanel5", 0, false), buttons.Length);
			Set(home.GetValue(buttons.Length), "id", "MainLocation");
			Get<Collider>(home.GetValue(buttons.Length), "collider").name = "M_3";
			Set(win, "buttonsMainPanel", home);
			Get<UISprite>(win, "backgroundMainPanelButtons").gameObject.AddComponent<BoxCollider>();
			foreach (Transform panel in Get<Transform[]>(win, "panelMainGUI")) Add<UIAnchor>(panel.gameObject);
			Add<UILabel>(Child(win.gameObject, "CountGirls"));
			Add<SetCountGirls>(win.transform.Find("CountGirls").gameObject);

			// the pause menu's buttons (Esc opens it), each sending its method to the menu as the inspector wires it:
			// back to the game, the options, the main menu
			PauseMenu pause = win.listStartingWindows._pauseMenu;
			// Each iteration has its own method variable, so each button's handler sends its own
			// name.
			foreach (string method in new[] { "Hide", "ShowOptions", "ToMainMenu" })
				UIEventListener.Get(Add<BoxCollider>(Child(pause.gameObject, method)).gameObject).onClick = go => pause.SendMessage(method);
		}

		/// <summary>A prefab: a unit (worker, shaman, the hero's map token) or a world object (building, resource).</summary>
		static GameObject LocationPrefab(string name, int id) {
			GameObject go = new GameObject(name);
			EngineLoop.MarkAsPrefab(go);
			go.layer = LayerWorld;
			// Objects MapObject builds are returned as it left them.
			if (MapObject(go, name, id)) return go;
			if (name == "Worker" || name == "Shaman") {
				Animation anim = Add<Animation>(Child(go, "body"));
				foreach (string state in Enum.GetNames(typeof(_DataWorldObjects.animations))) anim.AddClip(new AnimationClip(), state);
				// Pads the animation with empty clips up to 20 in all, the extra ones named
				// "state" plus their index.
				for (int i = Enum.GetNames(typeof(_DataWorldObjects.animations)).Length; i < 20; i++) anim.AddClip(new AnimationClip(), "state" + i);
				WorkerBehavior worker = (WorkerBehavior)Add(go, typeof(WorkerBehavior), false);
				worker.id = id;
				worker.addWorker = name == "Worker";
				Set(worker, "anim", anim);
				Set(worker, "current", go.transform);
				Set(worker, "body", anim.transform);
				WorkerMove move = (WorkerMove)Add(go, typeof(WorkerMove), false);
				Set(move, "current", go.transform);
				Set(move, "body", anim.transform);
				Set(worker, "Move", move);
				Set(worker, "animationUseRenderers", new Renderer[0]);
				Set(worker, "animationUseEffects", new ParticleSystem[0]);
				Fill(worker, go);
			} else if (name == "mapUnit") {
				mapUnit unit = (mapUnit)Add(go, typeof(mapUnit), false);
				unit.id = id;
				MapUnit(unit);
				Fill(unit, go);
			} else {
				bool building = Array.IndexOf(Buildings, name) >= 0;
				// Plot and Fishing1 get their own types, names in Buildings get Build, and every
				// other name is a reusable resource.
				worldObject obj = (worldObject)Add(go, name == "Plot" ? typeof(Plot) : building ? typeof(Build) : name == "Fishing1" ? typeof(Fishing) : typeof(resourceReUsableObject), false);
				obj.Id = id;
				obj.prefabName = name;
				obj.location = ListLocation.Main;
				BoxCollider box = go.AddComponent<BoxCollider>();
				box.size = new Vector3(10, 10, 10);
				obj.cachedCollider = box;
				acPlaceBuild place = (acPlaceBuild)Add(Child(go, "Place"), typeof(acPlaceBuild), false);
				place.width = place.height = 3;   // the object on the middle cell, its worker on the edge (acPlaceBuild.pointWorker)
				place.cells = new Renderer[] { Add<MeshRenderer>(Child(place.gameObject, "0")) };
				obj.placeSet = place;
				if (building) foreach (string f in new[] { "useRenderers", "useParticles", "useColliders", "useTextures" })
					Set(obj, f, Array.CreateInstance(Field(typeof(Build), f).FieldType.GetElementType(), 0));
				obj.listProcesses = new _DataWorldObjects.ListProcesses { data = new _DataWorldObjects.ProcessData[0] };
				Fill(obj, go);
			}
			return go;
		}
	}
}
