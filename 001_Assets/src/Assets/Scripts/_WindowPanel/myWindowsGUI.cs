/*
 * Serializable description of one window: its root object, its kind, and the Window value it
 * stands for.
 */
using UnityEngine;

namespace _WindowPanel {
	[System.Serializable]
	public class myWindowsGUI {
		public GameObject parent;
		public typeWindow type;
		public string name = "window name";
		public Window window = Window.None;

		public bool tooltip {
			get {
				return type == typeWindow.Tooltip;
			}
		}

		public bool main {
			get {
				return type == typeWindow.Main;
			}
		}

		public bool Active {
			get {
				return parent != null ? parent.activeSelf : false;
			}
			// Calls SetActive only when the state differs. A missing parent reads as inactive and
			// ignores writes.
			set {
				if (parent != null && parent.activeSelf != value) {
					parent.SetActive(value);
				}
			}
		}
	}
}
