// Sound, screen and cursor in the scene (job 15): mCursor's cursor table, an object with SetCursor, the menu's logo.
// SoundManager (with its clips) and ScreenManager are on _Manager (SceneMenu.cs).
using System;
using UnityEngine;

namespace Host {
	public static partial class Scene {
		static void BuildSound() {
			// the nag screen waits hidden until Init opens it (while it shows, SoundManager plays nothing)
			Get<NagScreen>(singles[typeof(gDataLocations)], "scrNagScreen").gameObject.SetActive(false);

			// mCursor.cursors: one entry a typeAction, in its order (the value indexes the array)
			mCursor cursor = singles[typeof(mCursor)] as mCursor;
			Type entry = typeof(mCursor).GetNestedType("myCursor", All);
			Array table = Array.CreateInstance(entry, Enum.GetValues(typeof(typeAction)).Length - 1);
			for (int i = 0; i < table.Length; i++) {
				object c = Activator.CreateInstance(entry, true);
				Set(c, "type", (typeAction)i);
				Set(c, "name", ((typeAction)i).ToString());
				Set(c, "texture", Resources.Load<Texture2D>("Cursors/" + (typeAction)i));
				table.SetValue(c, i);
			}
			Set(cursor, "cursors", table);

			// an object with SetCursor, seen by the world camera wherever it goes (bottom-left of the view)
			GameObject sign = Child(worldCam.gameObject, "CursorSign");
			Add<BoxCollider>(sign).size = new Vector3(10, 10, 1);
			sign.transform.localPosition = new Vector3(-135, -70, 100);
			Add<SetCursor>(sign);

			// the menu's logo: SetLogo reads StreamingAssets/Logo/ into its UITexture
			GameObject logo = Child(singles[typeof(mMainMenu)].gameObject, "LogoTexture");
			Add<UITexture>(logo);
			Add<SetLogo>(logo);
		}
	}
}
