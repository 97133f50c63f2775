// The buildings (job 3): the building shop's content (BaseShop.content: buildings with their costs) in a pContainerShop
// with its category tabs and paging, the buy buttons ("B_k" for cell k, as ShopBuilds reads them), the HUD's shop button
// ("O_0"), the building prefabs' processes (build, produce, upgrade), the parts Build looks up on them (the place cells,
// the Ok/Deny buttons on layer 9, the "Show/Moved" marker, the product icon on layer 17), the radial menu MenuBuild
// ("A_2" upgrade, "A_3" move, "A_4" sell) and the prefabs Build and MainLocation load (construction site, effects, roads).
using System.Linq;
using UnityEngine;
using _WindowPanel;
using _DataWorldObjects;
using EntitiesDataPlayer;

namespace Host {
	public static partial class Scene {
		const int LayerWorldGUI = 9;
		/// <summary>The buildings the game's code names (myWin.GetCostSell, Build.Upgrade, mArmy.AddWarrior): prefabs with Build.</summary>
		static readonly string[] Buildings = { "Hut", "Elders_tent", "Plot", "Hunters", "Barrack", "Barrack2", "Gold_mine", "Ore_mine", "Totem1" };

		static void BuildBuildings() {
			myWin win = (myWin)singles[typeof(myWin)];
			myWindowsGUI[] list = Get<myWindowsGUI[]>(win, "list");

			// the buildings the shop sells, by their number in gDataPrefabs (LocationPrefabs)
			BuildShop(win, list);
			foreach (var p in Get<gDataPrefabs.DataPrefabs[]>(singles[typeof(gDataPrefabs)], "list").Where(p => p.prefab.GetComponent<global::Build>() != null))
				BuildingParts(p.prefab.GetComponent<global::Build>());

			// the radial menu: its buttons, the sell price (label 3, sprite 0) and the upgrade cost (label 4, sprite 1)
			GameObject menu = list[(int)Window.MenuBuild].parent;
			foreach (int n in new[] { 3, 4 }) Add(Child(menu, "A_" + n), typeof(BoxCollider));   // "A_2", upgrade, is its button's (SceneWorkers)
			Add(Child(list[(int)Window.MenuBuild].parent, "C_" + (int)Window.MenuBuild), typeof(BoxCollider));
			Set(win, "txtQuestion", Add<UILabel>(Child(list[(int)Window.Question].parent, "txtQuestion")));

			// what Build and MainLocation load
			GameObject site = Part("Construction_site");
			Add<Animation>(Child(site, "Construction_site"));
			Resources.Register("Prefabs/Parts/Construction_site", site);
			Resources.Register("Prefabs/Effects/FX_ConstructCH", Part("FX_ConstructCH"));
			Resources.Register("Prefabs/Effects/FX_ConstructFinish", Part("FX_ConstructFinish"));
			for (int i = 0; i < 2; i++) {
				GameObject road = Part("cellRoad" + i);
				road.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "road" + i };
				Resources.Register("Prefabs/Parts/cellRoad" + i, road);
			}
		}

		static GameObject Part(string name) {
			GameObject go = new GameObject(name);
			EngineLoop.MarkAsPrefab(go);
			return go;
		}

		/// <summary>The shop window: a pContainerShop with the cells, tabs and paging, its content, the HUD button opening it.</summary>
		static void BuildShop(myWin win, myWindowsGUI[] list) {
			BaseShop shop = win.listStartingWindows._mShop;
			pContainerItems old = shop.container;
			pContainerShop container = Add<pContainerShop>(Child(shop.gameObject, "containerShop"));
			Fill(container, container.gameObject);
			Items<pItemShop>(container, 4);
			Object.DestroyImmediate(old.gameObject);
			container.allItemsSameCategory = false;
			shop.container = container;
			for (int i = 0; i < container.countItems; i++) {
				pItemShop item = (pItemShop)container[i];
				Get<Collider[]>(item, "colliders")[0] = item.buttonBuy.collider;   // the cell's clickable part is its buy button
				item.editInitiate("B_" + i);
			}
			myNGUIClasses.gSlider_v1 slider = Get<myNGUIClasses.gSlider_v1>(container, "Slider");
			slider.colliderPointers[0].name = "B_" + ShopBuilds.IdPrevious;
			slider.colliderPointers[1].name = "B_" + ShopBuilds.IdNext;
			for (int i = 0; i < ShopBuilds.CountTabs; i++) container.Tabs[i].collider.name = "B_" + (ShopBuilds.IdFirstTab + i);
			Add(Child(shop.gameObject, "C_" + (int)Window.Shop), typeof(BoxCollider));

			// the HUD's shop button (myInput: 'O' 0 opens Window.Shop)
			Get<Collider>(Get<System.Array>(win, "buttonsMainPanel").GetValue(0), "collider").name = "O_0";

			// the buildings: name, cost (negative: taken; no less than myWin.GetCostSell pays back), category tab (village, army, totems)
			shop.content = new[] {
				Item("Hunters", 0, new cResource(pResources.Money, -120), new cResource(pResources.Wood, -20)),
				Item("Hut", 0, new cResource(pResources.Money, -60)),
				Item("Plot", 0, new cResource(pResources.Money, -75)),
				Item("Ore_mine", 0, new cResource(pResources.Money, -200)),
				Item("Gold_mine", 0, new cResource(pResources.Money, -450)),
				Item("Barrack", 1, new cResource(pResources.Money, -100)),
				Item("Barrack2", 1, new cResource(pResources.Money, -500)),
				Item("Elders_tent", 1, new cResource(pResources.Money, -1600)),
				Item("Totem1", 2, new cResource(pResources.Money, -300)),
			};
		}

