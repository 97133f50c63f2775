/*
 * Spawns battle visual effects from prefabs stored under the Resources folder
 * "Prefabs/Battle/FX/". Each static FX value holds a prefab name, a lifetime, a rotation, an
 * offset and a duplicate flag. The FX-based CreateEffect overloads unpack these into the full
 * overload, which instantiates the prefab, renames and tags the instance, and then either parents
 * it or records it in tempListObjects. A positive lifetime schedules destruction and returns null,
 * while zero or a negative lifetime keeps the object alive and returns it as T. Reset destroys
 * every recorded object that still exists and starts an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public static class FXBattle
{
    /// <summary>
    /// Folder prefix that prefabEffect joins directly to the prefab name, so the trailing slash is
    /// required.
    /// </summary>
    private static readonly string pathResourcesFX = "Prefabs/Battle/FX/";

    /// <summary>
    /// A 270-degree turn about X; Wait, Defence, Rabid, Fortificate and Fortified spawn with it
    /// instead of the identity rotation.
    /// </summary>
    public static readonly Quaternion rotationType1 = Quaternion.Euler(270f, 0f, 0f);
    public static readonly Quaternion rotationType0 = Quaternion.identity;

    /// <summary>
    /// The second argument is the lifetime in seconds. A positive value destroys the effect after
    /// that many seconds, and CreateEffect then returns null. Zero or a negative value, as with
    /// FrostBolt at -1.5, leaves the object alive and returns it to the caller.
    /// </summary>
    public static readonly FX Evasion = new FX("FX_Evade", 2f);
    public static readonly FX Heal = new FX("FX_Heal", 4f);
    public static readonly FX HitCritical = new FX("FX_Critical", 1.5f);
    public static readonly FX Hit = new FX("FX_Hit", 1.5f);
    /// <summary>
    /// The offset is added to the world position after spawning, so an effect created at (5, 0, 5)
    /// ends up at (5, 10, 5).
    /// </summary>
    public static readonly FX Wait = new FX("FX_Wait", 3f, rotationType1, new Vector3(0f, 10f, 0f));
    public static readonly FX Defence = new FX("FX_Defence", 3f, rotationType1, new Vector3(0f, 10f, 0f));
    public static readonly FX EggBroken = new FX("FX_EggBroken", 2f);
    public static readonly FX BattleCry = new FX("FX_BattleCry", 4f);
    public static readonly FX Rabid = new FX("FX_Rabid", 3f, rotationType1);
    public static readonly FX Vampiric = new FX("FX_Vampiric", 1.5f);
    public static readonly FX Decay = new FX("FX_Decay", 2.5f);
    public static readonly FX FragileMirror = new FX("FX_FragileMirror", 3f);
    public static readonly FX FireNova = new FX("FX_FireNova", 1.5f);
    public static readonly FX AnimalFear = new FX("FX_Fear", 2.5f);
    public static readonly FX Carnivore = new FX("FX_Teeth", 2.5f);
    public static readonly FX Disperse = new FX("FX_Disperse", 3f);
    public static readonly FX Hate = new FX("FX_Hate", 3f);
    public static readonly FX David = new FX("FX_Hate", 3f);
    public static readonly FX Goliath = new FX("FX_Hate", 3f);
    public static readonly FX Fortificate = new FX("FX_Fortificate", 3f, rotationType1);
    /// <summary>
    /// This is the only effect that forbids duplicates. Its lifetime is below 0.01, so when a
    /// parent is given it becomes a child named FX_Fortified, and the next CreateEffect call on
    /// that parent finds that child and returns null without spawning.
    /// </summary>
    public static readonly FX Fortified = new FX("FX_Fortified", -1f, rotationType1, false);
    public static readonly FX BattleWisdom = new FX("FX_Bleed", 1.5f);
    public static readonly FX IgnoreArmor = new FX("FX_IgnoreArmor", 3f);
    public static readonly FX Poison = new FX("FX_Poison", 3f);
    public static readonly FX DeadlyPoison = new FX("FX_DeadlyPoison", 3f);
    public static readonly FX FrostBolt = new FX("FX_FrostBolt", -1.5f);
    public static readonly FX FrostHit = new FX("FX_FrostHit", 1.5f);
    public static readonly FX Fire = new FX("FX_Fire", -1f);
    public static readonly FX Disappear = new FX("FX_Disappear", 5f);
    public static readonly FX Fireball = new FX("FX_FireballCH", -1.5f);
    public static readonly FX FireballHit = new FX("FX_FireballHitCH", 3f);
    public static readonly FX FireStorm = new FX("FX_FireStorm", -1.5f);
    public static readonly FX FireStormHit = new FX("FX_FireStormHit", 3f);
    public static readonly FX Blizzard = new FX("FX_Blizzard", 10f);
    public static readonly FX Lightning = new FX("FX_Lightning", -1.1f);
    public static readonly FX LightningHit = new FX("FX_Electricity", 6f);
    public static readonly FX Charge = new FX("FX_Charge", 3f);
    public static readonly FX DisruptionHit = new FX("FX_DisruptHit", 1.5f);
    public static readonly FX Shielder = new FX("FX_Shielder", 3f);
    public static readonly FX Curse = new FX("FX_Curse", 3f);
    public static readonly FX Berserk = new FX("FX_Berserk", 4f);
    public static readonly FX StoneSkin = new FX("FX_StoneSkin2", 4f);
    public static readonly FX Breed = new FX("FX_Breed", 3f);
    public static readonly FX BattleRush = new FX("FX_Berserk", 4f);
    public static readonly FX AlterSpeed = new FX("FX_AlterSpeed", 2.5f);

    /// <summary>
    /// A struct, so every field or argument holding an FX carries its own copy of the five values.
    /// </summary>
    public struct FX
    {
        public string name;
        public float time;
        public Quaternion rotation;
        public Vector3 offset;
        public bool allowDuplicate;

        /// <summary>
        /// The only constructor that takes allowDuplicate; the other three always set it to true.
        /// </summary>
        public FX(string _name, float _time, Quaternion _rotation, bool _allowDuplicate)
        {
            allowDuplicate = _allowDuplicate;
            name = _name;
            time = _time;
            rotation = _rotation;
            offset = Vector3.zero;
        }
        public FX(string _name, float _time)
        {
            allowDuplicate = true;
            name = _name;
            time = _time;
            rotation = Quaternion.identity;
            offset = Vector3.zero;
        }
        public FX(string _name, float _time, Quaternion _rotation)
        {
            allowDuplicate = true;
            name = _name;
            time = _time;
            rotation = _rotation;
            offset = Vector3.zero;
        }
        public FX(string _name, float _time, Quaternion _rotation, Vector3 _offset)
        {
            allowDuplicate = true;
            name = _name;
            time = _time;
            rotation = _rotation;
            offset = _offset;
        }
    }

    public static T CreateEffect<T>(FX effect, Vector3 position) where T : class
    {
        return CreateEffect<T>(effect.name, effect.time, position, null, effect.rotation, effect.offset, effect.allowDuplicate);
    }
    /// <summary>
    /// Spawns with no parent and discards the result, using Object as the type argument.
    /// </summary>
    public static void CreateEffect(FX effect, Vector3 position)
    {
        CreateEffect<UnityEngine.Object>(effect.name, effect.time, position, null, effect.rotation, effect.offset, effect.allowDuplicate);
        
    }
    /// <summary>
    /// Spawns at the parent's position and can attach the effect to it. This is the only overload
    /// able to parent or skip a duplicate, and toParent is dereferenced at once, so it cannot be
    /// null.
    /// </summary>
    public static T CreateEffect<T>(FX effect, Transform toParent) where T : class
    {
        return CreateEffect<T>(effect.name, effect.time, toParent.position, toParent, effect.rotation, effect.offset, effect.allowDuplicate);
    }
    /// <summary>
    /// Receives every spawned effect that was not parented, including those already scheduled for
    /// destruction.
    /// </summary>
    public static List<GameObject> tempListObjects = new List<GameObject>();
    public static void Reset()
    {
        foreach (GameObject o in tempListObjects)
        {
            // Effects that have already destroyed themselves compare equal to null here and are
            // skipped.
            if (o != null)
            {
                GameObject.Destroy(o);
            }
        }
        // Replaces the list instead of clearing it, so a reference taken from the old field keeps
        // the old contents.
        tempListObjects = new List<GameObject>();
    }
    public static T CreateEffect<T>(string name, float time, Vector3 position, Transform toParent, Quaternion rotation, Vector3 offset, bool allowDuplicate) where T : class
    {
        // The duplicate check runs only when a parent is given. It searches for a child with
        // exactly this name, which works because the instance is renamed below.
        if (allowDuplicate == false)
        {
            if (toParent != null)
            {
                if (toParent.FindChild(name) != null)
                    return null;
            }
        }

        // The prefab is loaded from Resources on every call.
        GameObject eff = Object.Instantiate(prefabEffect(name), position, rotation) as GameObject;
        // Renaming drops Unity's "(Clone)" suffix, so the name matches the one the duplicate check
        // looks for.
        eff.name = name;
        eff.tag = "Delete";

        Transform effT = eff.transform;
        // An effect is attached only when its lifetime is below 0.01 and a parent exists. Setting
        // localPosition to zero snaps it onto the parent's origin. Every other effect is tracked
        // in tempListObjects for Reset.
        if (time < 0.01f && toParent != null)
        {
            effT.parent = toParent;
            effT.localPosition = Vector3.zero;
        }else
        {
            tempListObjects.Add(eff);
        }

        // The rotation is set again after parenting, and the offset is applied in world space on
        // top of either the parent's origin or the spawn position.
        effT.rotation = rotation;
        effT.position = effT.position + offset;
        // Timed effects return null even when the caller asked for a T.
        if (time > 0)
        {
            GameObject.Destroy(eff, time);
            return null;
        }else
        {
            // The `as` cast gives null when the instance is not a T.
            return eff as T;
        }
    }

    /// <summary>
    /// Loads the prefab by joining the folder prefix and the name.
    /// </summary>
    public static Object prefabEffect(string name)
    {
        return Resources.Load(pathResourcesFX + name);
    }
}
