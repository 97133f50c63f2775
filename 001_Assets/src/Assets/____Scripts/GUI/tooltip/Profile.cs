/*
 * Serializable profile data (a name, a PlayerOptions block and a flag for the start story),
 * converted to and from Config under the keys "name", "options" and "wascomics". Serialize and
 * Deserialize must keep these keys in step, because ProfileManager reads both the saved profile
 * and the default asset back through them.
 */
using UnityEngine;

[System.Serializable]
public class Profile : IConfigSerializable<Profile>{

    [SerializeField]
    [Tooltip("Имя текущего профайла")]
    private string name = "Alex";


    [SerializeField]
    [Tooltip("Настройка опций")]
    private PlayerOptions options;

	[Tooltip("Была просмотрена стартовая история")]
	public bool wasStartComics;



    public PlayerOptions Options{ get { return options; } }
    public string Name { get { return name; } }
    
    #region ConfigSerializable
    public Profile Deserialize(Config configSource){

        // A null source leaves every field as it is, so the object keeps its field defaults.
        if (configSource == null)
        {
            return this;
        }

        name = configSource.GetParameterAsString("name");
        options = new PlayerOptions().Deserialize(configSource.GetParameterAsConfig("options"));
        wasStartComics = configSource.GetParameterAsBool("wascomics", false);
        return this;
    }

    public Config Serialize(Config configTarget = null){

        if (configTarget == null)
        {
            // When a config is supplied, the fields are written into it and that same instance is
            // returned.
            configTarget = new Config();
        }

        configTarget.SetParameterAsString("name",name);
        configTarget.SetParameterAsConfig("options", options.Serialize(null));
		configTarget.SetParameterAsBool ("wascomics", wasStartComics);
        return configTarget;
    }
    #endregion
}
