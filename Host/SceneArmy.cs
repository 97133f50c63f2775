// The army windows (job 6): the active army bar, the shop of warriors, the dragged squad, the split slider and the
// buy slider (SellSlider), with the collider names myInput reads ("T_n" for mArmy.Click, "S_n" for SellSlider.Click).
using _WindowPanel;
using UnityEngine;

namespace Host {
	public static partial class Scene {
		const int LayerIgnoreRaycast = 2;

		static void BuildArmy(myWin win, GameObject gui) {
			var start = win.listStartingWindows;
			mArmy army = start._mArmy;
			myWindowsGUI[] list = Get<myWindowsGUI[]>(win, "list");

			// the HUD's army button (myInput: 'O' 5 opens Window.Army) and the window's close button ('C' 3)
			Add<BoxCollider>(Child(gui, "O_5"));
			Add<BoxCollider>(Child(army.gameObject, "C_" + (int)Window.Army));

			// the active army bar is its own window (ActiveArmy): shown with the army window and on the map
			pContainerItems active = Get<pContainerItems>(army, "activeArmy");
			active.transform.SetParent(gui.transform, false);
			SubWindow(list, Window.ActiveArmy, active.gameObject);
			for (int i = 0; i < active.countItems; i++) {
				pItemWarrior item = (pItemWarrior)active[i];
				item.editInitiate("T_" + i);                             // drag a squad (off while the slot is empty)
				Transform button = item.button.collider.transform;
				Add<BoxCollider>(Child(item.gameObject, "T_" + i)).transform.position = button.position;   // the slot's frame: drop here
				Add<BoxCollider>(Child(item.gameObject, "T_" + (30 + i)));   // its split button
			}
			for (int i = 0; i < army.shopItems.countItems; i++) army.shopItems[i].editInitiate("T_" + (50 + i));   // buy

			// the squad that follows the mouse: drawn over the slots, never hit by the GUI ray
			GameObject dragged = Get<pItemWarrior>(army, "_draggedItemWarrior").gameObject;
			foreach (Transform t in dragged.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = LayerIgnoreRaycast;
			dragged.SetActive(false);

			// the split window: mArmy's slider and its two captions, OK / minus / plus / close
			GameObject split = list[(int)Window.SubSplitSlider].parent;
			SubWindow(list, Window.SubSplitSlider, split);
			UISlider sliderSplit = Get<UISlider>(army, "sliderSplit");
			sliderSplit.transform.SetParent(split.transform, false);
			Wire(sliderSplit, army.gameObject, "SliderClick");
			UILabel[] useLabels = Get<UILabel[]>(army, "useLabels");
			for (int i = 0; i < 2; i++) useLabels[i].transform.SetParent(split.transform, false);
			for (int i = 43; i <= 46; i++) Add<BoxCollider>(Child(split, "T_" + i));

			// the enemy squad and the chance against it (window AttackEnemy)
			Items<pItemEnemy>(start._mmDetachmentEnemies.containerEnemies, 6);

			// the buy slider: count, maximum, total and unit price captions; OK / all / minus / plus, and its close button
			SellSlider sell = start._mSellSlider;
			SubWindow(list, Window.Sell, sell.gameObject);
			sell.labels = new[] { sell.labels[0], sell.labels[1], sell.labels[2], Add<UILabel>(Child(sell.gameObject, "labels3")) };
			Wire(sell.slider, sell.gameObject, "SliderClick");
			for (int i = 0; i < 4; i++) Add<BoxCollider>(Child(sell.gameObject, "S_" + i));
			Add<BoxCollider>(Child(sell.gameObject, "C_" + (int)Window.Sell));
		}

		/// <summary>A window opened beside a main window (myWin.subPanels): neither a main window nor a tooltip.</summary>
		static void SubWindow(myWindowsGUI[] list, Window id, GameObject parent) {
			parent.SetActive(false);
			list[(int)id].parent = parent;
			list[(int)id].type = typeWindow.Sub;
		}
	}
}
