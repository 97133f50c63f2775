// The scene's parts for the hero's skills and artefacts (jobs 10 and 11): the inventory's cells with the collider ids
// its filling gives them, the hero window's skill list and labels, and the buttons
// that open, close and confirm (HUD "O_8" hero, "O_9" inventory; "C_n" closes window n; "O_7" the question's yes).
using UnityEngine;
using _WindowPanel;

namespace Host {
	public static partial class Scene {
		static void BuildInventory(myWin win) {
			var start = win.listStartingWindows;
			mInventory inventory = start._mInventory;
			Cells(inventory.containerArtefacts, "collider", "I_", 30);   // the bag: mInventory.Click(30 + cell)
			Cells(inventory.slotsUsedArtefacts, "collider", "I_", 10);   // the worn slots: mInventory.Click(10 + slot) takes off
			Cells(Get<pContainerItems>(inventory, "containerSkills"), "item_collider", null, 0);

			pContainerItems heroSkills = Get<pContainerItems>(start._mPlayerInfo, "containerSkills");
			Items<pItemSkillPlayer>(heroSkills, 8);
			Cells(heroSkills, "item_collider", null, 0);
			Set(start._mPlayerInfo, "labels", new UILabel[12]);   // title, name, level, experience, to next level, four stats, damage, two captions
			Fill(start._mPlayerInfo, start._mPlayerInfo.gameObject);

			myWindowsGUI[] list = Get<myWindowsGUI[]>(win, "list");
			Transform hud = Get<Transform[]>(win, "panelMainGUI")[0];
			Add(Child(hud.gameObject, "O_8"), typeof(BoxCollider));
			Add(Child(hud.gameObject, "O_9"), typeof(BoxCollider));
			foreach (Window w in new[] { Window.Inventary, Window.PlayerInfo, Window.Question })
				Add(Child(list[(int)w].parent, "C_" + (int)w), typeof(BoxCollider));
			Add(Child(list[(int)Window.Question].parent, "O_7"), typeof(BoxCollider));
		}

		/// <summary>Puts each cell's collider on the cell itself (NGUI sends hover to the collider's object, where the cell
		/// listens) and names it as the container's filling does (id + index + offset), if it has an id.</summary>
		static void Cells(pContainerItems container, string field, string id, int offset) {
			for (int i = 0; i < container.Items.Length; i++) {
				pItem item = container.Items[i];
				Object.DestroyImmediate(Get<Collider>(item, field).gameObject);
				Set(item, field, Add(item.gameObject, typeof(BoxCollider), false));
				if (id != null) item.editInitiate(id + (i + offset));
			}
		}
	}
}
