using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// Класс конфигураций для уровня игрока.
/// </summary>
[Serializable]
public class PlayerLevelConfig:  IConfigSerializable<PlayerLevelConfig>
{
    /// <summary>
    /// Уровень игрока с которого открывается доступ.
    /// </summary>
    [Tooltip("Уровень: ")]
    public int level;
   
    /// <summary>
    /// Количество рабочих.
    /// </summary>
    [Tooltip("Количество рабочих: ")]
    public int unitCount;

    /// <summary>
    /// Добавление кнопки.
    /// </summary>
    [Tooltip("Добавление кнопки")]
    public string buttonUid = string.Empty;
    /// <summary>
    /// Get instance from config.
    /// </summary>
    /// <param name="configSource">Config instance.</param>
    /// <returns></returns>
    public  PlayerLevelConfig Deserialize(Config configSource)
    {
        // A null source leaves the fields as they are and still returns this instance.
        if (configSource == null)
        {
            return this;
        }
        level = configSource.GetParameterAsInt("level", 1);
        unitCount = configSource.GetParameterAsInt("unitCount", 1);
        // buttonUid is stored under the key "button". The keys read here must match the ones
        // written in Serialize.
        buttonUid = configSource.GetParameterAsString("button", string.Empty);
        return this;
    }
    /// <summary>
    /// Get config from instance.
    /// </summary>
    /// <param name="configTarget">Config target.</param>
    /// <returns>Return Config</returns>
    public Config Serialize(Config configTarget = null)
    {
        if (configTarget == null)
        {
            // With no target a new Config is made; otherwise the values go into the given Config,
            // and that same instance is returned.
            configTarget = new Config();
        }
        configTarget.SetParameterAsInt("level", level);
        configTarget.SetParameterAsInt("unitCount", unitCount);
        configTarget.SetParameterAsString("button", buttonUid);
        return configTarget;
    }
}
