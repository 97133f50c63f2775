// The game's scene, built in code as the Unity editor's scene and prefabs would hold it (engine scenes are not written).
using System;
using System.IO;
using UnityEngine;

namespace Host {
	public static class Scene {
		/// <summary>The save folder: --save DIR, else a folder in the user's home (never inside the repo).</summary>
		public static void Build(string save) {
			if (string.IsNullOrEmpty(save))
				save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-save");
			Application.SetPersistentDataPath(Path.GetFullPath(save));
			EngineLoop.Frame();
		}
	}
}
