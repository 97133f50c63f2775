// The scene's cameras, managers, main menu and game GUI, as the game's inspector fields expect them (job 1).
using System;
using UnityEngine;

namespace Host {
	public static partial class Scene {
		static Camera worldCam, guiCam;

		static void BuildCameras() {
			GameObject main = Root("Main Camera");
			main.tag = "MainCamera";
			worldCam = Add<Camera>(main);
			worldCam.orthographic = true;
			worldCam.orthographicSize = 85;
			worldCam.cullingMask = ~(1 << LayerGUI);
			main.transform.position = new Vector3(0, worldCamera.currentHeight, -100);
			main.transform.rotation = Quaternion.Euler(45, 0, 0);
			Set(Add<RegisterCamera>(main), "mCamera", worldCam);
			Put<worldCamera>(main);

			GameObject gui = Root("GUI Camera", LayerGUI);
			gui.tag = "MainGUICamera";
			guiCam = GuiCamera(gui, LayerGUI, 1);
			Set(Add<RegisterCamera>(gui), "mCamera", guiCam);
		}

		/// <summary>An NGUI camera: orthographic, one world unit a pixel, drawing one layer.</summary>
		static Camera GuiCamera(GameObject go, int layer, float depth) {
			Camera cam = Add<Camera>(go);
			cam.orthographic = true;
			cam.orthographicSize = Screen.height / 2f;
			cam.cullingMask = 1 << layer;
			cam.depth = depth;
			go.transform.position = new Vector3(0, 0, -1000);   // in front of the windows myWin.setPosWindow puts at z -200
			Add<UICamera>(go);
			return cam;
		}

		static void BuildManagers() {
			GameObject go = Root("_Manager");
			Add<BrameroPlayerPrefs>(go);
			SoundManager sound = Add<SoundManager>(go);
			sound.arClips = Clips("Sound", 159);   // 151..158: the workers' speech
			sound.arMusicClips = Clips("Music", 8);
			Add<ScreenManager>(go);
			Add<BrameroDebug>(go).BuildType = BuildType.Debug;
			Put<gDataLocations>(go);
			Put<debugCoverage>(go);
			Put<Manager>(go);
		}

		static AudioClip[] Clips(string name, int count) {
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++) clips[i] = Resources.Load<AudioClip>("Sounds/" + name + i);
			return clips;
		}

		/// <summary>The main menu: mMainMenu with its seven windows; button colliders carry the ids the menu switches on.</summary>
		static void BuildMenu() {
			GameObject go = Root("Main_menu", LayerMenu);
			// the menu's own camera: the game's GUI camera is off while it shows
			fillCamera = GuiCamera(Child(go, "Menu Camera"), LayerMenu, 2);
			mMainMenu menu = Put<mMainMenu>(go);
			Add<SoundCardTest>(go);
			Set(menu, "StartShow", true);
			Set(menu, "inputMask", (LayerMask)(1 << LayerMenu));
			menu.soundValue.numberOfSteps = menu.musicValue.numberOfSteps = 11;
			menu.NoCardPanel.SetActive(false);
			Buttons(Get<object>(menu, "window_mainPanel"), "Profiles", "Play", "Options", "Credits", "Exit");
			object profiles = Get<object>(menu, "window_profiles");
			Buttons(profiles, "newProfile", "removeProfile", "selectProfile");
			Array list = Get<Array>(profiles, "buttons_Profiles");
			for (int i = 0; i < list.Length; i++) {
				Collider c = Get<Collider>(list.GetValue(i), "collider");
				c.gameObject.name = "Profile" + (i + 1);
				Add<UIButtonColor>(c.gameObject);
			}
			Buttons(Get<object>(menu, "window_newProfile"), "ok:NewProfileOk", "cancel:NewProfileNo");
			Buttons(Get<object>(menu, "window_question"), "ok:QuestionOk", "cancel:QuestionNo");
			Buttons(Get<object>(menu, "window_attention"), "ok:AttentionOk");
			object options = Get<object>(menu, "window_options");
			Buttons(options, "mainmenu:Menu");
			Get<Collider>(Get<object>(options, "toggle_fullScreen"), "collider").gameObject.name = "FullScreen";
			Get<Collider>(Get<object>(options, "toggle_gameCursor"), "collider").gameObject.name = "GameCursor";
			GameObject panel = Get<GameObject>(options, "panel");
			foreach (string id in new[] { "OptionsClose", "SoundMinusVolume", "SoundOn", "SoundAddVolume", "MusikMinusVolume", "MusikOn", "MusikAddVolume" })
				Add<BoxCollider>(Child(panel, id));
			// the options sliders are the menu's own sliders (their changes reach mMainMenu as NGUI's slider event), not placeholders of their own
			foreach (string s in new[] { "slider_sound", "slider_musik" }) UnityEngine.Object.DestroyImmediate(Get<UISlider>(options, s).gameObject);
			Set(options, "slider_sound", menu.soundValue);
			Set(options, "slider_musik", menu.musicValue);
			Wire(menu.soundValue, go, "SoundVolumeChanged");
			Wire(menu.musicValue, go, "MusikVolumeChanged");
			Add<BoxCollider>(Child(Get<GameObject>(Get<object>(menu, "window_credits"), "panel"), "CreditsClose"));
			foreach (string w in new[] { "window_mainPanel", "window_profiles", "window_newProfile", "window_question", "window_attention", "window_options", "window_credits" }) {
				GameObject p = Get<GameObject>(Get<object>(menu, w), "panel");
				Transform holder = p.transform.parent;   // a window's buttons and toggles are on its panel
				for (int i = holder.childCount - 1; i >= 0; i--)
					if (holder.GetChild(i) != p.transform) holder.GetChild(i).SetParent(p.transform, false);
				p.SetActive(w == "window_mainPanel");
			}
		}

