// Workers and gathering (job 4): the world objects' processes as the inspector holds them (read from the data file
// DataWorldObjects.xml, by prefab), each object's award icon that the player clicks (ClickIconInWorld, layer 17) and its
// button that cancels a queued task ("DenyProcess", layer 9), the worker's tools and effects its animations switch on,
// GameWorld (the task queue and the random growth of new trees and stones), the plot's growing points and the plant
// it grows, the seed shop's seeds and the plot's radial menu ("A_5" sow), and the process window's speed-up ("P_0");
// the plot's radial menu, the process window and the seed shop close by their "C_n" buttons.
using System;
using System.Linq;
using UnityEngine;
using _WindowPanel;

namespace Host {
	public static partial class Scene {
		static void BuildWorkers() {
			GameObject manager = singles[typeof(Manager)].gameObject;
			var processes = XMLLoad.Deserialize<_DataWorldObjects.ListData>("Data", "DataWorldObjects").data;
			Array list = Get<Array>(singles[typeof(gDataPrefabs)], "list");
			foreach (object entry in list) {
				GameObject prefab = Get<GameObject>(entry, "prefab");
				WorkerBehavior worker = prefab.GetComponent<WorkerBehavior>();
				if (worker != null) {
					UnityEngine.Object.DestroyImmediate(Get<Transform>(worker, "cachedTransform").gameObject);
					Set(worker, "cachedTransform", prefab.transform);   // the tools shown by an animation (axe, pick, rod …) and its effects, by the indices it uses
					Set(worker, "animationUseRenderers", Enumerable.Range(0, 11).Select(i => (Renderer)Child(prefab, "tool" + i).AddComponent<MeshRenderer>()).ToArray());
					Set(worker, "animationUseEffects", Enumerable.Range(0, 7).Select(i => Child(prefab, "effect" + i).AddComponent<ParticleSystem>()).ToArray());
				}
				worldObject obj = prefab.GetComponent<worldObject>();
				if (obj == null) continue;
				UnityEngine.Object.DestroyImmediate(obj.cachedTransform.gameObject);   // the object's own transform, which Set and Grow move
				obj.cachedTransform = prefab.transform;
				var data = processes.FirstOrDefault(d => d.assetPath == prefab.name);
				if (data != null) obj.listProcesses = data.data;
				GameObject icon = Get<MonoBehaviour>(obj, "IconAward").gameObject;
				Set(icon.GetComponent<MovedPingPong>(), "endPosition", new Vector3(0, 2, 0));   // it bobs up and down (MovedUpDown)
				icon.layer = ClickIconInWorld.layerClickable;
				icon.AddComponent<BoxCollider>();
				icon.AddComponent<ClickIconInWorld>();
				UnityEngine.Object.DestroyImmediate(obj.DenyProcess);
				obj.DenyProcess = Child(Child(prefab, "Buttons"), "DenyProcess");   // myInput cancels the object two levels up
				obj.DenyProcess.layer = 9;
				obj.DenyProcess.transform.localPosition = new Vector3(0, 12, 0);
				obj.DenyProcess.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
				if (obj is Plot) Plot((Plot)obj);
			}

			GameWorld world = Add<GameWorld>(manager);
			world.listRandom = new[] { "Trees_collect1", "Stones1" }.Select(n => Get<GameObject>(list.GetValue(Array.IndexOf(LocationPrefabs, n)), "prefab").GetComponent<resourceReUsableObject>()).ToArray();

			myWin win = (myWin)singles[typeof(myWin)];
			win.listStartingWindows._mProcess.buttonSpeedUp.collider.name = "P_0";
			BaseShop seeds = win.listStartingWindows._mSeed;
			seeds.content = new[] { new pShop.ItemContent { name = "Подсолнух", id = "Sunflower", IdObject = 1, icon = "Sunflower", time = 20, LevelPlayer = 1,
				resourcesRequired = new[] { new cResource(EntitiesDataPlayer.pResources.Food, -5) }, resourcesCount = 1,
				bonus = new[] { new cResource(EntitiesDataPlayer.pResources.Food, 20), new cResource(EntitiesDataPlayer.pResources.Exp, 10) }, bonusCount = 2 } };
			for (int i = 0; i < seeds.container.Items.Length; i++) seeds.container.Items[i].editInitiate("B_" + (20 + i));   // BaseShop._Click: 20 + cell
			// the plot's radial menu: sow (and the upgrade button that the radial menu of every building shows)
			var buttons = Get<myNGUIClasses.gButton[]>(win, "buttonsWindows").Where(b => b != null && !string.IsNullOrEmpty(b.id)).ToList();
			myWindowsGUI[] windows = Get<myWindowsGUI[]>(win, "list");
			foreach (var b in new[] { new[] { "SowSeed", "A_5", "MenuPlot" }, new[] { "UpgradeBuild", "A_2", "MenuBuild" } }) {
				if (buttons.Any(x => x.id == b[0])) continue;
				GameObject parent = windows[(int)Enum.Parse(typeof(Window), b[2])].parent;
				var button = new myNGUIClasses.gButton { id = b[0], collider = (Collider)Add(Child(parent, b[1]), typeof(BoxCollider), false),
					icon = Child(parent, "icon" + b[0]).AddComponent<UISprite>(), background = Child(parent, "background" + b[0]).AddComponent<UISprite>() };
				// on the radial menu; myWin.setPosWindow puts the menu at local z −200 (NGUI's root is scaled down, this one is not),
				// so its buttons stand 200 in front of it, on the GUI plane the GUI camera sees
				button.collider.transform.localPosition = new Vector3(0, 0, 200);
				buttons.Add(button);
			}
			Set(win, "buttonsWindows", buttons.ToArray());
			foreach (Window w in new[] { Window.MenuPlot, Window.Process, Window.ShopSeeds })
				Add(Child(windows[(int)w].parent, "C_" + (int)w), typeof(BoxCollider));
		}

		/// <summary>The plot: where its plants grow (one to four by its level), the renderers and effects they use, and the
		/// plant it grows (Prefabs/Parts/PlantPlot: a 4×4 atlas on its child "Plant").</summary>
		static void Plot(Plot plot) {
			GameObject go = plot.gameObject;
			Set(plot, "pointsGrow", Enumerable.Range(0, 4).Select(i => Child(go, "pointGrow" + i).transform).ToArray());
			plot.useRenderers = new Renderer[4];
			plot.useParticles = Enumerable.Range(0, 12).Select(i => Child(go, "particles" + i).AddComponent<ParticleSystem>()).ToArray();
			GameObject plant = new GameObject("PlantPlot");
			EngineLoop.MarkAsPrefab(plant);
			Child(plant, "Plant").AddComponent<MeshRenderer>();
			Resources.Register("Prefabs/Parts/PlantPlot", plant);
		}
	}
}
