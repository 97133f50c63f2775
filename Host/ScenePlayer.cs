// The scene's parts for the player's progress and rewards (job 5): the level table, the HUD's experience bar,
// the reward icons thrown into the world (myAwards and its prefabs, the artefact's flight), the floating numbers, the level-up window's buttons.
using UnityEngine;

namespace Host {
	public static partial class Scene {
		static void BuildPlayer() {
			myWin win = (myWin)singles[typeof(myWin)];
			ExpBar bar = Add<ExpBar>(Child(win.gameObject, "ExpBar"));
			bar.lblExp = Add<UILabel>(Child(bar.gameObject, "lblExp"));

			// reward icons: numbers 0-9 and the signs + - = (13 meshes), then one mesh a resource kind
			myAwards awards = Add<myAwards>(Root("_myAwards"));
			Set(awards, "numbersMesh", Meshes("number", 13));
			Set(awards, "resourcesMesh", Meshes("resource", 8));
			awards.prefabBonus = IconResource("BonusResource");
			awards.prefabBonusArtefact = IconResource("BonusArtefact");
			GameObject fly = Part("FX_Artefact");   // a collected artefact flies to the inventory button
			fly.AddComponent<wFlyToButton>();
			Resources.Register("Prefabs/Effects/FX_Artefact", fly);
			Resources.Register(wNumber.PathLoading + wNumber.Type1, Number(wNumber.Type1));

			LevelWindow(win.listStartingWindows._mLevelNew);
		}

		static Mesh[] Meshes(string name, int n) {
			Mesh[] meshes = new Mesh[n];
			for (int i = 0; i < n; i++) meshes[i] = new Mesh { name = name + i };
			return meshes;
		}

		/// <summary>A bonus icon: its mesh and renderer, the collider the mouse passes over, the sparkle effect.</summary>
		static GameObject IconResource(string name) {
			GameObject go = new GameObject(name);
			wIconResource icon = go.AddComponent<wIconResource>();
			go.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
			Set(icon, "filter", go.AddComponent<MeshFilter>());
			Set(icon, "render", go.AddComponent<MeshRenderer>());
			Set(icon, "trans", go.transform);
			icon.effect = new GameObject("effect").AddComponent<ParticleSystem>();
			icon.effect.transform.SetParent(go.transform, false);
			EngineLoop.MarkAsPrefab(go);
			return go;
		}

		/// <summary>A floating number: five digits and a sign (renderers 0-5), the resource icon (renderer 6), its flight.</summary>
		static GameObject Number(string id) {
			GameObject go = new GameObject(id);
			wNumber number = go.AddComponent<wNumber>();
			go.AddComponent<wNumberEffect_v1>();
			MeshFilter[] filters = new MeshFilter[wNumber.indexRendererIcon + 1];
			Renderer[] renders = new Renderer[filters.Length];
			for (int i = 0; i < filters.Length; i++) {
				GameObject part = new GameObject("part" + i);
				part.transform.SetParent(go.transform, false);
				part.transform.localPosition = new Vector3(i, 0, 0);
				filters[i] = part.AddComponent<MeshFilter>();
				renders[i] = part.AddComponent<MeshRenderer>();
			}
			Set(number, "filterNums", filters);
			Set(number, "renderNums", renders);
			EngineLoop.MarkAsPrefab(go);
			return go;
		}

		/// <summary>The level-up window's buttons as myInput reads them: K_20..K_23 the stats, K_0..K_3 the offered skills, K_9 next.</summary>
		static void LevelWindow(mLevelNew window) {
			UILabel[] labels = Get<UILabel[]>(window, "labels");
			System.Array.Resize(ref labels, 11);   // the window writes labels 0-10
			for (int i = 8; i < labels.Length; i++) labels[i] = Add<UILabel>(Child(window.gameObject, "labels" + i));
			Set(window, "labels", labels);
			for (int i = 0; i < 4; i++) Add<BoxCollider>(Child(window.gameObject, "K_2" + i));
			pContainerItems skills = Get<pContainerItems>(window, "itemsAvailableSkills");
			Items<pItemSkillNew>(skills, 4);
			for (int i = 0; i < 4; i++) Get<Collider>(skills[i], "colliderItem").gameObject.name = "K_" + i;
			Get<myNGUIClasses.gButton_v2_0>(window, "buttonNext").collider.gameObject.name = "K_9";
		}
	}
}
