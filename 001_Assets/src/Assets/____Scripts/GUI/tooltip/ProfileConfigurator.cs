/*
 * Lets the starting profile be edited in the inspector and moves it to and from
 * profile.default.txt under Resources/DefaultConfig. The profile is nested under the
 * "defaultProfile" key, which ProfileManager reads from the same asset when no saved profile
 * exists, so the key must match in both places.
 */
using UnityEngine;
using System.IO;

public class ProfileConfigurator : SingletonMonoBehaviour<ProfileConfigurator>, IConfig {

    [SerializeField]
    [Tooltip("Базовый профайл. Настройка стартовых данных")]
    private Profile defaultProfile;

    #region IConfig
    public string Description
    {
        get
        {
            return "Настройка базового профайла";
        }
    }
    public string PathFileData
    {
        get
        {
            return "Assets/Resources/DefaultConfig/profile.default.txt";
        }
    }


    public bool Export()
    {
        try
        {
            Config config = new Config();
            // Overwrites the file; any exception, including one from a null defaultProfile,
            // returns false.
            config.SetParameterAsConfig("defaultProfile", defaultProfile.Serialize(null));
            File.WriteAllText(PathFileData, config.ToJson());
            return true;
        }
        catch
        {
            return false;
        }
    }
    public bool Import()
    {
        try
        {
            Config config = Config.Create(File.ReadAllText(PathFileData));
            // Parses first and assigns only on success, so a failed import keeps the previous
            // profile.
            defaultProfile = new Profile().Deserialize(config.GetParameterAsConfig("defaultProfile"));
            return true;
        }
        catch
        {
            return false;
        }
    }
    #endregion
}
