// The world map (job 7): the fog of war over the map (a grid mesh on layer 8 under Manager.mapInfo, shown on the map
// only), the hero token's walk (Idle/Moved clips, a revealer that clears the fog around it), the cave entry on the map
// (a globalMapObject that loads Additional_CaveEntry), the cave in it (caveEntered, clicked through its ClickIconInWorld),
// the enemy flag prefab pAppearSquad puts on the map, and the attack window's buttons ("D_0" attack, "D_1" refuse).
using UnityEngine;
using _DataLocation;
using _WindowPanel;

namespace Host {
	public static partial class Scene {
		const int LayerFog = 8;

		static void BuildMap() {
			// the fog: (n × n) vertices 25 apart over the map's 250 × 250 grid, just under the ground the token stands on
			GameObject fog = Child(((Manager)singles[typeof(Manager)]).mapInfo, "FogOfWar");
			fog.layer = LayerFog;
			const int n = 11; const float step = 25f;
			var verts = new Vector3[n * n];
			for (int z = 0; z < n; z++) for (int x = 0; x < n; x++) verts[z * n + x] = new Vector3(-127.5f + x * step, -1f, -127.5f + z * step);
			var tris = new int[(n - 1) * (n - 1) * 6];
			for (int z = 0, t = 0; z < n - 1; z++) for (int x = 0; x < n - 1; x++, t += 6) {
				int v = z * n + x;
				tris[t] = v; tris[t + 1] = v + n; tris[t + 2] = v + n + 1; tris[t + 3] = v; tris[t + 4] = v + n + 1; tris[t + 5] = v + 1;
			}
			Mesh mesh = new Mesh { vertices = verts, triangles = tris };
			fog.AddComponent<MeshFilter>().sharedMesh = mesh;
			fog.AddComponent<MeshCollider>().sharedMesh = mesh;
			FogOfWar fogOfWar = (FogOfWar)Add(fog, typeof(FogOfWar), false);
			fogOfWar.xLength = fogOfWar.yLength = n;
			fogOfWar.gridSize = step;
			Set(fogOfWar, "filter", fog.GetComponent<MeshFilter>());
			Set(fogOfWar, "cachedRenderer", fog.AddComponent<MeshRenderer>());

			// the attack window's buttons (myInput 'D': mDetachmentEnemies.Click)
			myWin win = (myWin)singles[typeof(myWin)];
			GameObject attack = Get<myWindowsGUI[]>(win, "list")[(int)Window.AttackEnemy].parent;
			Add<BoxCollider>(Child(attack, "D_0"));
			Add<BoxCollider>(Child(attack, "D_1"));

			// the enemy flag (pAppearSquad.Appear)
			GameObject flag = new GameObject("mapFlagEnemy");
			EngineLoop.MarkAsPrefab(flag);
			flag.layer = LayerWorld;
			flag.tag = "BrameroDelete";   // not saved: the way to the main menu removes it (gDataLocations.DeleteBrameroObjects), the story shows it again
			globalMapFlag f = (globalMapFlag)Add(flag, typeof(globalMapFlag), false);
			f.prefabName = "mapFlagEnemy";
			Set(f, "flagRender", Add<MeshRenderer>(Child(flag, "flag")));
			WorldObjectParts(f, 1);
			Resources.Register("Prefabs/Map/mapFlagEnemy", flag);
		}

		/// <summary>The hero token's walk: its Idle/Moved clips, its speed and the revealer that clears the fog around it.</summary>
		static void MapUnit(mapUnit unit) {
			GameObject body = Child(unit.gameObject, "body");
			Animation anim = Add<Animation>(body);
			pAnimation pAnim = (pAnimation)Add(body, typeof(pAnimation), false);
			var clips = new pAnimation.DataClip[2];
			for (int i = 0; i < 2; i++) {
				string clip = i == 0 ? "Idle" : "Moved";
				anim.AddClip(new AnimationClip(), clip);
				clips[i] = new pAnimation.DataClip { ID = clip, name = clip, wrap = pAnimation.pWrapMode.Loop };
			}
			Set(pAnim, "cachedAnimation", anim);
			Set(pAnim, "listAnimation", clips);
			pAnim.StartPlayBlend = true;
			Set(unit, "pAnim", pAnim);
			unit.speedMove = 25;
			FogOfWarRevealer revealer = (FogOfWarRevealer)Add(unit.gameObject, typeof(FogOfWarRevealer), false);
			revealer.DynamicMode = true;
			revealer.revealerRange = 2;
		}

		/// <summary>The map's world objects: the cave entry on the map, the cave in it.</summary>
		static bool MapObject(GameObject go, string name, int id) {
			if (name == "mapCaveEntry") {
				globalMapObject entry = (globalMapObject)Add(go, typeof(globalMapObject), false);
				entry.typeLocationLoad = TypeLocation.Additional;
				entry.locationLoad = ListLocation.Additional_CaveEntry;
				entry.location = ListLocation.Map;
				entry.Id = id;
				entry.prefabName = name;
				GameObject reveal = Child(go, "revealerFog");
				Set(entry, "revealerFog", Add(reveal, typeof(FogOfWarRevealer), false));
				WorldObjectParts(entry, 2);
				return true;
			}
			if (name == "Cave") {
				caveEntered cave = (caveEntered)Add(go, typeof(caveEntered), false);
				cave.location = ListLocation.Additional_CaveEntry;
				cave.Id = id;
				cave.prefabName = name;
				cave.timeRestart = 20;   // the scene's restart time
				cave.defaultEnemies.Add(new SquadOfEnemies.Content(EntitiesDataBattle.WarriorTag.Gnoblin, 3));
				GameObject icon = Child(go, "CaveIcon");
				icon.transform.localPosition = new Vector3(0, 5, 0);
				icon.AddComponent<BoxCollider>().size = new Vector3(8, 8, 8);
				Set(Add(icon, typeof(ClickIconInWorld), false), "_object", cave);
				WorldObjectParts(cave, 2);
				return true;
			}
			return false;
		}

		/// <summary>What every world object has: its collider, its place on the grid (width × width cells), no processes.</summary>
		static void WorldObjectParts(worldObject obj, int width) {
			BoxCollider box = obj.gameObject.AddComponent<BoxCollider>();
			box.size = new Vector3(10, 10, 10);
			obj.cachedCollider = box;
			acPlaceBuild place = (acPlaceBuild)Add(Child(obj.gameObject, "Place"), typeof(acPlaceBuild), false);
			place.width = place.height = width;
			place.cells = new Renderer[] { Add<MeshRenderer>(Child(place.gameObject, "0")) };
			obj.placeSet = place;
			obj.listProcesses = new _DataWorldObjects.ListProcesses { data = new _DataWorldObjects.ProcessData[0] };
			Fill(obj, obj.gameObject);
		}
	}
}