		static pShop.ItemContent Item(string name, int category, params cResource[] cost) {
			return new pShop.ItemContent { name = name, id = name, IdObject = System.Array.IndexOf(LocationPrefabs, name), category = category, LevelPlayer = 1, icon = name + "_ico",
				resourcesRequired = cost, resourcesCount = cost.Length, bonus = new cResource[0] };
		}

		/// <summary>A building prefab: its processes (the plot has its own, SceneWorkers) and the parts Build looks up on it.</summary>
		static void BuildingParts(global::Build build) {
			GameObject go = build.gameObject;
			build.cachedTransform = go.transform;
			if (!(build is Plot)) build.listProcesses = new ListProcesses { data = new[] {
				new ProcessData { id = "Build", worker = true, time = 10, animation = animations.Build },
				new ProcessData { id = "Upgrade1", worker = true, time = 10, animation = animations.Upgrade, cost = new[] { new cResource(pResources.Money, -100) }, bonus = new[] { new cResource(pResources.Money, 20) } },
				new ProcessData { id = "Upgrade2", worker = true, time = 10, animation = animations.Upgrade, cost = new[] { new cResource(pResources.Money, -200) }, bonus = new[] { new cResource(pResources.Money, 30) } },
				new ProcessData { id = "GenerateProduct", worker = false, time = 10, bonus = new[] { new cResource(pResources.Money, 10) } },
			} };
			build.isAllowUpgrade = true;
			build.isAllowDragged = true;
			build.startingDataBoxCollider = new global::Build.DataBoxCollider { size = new Vector3(10, 10, 10) };
			build.draggedDataBoxCollider = new global::Build.DataBoxCollider { size = new Vector3(15, 10, 15) };

			// the place: width*height cells 5 apart, the first at the building's corner
			acPlaceBuild place = build.placeSet;
			place.count = place.width * place.height;
			place.cells = new Renderer[place.count];
			for (int i = 0; i < place.count; i++) {
				Transform cell = place.transform.Find(i.ToString()) ?? Child(place.gameObject, i.ToString()).transform;
				cell.localPosition = new Vector3(i % place.width * 5, 0, -(i / place.width) * 5);
				place.cells[i] = cell.GetComponent<Renderer>() ?? Add<MeshRenderer>(cell.gameObject);
			}
			Add<MeshRenderer>(Child(Child(go, "Show"), "Moved"));
			build.cachedRenderer = Add<MeshRenderer>(Child(go, "body"));

			// Ok / Deny while placing (layer 9; their parent holds the help arrow), the renderers Upgrade and the panel show
			GameObject accept = Child(go, "Accept");
			accept.layer = LayerWorldGUI;
			Collider[] buttons = new Collider[2];
			for (int i = 0; i < 2; i++) {
				GameObject b = Child(accept, i == 0 ? global::Build.Button_OK : global::Build.Button_Cancel);
				BoxCollider box = b.AddComponent<BoxCollider>();
				box.size = new Vector3(4, 4, 4);
				b.transform.localPosition = new Vector3(i == 0 ? -4 : 4, 12, 0);
				buttons[i] = box;
			}
			Set(build, "useColliders", buttons);
			build.useRenderers = new Renderer[8];
			for (int i = 0; i < 8; i++) build.useRenderers[i] = Add<MeshRenderer>(Child(go, "render" + i));
			Set(build, "useTextures", new Texture[6]);   // Upgrade reads up to Level + 3 (Gold_mine)
			if (build.prefabName == "Gold_mine") {   // its blinking, switched on at level 1
				imagePlayAnimation blink = go.AddComponent<imagePlayAnimation>();
				blink.listAnimation = new imagePlayAnimation.imageAnimation[0];
				blink.enabled = false;
			}
			if (build.prefabName == "Barrack") go.AddComponent<Animation>();   // played at level 2

			// the product icon (layer 17, its collider and ClickIconInWorld: SceneWorkers): a click collects
			GameObject icon = Get<MovedPingPong>(build, "IconAward").gameObject;
			icon.transform.localPosition = new Vector3(5, 10, -5);
			icon.SetActive(false);
		}
	}
}
