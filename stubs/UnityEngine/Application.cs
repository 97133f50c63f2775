// Stand-in for the Unity engine (UnityEngine): Application paths, Quit and level reload requests.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPathValue, persistentPath;

        /// <summary>&lt;repo&gt;/001_Assets/src/Assets, found by walking up from the program's folder (then the working folder).</summary>
        public static string dataPath
        {
            get
            {
                if (dataPathValue == null)
                {
                    string root = FindRepo(AppContext.BaseDirectory) ?? FindRepo(Directory.GetCurrentDirectory()) ?? Directory.GetCurrentDirectory();
                    dataPathValue = Path.Combine(root, "001_Assets", "src", "Assets").Replace('\\', '/');
                }
                return dataPathValue;
            }
        }

        static string FindRepo(string start)
        {
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "001_Assets"))) return d.FullName;
            return null;
        }

        /// <summary>The save folder (default ~/.program-save; Host sets it with SetPersistentDataPath). Created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                    persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-save").Replace('\\', '/');
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
        }

        /// <summary>Stand-in only: Host sets the save folder.</summary>
        public static void SetPersistentDataPath(string path)
        {
            persistentPath = Path.GetFullPath(path).Replace('\\', '/');
            PlayerPrefs.Reload();
        }

        public static int loadedLevel { get; private set; }

        /// <summary>Stand-in only: raised when the game asks to (re)load a level; Host decides what to do.</summary>
        public static event Action<int> LevelLoadRequested;
        public static void LoadLevel(int index) { LevelLoadRequested?.Invoke(index); }

        /// <summary>Sends OnApplicationQuit (EngineLoop.Quit) and saves PlayerPrefs.</summary>
        public static void Quit()
        {
            EngineLoop.Quit();
            PlayerPrefs.Save();
        }
    }
}
