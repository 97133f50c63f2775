/*
 * Manages groups of JSON settings keyed by id. It is reached through a lazily created singleton
 * ScriptableObject. LoadConfig reads a group from a .txt file under relativePath, or from
 * Resources/DefaultConfig when no file exists. It decodes the JSON with MiniJSON and caches the
 * result. SaveConfig writes a cached group back as JSON, and SaveConfigAsync does the same on a
 * new thread.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using System.IO;
using System.Text;

public class ConfigManager : ScriptableObject
{
	private static ConfigManager instance=null;
	public static ConfigManager Instance{
		get{
			if(instance==null){
				// The first access creates and initializes the instance; OnDestroy clears it so
				// the next access creates a new one.
				instance=ScriptableObject.CreateInstance<ConfigManager>();
				instance.InitParameters();
			}
			return instance; 
		}
		set{
			instance = value;	
		}
	}

	void OnDestroy(){
		instance = null;
	}
	// CHEMIN RELATIF
	string relativePath = string.Empty;
	
	//EXTENTION DE NOS FICHIERS (.xml ou .txt)
	string extention=".txt";
	string groupId;
	/// <summary>
	/// Maps a group id to its latest loaded or replaced Config; loading or replacing an id
	/// overwrites its entry.
	/// </summary>
	System.Collections.Hashtable parametersGroups = new System.Collections.Hashtable();

    public void InitParameters()
    {
        
	}

	// Restore Config file 
	public void ResetConfig(string groupeID){
		string configFile = instance.relativePath + groupeID + extention;
		// Deleting the saved file makes the reload below fall back to the bundled default for this
		// id.
		File.Delete (configFile);
		LoadConfig (groupeID);
    }

	public Config LoadConfig(string groupeID){
		string configText = string.Empty ;
		string configPath = instance.relativePath + groupeID + extention;
		if ( File.Exists(configPath) ){
			StreamReader fileIO = new StreamReader(configPath, Encoding.UTF8);
			configText = fileIO.ReadToEnd();
			fileIO.Close();
		}else{
			// RECUP DEPUIS PLAYER
			TextAsset xmlAsset = Resources.Load<TextAsset>("DefaultConfig/"+groupeID);
			configText = xmlAsset.ToString();
		}
		Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(configText);
		Config paramGroup = new Config(hashtable);
		// Only groups loaded here are marked saveable.
		paramGroup.IsSaveable=true;
		if(parametersGroups.ContainsKey(groupeID)){
			parametersGroups[groupeID] = paramGroup;	
		}else{
			parametersGroups.Add(groupeID, paramGroup);
		}
		return paramGroup;
	}
	
	// Replace Config by another
	public Config ReplaceConfig(string groupeID, Config gameParametersGroupe){
		// A JSON round trip gives the cached group its own container, separate from the one passed
		// in. Unlike LoadConfig, this does not set IsSaveable.
		string json = MiniJSON.jsonEncode (gameParametersGroupe.ParametersContainer);
		Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(json);
		Config paramGroup = new Config(hashtable);
		if(!parametersGroups.ContainsKey(groupeID)){
			parametersGroups.Add(groupeID, paramGroup);
		}else{
			parametersGroups[groupeID] = paramGroup;
		}
		return paramGroup;
	}
	
	public void SaveConfigAsync (string id)
	{
		
		// The lock keeps one thread from setting groupId while another is still saving under it.
		Thread oThread = new Thread (() => { lock (this) { finished = false; groupId = id; SaveConfig (); } });
		oThread.Start ();
	}

	public void SaveConfig ()
	{
		SaveConfig (groupId);
		finished = true;
	}


	// PERSISTENT CONFIG IN FILE
	public bool SaveConfig (string id){
		// Returns false for an id that was never loaded or replaced. Returns true for a cached
		// group even when IsSaveable stops the write.
		if(parametersGroups.ContainsKey(id)){
			
			Config paramGroup = parametersGroups[id] as Config;
			if(paramGroup.IsSaveable){
				string configPath=instance.relativePath +id ;
				string json = MiniJSON.jsonEncode (paramGroup.ParametersContainer);
				// Overwrites the file rather than appending, in UTF-8.
				StreamWriter fileIO = new StreamWriter(  configPath+extention ,false,Encoding.UTF8);
				fileIO.Write ( json );
				fileIO.Close();
			}
			return true;
		}else{
			return false;
		}
		
	}

	bool finished = true;

}
