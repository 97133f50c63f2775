// The story and tutorial in the scene (job 13): the survey (trial) build setting, the opening comics with its pages,
// the two dialogue windows (mStory), the tutorial arrows pHelp loads, the hint panel's pages. The nag screen is
// gDataLocations.scrNagScreen (hidden until its Init, SceneSound.cs) with its button.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Host {
	public static partial class Scene {
		public const int ComicsPages = 4;   // the comics' texts are the labels 152… (UIWindowComics.NextPage)

		static void BuildStory() {
			// a survey build: the story stops after stage 23 with the nag screen (pStoryLine.EventFinish)
			Add<Survey>(singles[typeof(Manager)].gameObject).isSurvey = true;
			// the nag screen's button, over the game's windows, sends PressContinue (the game quits) as the inspector wires it
			NagScreen nag = ((gDataLocations)singles[typeof(gDataLocations)]).scrNagScreen;
			GameObject quit = Child(nag.gameObject, "PressContinue");
			quit.layer = LayerGUI;
			quit.transform.position = new Vector3(0, 0, -500);
			UIEventListener.Get(Add<BoxCollider>(quit).gameObject).onClick = go => nag.SendMessage("PressContinue");

			myWin win = (myWin)singles[typeof(myWin)];
			var start = win.listStartingWindows;

			// the comics: its pages, the next-page button (NGUI runs its onClick only while the button is enabled) and the
			// event at its end, as the inspector wires them
			UIWindowComics comics = start.windowComics;
			var pages = new List<UIWindowComicsPage>();
			for (int i = 0; i < ComicsPages; i++) pages.Add(Add<UIWindowComicsPage>(Child(comics.gameObject, "page" + i, false)));
			Set(comics, "pages", pages);
			UIButton next = Get<UIButton>(comics, "buttonNextPage");
			Add<BoxCollider>(next.gameObject);
			UIEventListener.Get(next.gameObject).onClick = go => { if (next.enabled) comics.Hide(); };
			UnityEvent ending = new UnityEvent();
			ending.AddListener(comics.EndShow);
			Set(comics, "eventOnEnding", ending);

			// the dialogue windows: "O_6" is the next-message button myInput sends to mStory.Click; they show beside the game
			var list = Get<_WindowPanel.myWindowsGUI[]>(win, "list");
			foreach (string name in new[] { "windowStory", "windowMainStory" }) {
				object window = Get<object>(start._mStory, name);
				Collider button = Get<Collider>(window, "buttonCollider");
				button.name = "O_6";
				GameObject panel = button.transform.parent.gameObject;
				panel.SetActive(false);
				var entry = list[(int)(name == "windowStory" ? _WindowPanel.Window.Story : _WindowPanel.Window.MainStory)];
				entry.parent = panel;
				entry.type = _WindowPanel.typeWindow.Sub;
			}

			// the help button (its Press is wired to the button) and the help window it opens, a page for home and one for the map
			GameObject gui = win.gameObject;
			Put<Help_button_add>(Child(gui, "Help_button"));
			Put<UIWindowHelpAddon>(Child(gui, "WindowHelp"));

			// the tutorial arrows: on a GUI button and in the world
			Resources.Register("Prefabs/Parts/ArrowHelpGUI", Arrow("ArrowHelpGUI", LayerGUI));
			Resources.Register("Prefabs/Parts/ArrowHelp", Arrow("ArrowHelp", 0));
		}

		static GameObject Arrow(string name, int layer) {
			GameObject go = new GameObject(name);
			EngineLoop.MarkAsPrefab(go);
			go.layer = layer;
			Add<MeshRenderer>(go);
			Add(go, typeof(MovedPingPong), false);
			return go;
		}
	}
}