		/// <summary>A container's cells: n items of the kind it shows.</summary>
		static void Items<T>(pContainerItems container, int n) where T : pItem {
			pItem[] items = new pItem[n];
			for (int i = 0; i < n; i++) {
				GameObject go = Child(container.gameObject, "item" + i);
				items[i] = (pItem)Add(go, typeof(T), false);
				Fill(items[i], go);
			}
			Set(container, "items", items);
			container.countItems = n;
		}

		/// <summary>myWin.list: one entry a window, in the order of _WindowPanel.Window; each window starts hidden.</summary>
		static void Windows(myWin win, GameObject gui) {
			var start = win.listStartingWindows;
			var shown = new System.Collections.Generic.Dictionary<string, Component> {
				{ "Army", start._mArmy }, { "Shop", start._mShop }, { "ShopSeeds", start._mSeed }, { "Inventary", start._mInventory },
				{ "Quest", start._mQuest }, { "Process", start._mProcess }, { "GetLevel", start._mLevelNew }, { "Story", start._mStory },
				{ "PlayerInfo", start._mPlayerInfo }, { "BattleFinish", start._mWinLostBattle }, { "AttackEnemy", start._mmDetachmentEnemies },
				{ "TooltipTrader", start._mTooltipTrader }, { "Sell", start._mSellSlider }, { "TooltipDefault", start._mTooltipWorldDefault } };
			var list = new _WindowPanel.myWindowsGUI[Enum.GetValues(typeof(_WindowPanel.Window)).Length - 1];
			for (int i = 0; i < list.Length; i++) {
				string name = ((_WindowPanel.Window)i).ToString();
				GameObject parent = shown.ContainsKey(name) && shown[name] != null ? shown[name].gameObject : Child(gui, "Window_" + name);
				parent.SetActive(false);
				list[i] = new _WindowPanel.myWindowsGUI { parent = parent, name = name, window = (_WindowPanel.Window)i,
					type = name.StartsWith("Tooltip") ? _WindowPanel.typeWindow.Tooltip : _WindowPanel.typeWindow.Main };
			}
			Set(win, "list", list);
		}

		static void Wire(UISlider slider, GameObject receiver, string function) {
			slider.eventReceiver = receiver;
			slider.functionName = function;
		}

		/// <summary>Names the colliders of a window's buttons: "field:Id" for button_field, or "Id" for button_Id.</summary>
		static void Buttons(object window, params string[] ids) {
			foreach (string s in ids) {
				string[] p = s.Split(':');
				Get<Collider>(Get<object>(window, "button_" + p[0]), "collider").gameObject.name = p[p.Length - 1];
			}
		}

		/// <summary>The game's GUI: myWin with its windows, the panel the menu toggles, input and cursor.</summary>
		static void BuildGameGUI() {
			GameObject go = Root("Game_GUI", LayerGUI);
			fillCamera = guiCam;
			Child(go, "Panel");
			myWin win = Add<myWin>(go);
			Fill(win, go);
			var start = win.listStartingWindows;
			start._mShop = Put<ShopBuilds>(Child(go, "_mShop"));
			start._mSeed = Put<ShopSeeds>(Child(go, "_mSeed"));
			Items<pItemShop>(start._mShop.container, 8);
			Items<pItemSeed>(start._mSeed.container, 8);
			Items<pItemArtefactUsed>(start._mInventory.slotsUsedArtefacts, 6);
			Items<pItemArtefact>(start._mInventory.containerArtefacts, 8);
			Items<pItemSkillPlayer>(Get<pContainerItems>(start._mInventory, "containerSkills"), 8);
			Items<pItemWarrior>(Get<pContainerItems>(start._mArmy, "activeArmy"), 6);
			Items<pItemWarrior>(Get<pContainerItems>(start._mArmy, "reserveArmy"), 6);
			Items<pItemShopArmy>(start._mArmy.shopItems, 6);
			Set(start._mPlayerInfo, "indexesXML", new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 });   // the hero window's nine captions
			start.windowComics.gameObject.SetActive(false);
			Windows(win, go);
			BuildInventory(win);
			BuildArmy(win, go);
			Put<myInput>(go);
			Put<mCursor>(go);
			BuildTooltips(win, go);
			BuildQuests(win, go);
		}
	}
}
