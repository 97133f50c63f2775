using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// Парамет игрока.
/// </summary>
[Serializable]
public class PlayerOptions : IConfigSerializable<PlayerOptions>
{
    /// <summary>
    /// Громкость звуков.
    /// </summary>
    [SerializeField,Tooltip("Громкость звуков")]
    int volumeSound = 25;
    /// <summary>
    /// Громкость музыка.
    /// </summary>
    [Tooltip("Громкость музыки"),SerializeField]
    int volumeMusik = 50;
    /// <summary>
    /// Игровой курсор.
    /// </summary>
    [SerializeField,Tooltip("Игровой курсор")]
    bool isGameCursor = true;
     /// <summary>
    /// Полноэкранный режим.
    /// </summary>
    [Tooltip("Полный экран игры"), SerializeField]
    bool isFullScreen = true;
	/// <summary>
	/// Конструктор.
	/// </summary>
	public PlayerOptions()
	{
	}
	/// <summary>
	/// Игровой курсор.
	/// </summary>
	public Boolean IsGameCursor
	{
		get
		{
			return isGameCursor;
		}
		set
		{
			isGameCursor = value;
		}
	}
    /// <summary>
    /// Полноэкранный режим.
    /// </summary>
    public Boolean IsFullScreen
    {
        get
        {
            return isFullScreen;
        }
        set
        {
            isFullScreen = value;
        }
    }
    /// <summary>
    /// Громкость звуков.
    /// </summary>
    public Single VolumeSound
    {
        get
        {
            // Stored as a whole percentage and exposed on a 0 to 1 scale, so the default 25 reads
            // as 0.25.
            return volumeSound * 0.01f;
        }
        set
        {
            // Rounds to whole percent, so 0.257 is stored as 26 and reads back as 0.26. The value
            // is not clamped: 1.5 is stored as 150.
            volumeSound = Mathf.RoundToInt(100 * value);
        }
    }

    /// <summary>
    /// Громкость музыки.
    /// </summary>
    public Single VolumeMusik
    {
        get
        {
            return volumeMusik * 0.01f;
        }
        set
        {
            volumeMusik = Mathf.RoundToInt(100 * value);
        }
    }

    /// <summary>
    /// Get instance from config.
    /// </summary>
    /// <param name="configSource">Config instance.</param>
    /// <returns></returns>
    public PlayerOptions Deserialize(Config configSource)
    {
        if (configSource == null)
        {
            return this;
        }
        // Fallback values repeat the field initialisers (25, 50, true, true), so keep the two in
        // step. The key names must match those written in Serialize.
        volumeSound = configSource.GetParameterAsInt("volumeSound", 25);
        volumeMusik = configSource.GetParameterAsInt("volumeMusik", 50);
        isGameCursor = configSource.GetParameterAsBool("isGameCursor", true);
        isFullScreen = configSource.GetParameterAsBool("isFullScreen", true);
        return this;
    }

    /// <summary>
    /// Get config from instance.
    /// </summary>
    /// <param name="configTarget">Config target.</param>
    /// <returns>Return Config</returns>
    public  Config Serialize(Config configTarget = null)
    {
        if (configTarget == null)
        {
            configTarget = new Config();
        }
        // Writes the raw percentages, not the 0 to 1 property values, so a stored config holds 25
        // rather than 0.25.
        configTarget.SetParameterAsInt("volumeSound", volumeSound);
        configTarget.SetParameterAsInt("volumeMusik", volumeMusik);
        configTarget.SetParameterAsBool("isGameCursor", isGameCursor);
         configTarget.SetParameterAsBool("isFullScreen", isFullScreen); 
        return configTarget;
    }
}

/// <summary>
/// Расширение вывода инфо панели.
/// </summary>
public class OptionsEx:MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
