// The scene's parts for quests (job 12): the HUD's list of quest icons (mQuest.linkListIcons with mQuest.containerIcons,
// five cells "Q_0".."Q_4" that open the quest window and show the progress tooltip on hover), the quest window
// (Window.Quest: the _mQuest object) and the finish window (Window.FinishQuest), each closed by its "C_n" button.
using UnityEngine;
using _WindowPanel;

namespace Host {
	public static partial class Scene {
		static void BuildQuests(myWin win, GameObject gui) {
			mQuest quest = win.listStartingWindows._mQuest;
			myWindowsGUI[] list = Get<myWindowsGUI[]>(win, "list");

			// the icons sit on the HUD, not in the quest window; hidden until the first quest is added
			GameObject icons = Get<GameObject>(quest, "linkListIcons");
			icons.transform.SetParent(gui.transform, false);
			icons.SetActive(false);
			quest.containerIcons.transform.SetParent(icons.transform, false);
			Items<pItemQuest>(quest.containerIcons, 5);
			Cells(quest.containerIcons, "collider", null, 0);
			for (int i = 0; i < 5; i++) {
				pItem item = quest.containerIcons[i];
				item.name = "Q_" + i;   // myInput: 'Q' n → mQuest.Click = n
				Add(Get<UISprite>(item, "arrow").gameObject, typeof(MovedPingPong), false);   // one a cell: not a scene single
				Add(item.gameObject, typeof(pTooltipItemQuest), false);
			}
			Add(Child(quest.gameObject, "C_" + (int)Window.Quest), typeof(BoxCollider));

			// the finish window is its own window of myWin.list
			GameObject finish = quest.transform.Find("windowFinishQuest").gameObject;
			Object.DestroyImmediate(list[(int)Window.FinishQuest].parent);
			finish.transform.SetParent(gui.transform, false);
			finish.SetActive(false);
			list[(int)Window.FinishQuest].parent = finish;
			Add(Child(finish, "C_" + (int)Window.FinishQuest), typeof(BoxCollider));
		}
	}
}
