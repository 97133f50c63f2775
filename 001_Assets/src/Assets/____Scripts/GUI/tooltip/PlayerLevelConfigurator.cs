/*
 * Holds a list of per-level player configs, picks the entry that covers a given level, and saves
 * the list as JSON to a text asset under Assets/Resources. Experience and level conversions are
 * passed to LevelAP with the startExp and diffExp pair, so changing either value changes every
 * conversion at once. GetConfig relies on the list being in ascending level order, which Sort sets
 * up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class PlayerLevelConfigurator : SingletonMonoBehaviour<PlayerLevelConfigurator> , IConfig {

    [SerializeField]
    private List<PlayerLevelConfig> configList = new List<PlayerLevelConfig>();

    [HideInInspector]
    public int startExp = 100;

    [HideInInspector]
    public int diffExp = 200;


    public List<PlayerLevelConfig> ConfigList{ get { return configList; } }

    /// <summary>
    /// Takes the entry just before the first one whose level exceeds the argument; with levels 1, 5
    /// and 10, level 7 gives index 1 (level 5). When no entry exceeds it (level 12), or the first
    /// one already does (level 0), FindIndex minus one is negative and the last entry is returned.
    /// An empty list throws.
    /// </summary>
    public PlayerLevelConfig GetConfig(int level){
        int indexLeft = configList.FindIndex(x => level < x.level) - 1;
        if(indexLeft<0){
            indexLeft = configList.Count-1;
        }
        return configList[indexLeft];
    }

    public PlayerLevelConfig LastConfig(){
        return configList[configList.Count - 1];
    }

    public void Sort(){
        // Sorts in ascending level order by subtracting one level from the other.
        configList.Sort(
            (e1, e2) => e1.level - e2.level
        );
    }

	public int[] InfoUpgrade(int exp){
		return LevelAP.InfoUpgrade(exp,startExp,diffExp);
	}

	public int GetPlayersExperience (int level){
		return LevelAP.ToExp(level,startExp,diffExp);
	}
	
	public int LevelPlayer(int exp){
		return LevelAP.ToCurrent(exp, startExp, diffExp);
	}

	#region IConfig

	public string Description { get {
            return "Настройка уровней игрока";
        } }
    public string PathFileData { get {
            return "Assets/Resources/DefaultConfig/player.data.levels.txt";
        } }

    /// <summary>
    /// Writes the whole list under the "configList" key and overwrites the file; any exception is
    /// logged and reported as false.
    /// </summary>
    public bool Export(){
        try
        {
            Config config = new Config();
            config.SetParameterAsList<PlayerLevelConfig>("configList", configList);
			File.WriteAllText(PathFileData, config.ToJson());
            return true;
        }
        catch
        {
			Debug.Log("catch export player levels ");
            return false;
        }
    }
    public bool Import(){
        try
        {
            Config config = Config.Create(File.ReadAllText(PathFileData));
            // The list is replaced only after reading and parsing succeed; on any exception the
            // current list is kept and false is returned.
            configList = config.GetParameterAsList<PlayerLevelConfig>("configList");
            return true;
        }
        catch
        {
            return false;
        }
    }

	[ContextMenu("Debug Log Exp")]
	public void DebugLogExp(){
		LevelAP.Debug (100, startExp, diffExp);
	}

	#endregion
}
