// The profile and config singletons (job 16), as scene objects named after their type (SingletonMonoBehaviour finds them).
using System.IO;
using UnityEngine;

namespace Host {
	public static partial class Scene {
		/// <summary>
		/// The working directory is set before anything is put, so every relative path read
		/// afterwards resolves against the project folder.
		/// </summary>
		static void BuildConfigs() {
			// the editor works in the project folder: the configurators' "Assets/…" files and ConfigManager's group files are read there
			Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.dataPath));
			Put<ProfileManager>(Root("ProfileManager"));   // the current profile is read from the save folder on first use; a level loaded again keeps the first one (this copy goes)
			Put<ProfileConfigurator>(Root("ProfileConfigurator"));
			Put<PlayerLevelConfigurator>(Root("PlayerLevelConfigurator"));
		}
	}
}
