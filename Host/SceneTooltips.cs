// The game GUI's texts and tooltips (job 14): the tooltip windows of myWin.list with the labels and sprites their
// mTooltip* components fill, the HUD resource icons' tooltips, window captions set by SetText, BrameroSpeak's message
// lines, and the world layers myInput hovers.
using UnityEngine;
using _WindowPanel;

namespace Host {
	public static partial class Scene {
		static void BuildTooltips(myWin win, GameObject gui) {
			myWindowsGUI[] list = Get<myWindowsGUI[]>(win, "list");
			Tooltip<mTooltipArtefact>(list, Window.TooltipArtefact);
			Tooltip<mTooltipAttackedEnemy>(list, Window.TooltipAttackedEnemy);
			Tooltip<mTooltipGetResource>(list, Window.TooltipGetResource);
			Tooltip<mTooltipLabel>(list, Window.TooltipLabel);
			Tooltip<mTooltipQuestProgress>(list, Window.TooltipQuestProgress);
			GameObject skill = list[(int)Window.TooltipSkillPlayer].parent;
			mTooltipSkillPlayer skillTooltip = Add<mTooltipSkillPlayer>(skill);
			// one line for each influence of a skill (the skills data has up to five)
			skillTooltip.labels_parameters = new UILabel[6];
			skillTooltip.labels_valuesParameters = new UILabel[6];
			Fill(skillTooltip, skill);
			Tooltip<mTooltipGameObject>(list, Window.TooltipWorldObject);
			// a map location writes its description into myWin's label 5, which the map-scroll tooltip shows
			Get<UILabel[]>(win, "labels")[5].transform.SetParent(list[(int)Window.TooltipMapScroll].parent.transform, false);

			// the HUD's resource icons (index = pResources) name their tooltip: BrameroLocalizNames.GetTooltipName
			string[] names = { "_money", "_wood", "_crystals", "_food", "_skins", "_stones" };
			UISprite[] icons = Get<UISprite[]>(win, "resourcesIcon");
			for (int i = 0; i < names.Length; i++) {
				GameObject icon = icons[i].gameObject;
				icon.name = names[i];
				Add<BoxCollider>(icon);
				Add<pTooltipGUILabel>(icon);
			}

			mInventory inventory = win.listStartingWindows._mInventory;
			Caption(inventory.gameObject, 38);
			Caption(win.listStartingWindows._mShop.gameObject, 31);
			Caption(win.listStartingWindows._mArmy.gameObject, 171);

			BuildSpeak(gui);
			// world objects (14), in-world buttons (9) and clickable icons (17)
			gui.GetComponent<myInput>().eventMaskGameWorld = (1 << 9) | (1 << 14) | (1 << 17);
		}

		/// <summary>A tooltip window: its mTooltip component on the window's object, with its labels and sprites.</summary>
		static void Tooltip<T>(myWindowsGUI[] list, Window window) where T : mTooltip {
			Put<T>(list[(int)window].parent);
		}

		/// <summary>A window's caption: a label whose text SetText takes from the localisation file.</summary>
		static void Caption(GameObject window, int index) {
			GameObject go = Child(window, "caption");
			Add<UILabel>(go);
			Add<SetText>(go).NumLabel = index;
		}

		/// <summary>BrameroSpeak: its message lines, each a label on a backing sprite.</summary>
		static void BuildSpeak(GameObject gui) {
			BrameroSpeak speak = Add<BrameroSpeak>(Child(gui, "BrameroSpeak"));
			const int lines = 3;
			speak.arTrans = new Transform[lines];
			speak.arLabels = new UILabel[lines];
			speak.arPodklLabel = new UISprite[lines];
			for (int i = 0; i < lines; i++) {
				GameObject line = Child(speak.gameObject, "line" + i);
				speak.arTrans[i] = line.transform;
				speak.arLabels[i] = Add<UILabel>(Child(line, "label"));
				speak.arPodklLabel[i] = Add<UISprite>(Child(line, "background"));
			}
		}
	}
}
