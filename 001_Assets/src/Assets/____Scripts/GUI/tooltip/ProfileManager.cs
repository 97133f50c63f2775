/*
 * Owns the player's current profile for the running game: it loads the profile lazily, writes it
 * to persistent storage and survives scene loads. The first read of CurrentProfile prefers the
 * saved file under persistentDataPath and falls back to the default profile asset in Resources.
 * SaveProfile writes the profile back as JSON when the application pauses or quits.
 */
using UnityEngine;
using System.IO;

public class ProfileManager : SingletonMonoBehaviour<ProfileManager>{

    /// <summary>
    /// Текущий профайл. На него подписываются все менеджеры/контроллеры
    /// </summary>
    [System.NonSerialized]
    private Profile currentProfile;

    #region Get Profile
    public static string PathFile
    {
        get
        {
            return Path.Combine(Application.persistentDataPath, "profile.storage.txt");
        }
    }
    public Profile CurrentProfile{
        get{

            // If neither the saved file nor the default asset exists, the field stays null, this
            // getter returns null, and the next read tries again.
            if (currentProfile == null)
            {
                string path = PathFile;
                if(File.Exists(path)){
                    Config config = Config.Create(File.ReadAllText(path));
                    currentProfile = new Profile().Deserialize(config);
                }else{
                    TextAsset textAsset = Resources.Load<TextAsset>("DefaultConfig/profile.default");

                    if(textAsset!=null){
                        // The default asset wraps the profile in a "defaultProfile" entry, while
                        // the saved file holds the profile at its root, hence the extra
                        // GetParameterAsConfig here.
                        Config config = Config.Create(textAsset.text).GetParameterAsConfig("defaultProfile");
                        currentProfile = new Profile().Deserialize(config);
                    }
                }
            }

            return currentProfile;
        }
    }


    #endregion

    /// <summary>
    /// Replaces the profile in memory and reloads the active scene; the saved file is not touched
    /// here and is overwritten only by the next SaveProfile. Without the default asset, nothing
    /// happens.
    /// </summary>
    public void ResetProfile(){
        TextAsset textAsset = Resources.Load<TextAsset>("DefaultConfig/profile.default");

        if (textAsset != null)
        {
            Config config = Config.Create(textAsset.text).GetParameterAsConfig("defaultProfile");
            currentProfile = new Profile().Deserialize(config);
            Application.LoadLevel(Application.loadedLevel);
        }


    }

    public void SaveProfile(){
        // If nothing has been loaded yet, there is nothing to write and any existing file is left
        // as it is.
        if (currentProfile != null)
        {
            File.WriteAllText(PathFile, currentProfile.Serialize().ToJson());
        }
    }
    #region System Event

    void OnApplicationQuit()
    {
        this.SaveProfile();
    }
    void OnApplicationPause()
    {
        this.SaveProfile();
    }

    protected override void _Awake()
    {
        // Set before base._Awake so the base setup already sees it.
        dontDestroy = true;
        base._Awake();
    }
    #endregion
}
