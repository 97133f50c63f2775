/*
 * Enemy flags on the global map. Initiate registers each flag in the static lstFlags and picks its
 * battle id, location and squad. It textures the flag after the squad's strongest warrior, then
 * destroys every registered flag whose id is stored as beaten for this stage. Clicking a flag on
 * the Map location makes it the current Instance and opens the attack window. Effect slowly pulses
 * the tint, hovering swaps in a brighter tint with a faster aura spin, and UpdateFlags enlarges
 * flags of the chosen stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Противники на глобальной карте.
/// </summary>
public class globalMapFlag : worldObject
{
    /// <summary>Instance выбранного в экстренном диалоге флага.</summary>
    public static globalMapFlag Instance
    {
        get { return instance; }
        set { instance = value; }
    }

    /// <summary>Список флагов на сцене.</summary>
    public static List<globalMapFlag> lstFlags = new List<globalMapFlag>();

    //Ссылка на выбранный флаг.
    static globalMapFlag instance;

    //Выбираемый Id
    public int Idd;

    /// <summary>
    /// Stage set by Initiate; UpdateFlags compares it with the requested stage.
    /// </summary>
    public int myEtap;

    /// <summary>
    /// Highest stage passed to any Initiate; it is never lowered here.
    /// </summary>
    public static int LastEtap;

    //Squad of enemies
    public List<SquadOfEnemies.Content> Squad = new List<SquadOfEnemies.Content>();

    //Локация для боя.
    public _DataLocation.ListLocation locationBattle = _DataLocation.ListLocation.Battle1;

    //Battle ID.
    public string
        BattleID = string.Empty;

    //Eefect.
    static Color[] colorEffect = new Color[]
    {
        new Color(150f / 255f, 150f / 255f, 150f / 255f),
        new Color(180f / 255f, 180f / 255f, 180f / 255f),
        new Color(205f / 255f, 205f / 255f, 205f / 255f),
    };

    /// <summary>
    /// Seconds per half-cycle of the tint pulse, and the aura's degrees per second, which hovering
    /// raises to 100.
    /// </summary>
    float timeEffect = 4f;
    float speedRotateY = 25f;

    [SerializeField]
    Transform aura;
    [SerializeField]
    Renderer flagRender;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("Effect");
    }

    /// <summary>
    /// Fades the tint from colorEffect[0] to [1] over timeEffect seconds, then swaps the ends and
    /// repeats indefinitely. It ends at once without a renderer.
    /// </summary>
    IEnumerator Effect()
    {
        if (flagRender == null) yield break;

        float rate = 1f / timeEffect;
        var t = 0f;

        var startColor = colorEffect[0];
        var endColor = colorEffect[1];
        while (true)
        {
            while (t < 1)
            {
                yield return null;
                t += rate * Time.deltaTime;
                flagRender.material.SetColor("_TintColor", Color.Lerp(startColor, endColor, t));
            }

            var buf = startColor;
            startColor = endColor;
            endColor = buf;
            t = 0f;
        }
    }

    public static void UpdateFlags(int etap)
    {
        // Matching-stage flags get scale 1.3 and all others 0.8; null entries are skipped.
        for (int i = 0; i < lstFlags.Count; ++i)
        {
            if (lstFlags[i] == null) continue;

            if (lstFlags[i].myEtap == etap)
            {
                lstFlags[i].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            }
            else lstFlags[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
    }

    public void Initiate(AppearEnemiesSquad.AppearSquad data, int id, int etap)
    {
        myEtap =etap;

        if (LastEtap < etap) LastEtap = etap;

        Idd = id;
        lstFlags.Add(this);
        BattleID = !string.IsNullOrEmpty(data.id) ? data.id : "EnemyMapFlag";
        gameObject.name = "EnemyMapFlag" + etap + id;
        location = _DataLocation.ListLocation.Map;
        locationBattle = data.location;
        if (data.randomLocation)
        {
            // Random.Range with ints excludes the upper bound, so this picks one of Battle1 to
            // Battle16.
            locationBattle = (_DataLocation.ListLocation)System.Enum.Parse(typeof(_DataLocation.ListLocation), "Battle" + UnityEngine.Random.Range(1, 17));
        }

        if (data.squad != null && data.squad.Length > 0)
        {
            Squad = new List<SquadOfEnemies.Content>(data.initiateSquad);

        }
        else
        {
            Squad = mArmy.Instance.RandomSquadOfEnemies;
        }

        // Each known warrior's powerKef comes from its level. The highest Power picks the texture,
        // and Gnoblin is used when no warrior is found.
        EntitiesDataBattle.WarriorTag strongestTag = EntitiesDataBattle.WarriorTag.Gnoblin;
        float maxPower = 0;
        foreach (var content in Squad)
        {
            var warrior = mArmy.GetWarrior(content.tag);
            if (warrior != null)
            {
                content.powerKef = mArmy.powerLevel[warrior.level];
                if (content.Power > maxPower) { maxPower = content.Power; strongestTag = content.tag; }
            }
        }

        flagRender.material.mainTexture = Resources.Load<Texture>("Textures/MapFlags/" + strongestTag);

        ApplySaveData();

        // Checks 50 saved slots for this stage. Each stored id destroys the first registered flag
        // with that Idd, which can be this flag.
        for (int i = 0; i < 50; ++i)
        {
            var beatenFlagId = BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.SquadNumber + etap + i, -1, true);
            if (beatenFlagId != -1)
            {
                for (int j = 0; j < lstFlags.Count; ++j)
                {
                    if (lstFlags[j] == null) continue;

                    if (lstFlags[j].Idd == beatenFlagId)
                    {
                        lstFlags[j].DestroyGameObject();
                        break;
                    }
                }
            }
        }
    }

    /// <summary> checks whether object is selected ilibd, clicked by mouse, touched on android phone and if so handles it accordingly</summary>
    public override bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false)
    {
        // Clearing the cave instance leaves the attack window with this flag as its only target.
        caveEntered.Instance = null;
        if (Manager.currentLocation == _DataLocation.ListLocation.Map)
        {
            Instance = this;
            myWin.Panel(_WindowPanel.Window.AttackEnemy, true);
        }

        return false;
    }

    /// <summary> called when cursor goes over / out of this game object </summary>
    public override void OnHoverPointer(bool _isOver)
    {
        isOver = _isOver;

        if (isOver)
        {
            // A string-based stop matches the string-based start of "Effect".
            StopCoroutine("Effect");

            speedRotateY = 100f;
            flagRender.material.SetColor("_TintColor", colorEffect[2]);
        }
        else
        {
            // Restarts the pulse from colorEffect[0], because the coroutine begins again with t at
            // 0.
            StartCoroutine("Effect");
            speedRotateY = 25f;
        }
    }

    void Update()
    {
        if (aura != null) aura.Rotate(0, speedRotateY * Time.smoothDeltaTime, 0, Space.Self);
    }

    internal void DestroyGameObject()
    {
        // Unity's overloaded null check is false once the object is destroyed, so a repeat call
        // does nothing.
        if(this != null)
        {
            lstFlags.Remove(this);
            Destroy(gameObject);
        }
    }
}
