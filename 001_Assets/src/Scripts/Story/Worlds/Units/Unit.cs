/*
 * Runs one creature stack on the battle grid. It derives effective speed, attack, defence, damage
 * and health from the base stats in main.attack and the list of hanging effects. It applies,
 * refreshes and caps those effects through the HangSkill coroutine, and ticks them down each turn
 * through NextTurn and RemoveOverdueHangingSkill. Incoming damage and healing go through ToDamage,
 * which updates health and count, shows numbers and may start Death. It animates attacks, grid
 * movement and death, and _AutoStep chooses an automatic action. InitiateData must run before
 * UpdateData for owned active skills to be recorded, and UpdateData must run before any other
 * member, since it sets currentUnit, skill flags, counts and health.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WarriorSkill = SkillsBattleUnits.WarriorSkill;
using hangedEffectSkill = EntitiesDataBattle.hangedEffectSkill;

public class Unit : MonoBehaviour
// Шаблон деталей юнита
{
    #region ConstPath
    /// <summary>
    /// Clip ids passed to myAnim.Play: PlayAttack uses Attack and Shoot, ToDamage uses Hit,
    /// MoveToPoint uses Walk and Idle, and Death uses Die.
    /// </summary>
    public const string AnimationHit = "Hit";
    public const string AnimationAttack = "Attack";
    public const string AnimationShooting = "Shoot";
    public const string AnimationMoved = "Walk";
    public const string AnimationIdle = "Idle";
    public const string AnimationDeath = "Die";
    public const string PathTextureCriticalDamage = "Textures/Spares/Dmg_Crit_back";
    public const string PathPrefabNumber = "Prefabs/Parts/Battle/numberDamage";
    public const string PathPrefabDeadCreature = "Prefabs/Parts/Battle/numberDeadCreature";
    public const string PathIconSkills = "Textures/WarriorSkills/";
    public const string PathIconPlayerSkills = "Textures/pSkills/";
    /// <summary>
    /// StartCoroutine is called with this string in ToDamage, so it must match the name of the
    /// private Death coroutine exactly; renaming Death alone would silently stop units from dying
    /// visually.
    /// </summary>
    public const string MethodDeath = "Death";
    public const string MethodAttack = "Attack";
    #endregion

    /// <summary>
    /// Used by position rather than by name: ToActiveSkill plays entries 0 and 1 for Disruption and
    /// entry 2 for GCD_1, and PlayAttack toggles emission on entry 0 for FireBreath, so units with
    /// those skills need at least that many entries assigned.
    /// </summary>
    [SerializeField]
    private ParticleSystem[] effects;

    public bool DisruptActivated;
    [SerializeField]
    private wNumber labelCountCreature;
    /// <summary>
    /// Creatures added by Breed on top of main.currentCount; the currentCountCreatures setter takes
    /// losses from this pool first, and UpdateData resets it to 0.
    /// </summary>
    [NonSerialized]
    public int tempCountCreatures;

    /// <summary>
    /// Skills whose use costs the unit its turn; InitiateData marks them in activeSkill, and
    /// UpdateData copies the ones a unit owns into availableActivedSkill.
    /// </summary>
    private static readonly WarriorSkill[] ActiveSkills = {
        WarriorSkill.Egg, WarriorSkill.Breed, WarriorSkill.ThrowAx,
        WarriorSkill.Disruption, WarriorSkill.Charge,
        WarriorSkill.GCD_1, WarriorSkill.Fortificate
    };
    /// <summary>
    /// Indexed by (int)WarriorSkill, so every skill value used must be below 30 or the lookup
    /// throws; the table is static and shared by all units.
    /// </summary>
    private static bool[] activeSkill = new bool[30]; //What skills cost an active turn
    /// <summary>
    /// Static guard, so InitiateData fills the table only once per run no matter how many battles
    /// or units call it.
    /// </summary>
    public static bool isInitiate = false;

    /// <summary>
    /// Logs the hovered unit's name; the isOver argument is not read.
    /// </summary>
    public void OnHoverMouse(bool isOver)
    {
        ExDebug.Log(ExDebug.Color.khaki, "Is Over : " + name);
    }


    /// <summary>
    /// No bounds check: an index beyond the assigned effects throws.
    /// </summary>
    public void PlayEffect(int index)
    {
        effects[index].Play(true);
    }

    /// <summary>
    /// Order matters: ArcheryRoots returns 0 at once; AlterSpeed subtracts on enemies and adds on
    /// allies; allies add StoneSkin listValues[0]; enemies add FrostBolt value, then Blizzard
    /// multiplies. Example enemy with base 6, AlterSpeed 2, Blizzard 0.5: 6-2=4, 4*0.5=2. Each
    /// lookup finds only the latest matching entry.
    /// </summary>
    public int
        currentSpeed{ get{ //Current speed
            if (isHangingSkillEffect(WarriorSkill.ArcheryRoots))return 0;

            int result = main.attack.speed;
            int index;
            index = GetIndexHangingSkill(pSkills.pID.AlterSpeed);
            if (index > -1) result = isEnemy ? result - Mathf.RoundToInt(hangingEffectsSkills[index].value) : result + Mathf.RoundToInt(hangingEffectsSkills[index].value);


            if (!isEnemy)
            {
                index = GetIndexHangingSkill(pSkills.pID.StoneSkin);
                if (index > -1) result += Mathf.RoundToInt(hangingEffectsSkills[index].listValues[0]);
            }
            else
            {
                index = GetIndexHangingSkill(pSkills.pID.FrostBolt);
                if (index > -1) result += Mathf.RoundToInt(hangingEffectsSkills[index].value);

                index = GetIndexHangingSkill(pSkills.pID.Blizzard);
                if (index > -1) result = Mathf.RoundToInt(result*hangingEffectsSkills[index].value);
            }


            // Clamps, so a large slow cannot produce a negative speed that path or reach code
            // would misread.
            if (result < 0) result = 0;
            return result;
        }}
    public float
        currentLuck{ get{ //Current luck
            // Raw base luck; no hanging effect changes it.
            return main.attack.luck;
        }}
    public float
        currentAttack{ get{ //Current attack
            // Rabid is added before Howl multiplies, e.g. base 10, Rabid 2, Howl 1.5 gives
            // (10+2)*1.5=18.
            float value = main.attack.attack;

            int index = GetIndexHangingSkill(WarriorSkill.Rabid);
            if (index > -1)value += hangingEffectsSkills[index].value;

            index = GetIndexHangingSkill(WarriorSkill.Howl);
            if (index > -1)value *= hangingEffectsSkills[index].value;
            return value;
        }}
    /// <summary>
    /// Total creatures is the base count plus Breed's temporary ones. Raising the count goes only
    /// to main.currentCount, capped at startCount. Lowering it drains tempCountCreatures first and
    /// spills the rest into the base. Example: base 10, temp 3 (13), set to 8: delta -5, temp
    /// becomes -2, so base drops to 8 and temp to 0.
    /// </summary>
    public int currentCountCreatures
    {
        get { return main.currentCount + tempCountCreatures; }
        set
        {//Базовое кол-во + временное кол-во говорит о правильном кол-во существ в ячейке.
            // Delta is taken against the combined getter before anything changes, e.g. base 11,
            // start 12, temp 0, set 14 gives delta 3, base 14, then capped back to 12.
            int delta = value - currentCountCreatures;
            if (delta > 0)
            {
                main.currentCount += delta;
                if (main.currentCount > main.startCount) main.currentCount = main.startCount;
            }
            else if (tempCountCreatures > 0)
            {
                tempCountCreatures += delta;
                if (tempCountCreatures < 0)
                {
                    main.currentCount += tempCountCreatures;
                    tempCountCreatures = 0;
                    if (main.currentCount < 1) main.currentCount = 0;
                }
            }
            else
            {
                main.currentCount += delta;
                if (main.currentCount < 1) main.currentCount = 0;
            }
        }
    }
    
    public float
        currentDefense{ get{ //Current defence
            float value = main.attack.defence;

            // Every ally that has GreaterProtect adds its addDefence bonus, so several such allies
            // stack.
            List<Unit> alliesSupport = ExUnitBattle.AlliesWithSkill(currentUnit, WarriorSkill.GreaterProtect);
            foreach (var ally in alliesSupport)
            {
                value += ally.dataSkills._greaterProtect.addDefence;
            }//Protect allies

            alliesSupport.Clear();
            // Neighbours with Protector lend their own base defence, not their effect-boosted
            // defence.
            List<Unit> neighbors = ExUnitBattle.NeighborsWithSkill(currentUnit, WarriorSkill.Protector, isEnemy);
            foreach (var ally in neighbors)//Defend the neighbors
            {
                value += ally.main.attack.defence;
            }
            neighbors.Clear();
            // Unlike the index lookups, this loop visits every entry, so appended duplicates of
            // Disruption, Fortificate or AddDefence all add up.
            foreach (var skill in hangingEffectsSkills)
            {
                if (skill.skillWarrior == WarriorSkill.Disruption||
                        skill.skillWarrior == WarriorSkill.Fortificate||
                        skill.skillWarrior== WarriorSkill.AddDefence) value +=skill.value;
                
            }

            // Player-side only: BattleRush and Berserk multiply by listValues[1], then StoneSkin
            // adds after the multipliers, so that bonus is not scaled.
            if (!isEnemy)
            {
               int index = GetIndexHangingSkill(pSkills.pID.BattleRush);
                if (index > -1) value *= hangingEffectsSkills[index].listValues[1];
                 index = GetIndexHangingSkill(pSkills.pID.Berserk);
                if (index > -1) value *= hangingEffectsSkills[index].listValues[1];


                index = GetIndexHangingSkill(pSkills.pID.StoneSkin);
                if (index > -1) value += Mathf.RoundToInt(hangingEffectsSkills[index].listValues[1]);
            }

            return value;
        }}
    /// <summary>
    /// Pool of the whole stack: the wounded top creature plus full health for the rest, e.g. 5
    /// creatures, 20 each, top at 7 gives 7+4*20=87.
    /// </summary>
    public float Health//Current health
    {
        get {return  currentHealth + (currentCountCreatures-1)*(healthCreature);}
    }

    public float currentHealth
    {
        get { return main.currentHealth; } 
        set { main.currentHealth = value; }
    }

    /// <summary>
    /// Per-creature maximum used by healing and damage calculation; every BattleCry entry adds its
    /// value, and BattleCry is always appended rather than replaced.
    /// </summary>
    public float healthCreature{
        get
        {
            float result = main.attack.health;
            foreach (var skill in hangingEffectsSkills )if(skill.skillWarrior ==WarriorSkill.BattleCry)result += skill.value;
            return result ;
        }
    }

    /// <summary>
    /// Returns {min, max}. Berserk and BattleRush multiply both ends; Curse then pins max to min,
    /// and Charge pins min to max. With both Curse and Charge, Curse runs first, so both ends end
    /// at the minimum. Example: 4..10 with Berserk 1.5 is 6..15, and Curse makes it 6..6.
    /// </summary>
    public float[] currentValuesDamage(){
        float[] val = {main.attack.minDamage,main.attack.maxDamage};

        int index = GetIndexHangingSkill(pSkills.pID.Berserk);
        if (index > -1)
        {
            val[0] *= hangingEffectsSkills[index].value;
            val[1] *= hangingEffectsSkills[index].value;
        }

         index = GetIndexHangingSkill(pSkills.pID.BattleRush);
        if (index > -1)
        {
            val[0] *= hangingEffectsSkills[index].value;
            val[1] *= hangingEffectsSkills[index].value;
        }

        if (isHangingSkillEffect(WarriorSkill.Curse))
        {
            val[1] = val[0];
        }
        if (isHangingSkillEffect(WarriorSkill.Charge))
        {
            val[0] = val[1];
        }

       return val;
    }
    
    /// <summary>
    /// Groups the active entries by hangedEffectSkill.Equals into infoHangingEffectSkill records,
    /// counting repeats and keeping the copy with the most turns left. Inactive entries, such as a
    /// FragileMirror waiting to recharge, are left out. HangSkill uses this grouped count to
    /// enforce its limit of six.
    /// </summary>
    public List<EntitiesDataBattle.infoHangingEffectSkill> contentHangingEffectsSkills
    {
        get
        {
            List<EntitiesDataBattle.infoHangingEffectSkill> list = new List<EntitiesDataBattle.infoHangingEffectSkill>();

            int count = hangingEffectsSkills.Count;
            for (int i = 0; i < count; i++)
            {
                if (!hangingEffectsSkills[i].active)continue;

                bool inList = false;
                foreach (var hang in list)
                {
                    if (hang.effect.Equals(hangingEffectsSkills[i]))
                    {
                        inList = true;
                        hang.count++;
                        if (hang.effect.balanceTurns<hangingEffectsSkills[i].balanceTurns)
                        {
                               hang.effect = hangingEffectsSkills[i];
                        }
                        break;
                    }
                }

                if (inList) continue;
                list.Add(new EntitiesDataBattle.infoHangingEffectSkill(hangingEffectsSkills[i]));

            }
            return list;
        }
    }
    //Имеет ли текущий юнит наложеный скилл?
    public bool isHangingSkillEffect(pSkills.pID skill)
    {
        return GetIndexHangingSkill(skill)>-1;
    }//Магический
    /// <summary>
    /// The lookup overloads walk the list from the end, so they report the most recently added
    /// matching entry, and the stat getters read only that one.
    /// </summary>
    public bool isHangingSkillEffect(WarriorSkill skill)
    {
        return GetIndexHangingSkill(skill) > -1;
    }
    /// <summary>
    /// The index is pre-decremented inside the test, so the loop covers Count-1 down to 0 and
    /// returns -1 on an empty list.
    /// </summary>
    public int GetIndexHangingSkill(pSkills.pID skill){

        for (int i = hangingEffectsSkills.Count; i > 0; )
            if (hangingEffectsSkills[--i].skillPlayer==skill)return i;
        return -1;
    }
    public int GetIndexHangingSkill(WarriorSkill skill)
    {

        for (int i = hangingEffectsSkills.Count; i > 0; )
            if (hangingEffectsSkills[--i].skillWarrior == skill) return i;
        return -1;
    }

    /// <summary>
    /// Shortcuts that run the HangSkill coroutine on this unit with initiateUnit null and duration
    /// 1 and value 1 unless given. The effect lands on this unit unless FragileMirror redirects it.
    /// </summary>
    public void HangSkill(WarriorSkill skill) {StartCoroutine(HangSkill(new hangedEffectSkill(skill,1,1),null));}

    public void HangSkill(WarriorSkill skill, float value){StartCoroutine(HangSkill(new hangedEffectSkill(skill,1,value),null));}

    public void HangSkill(WarriorSkill skill,float value, int period){StartCoroutine(HangSkill(new hangedEffectSkill(skill,period,value),null));}

    public void HangSkill(pSkills.pID skillPlayer, float value,int period){StartCoroutine(HangSkill(new hangedEffectSkill(skillPlayer, period, value),null));}

    public void HangSkill(pSkills.pID skillPlayer, int period, params float[] values) { StartCoroutine(HangSkill(new hangedEffectSkill(skillPlayer, period, values), null)); }

    /// <summary>
    /// Decides which effects FragileMirror may reflect: true if either the warrior skill or the
    /// player skill is in its list, so an entry that carries only a player skill is checked by the
    /// second switch.
    /// </summary>
    public static bool isMagicEffect( WarriorSkill skillWarrior, pSkills.pID skillPlayer)
    {
        switch (skillWarrior)
        {
            case WarriorSkill.ThrowAx: 
            case WarriorSkill.AnimalFear:
            case WarriorSkill.Howl:
            case WarriorSkill.Rabid:
            case WarriorSkill.Curse:
                return true;
        }

        switch (skillPlayer){
            case pSkills.pID.Lightning:
            case pSkills.pID.FrostBolt:
            case pSkills.pID.Poison:
            case pSkills.pID.DeadlyPoison:
            case pSkills.pID.Decay:
            case pSkills.pID.AlterSpeed:
                return true;
        }
        return false;
    }
    /// <summary>
    /// Applies an effect in three stages. The optional mirror redirect picks a new victim.
    /// Per-skill handling then plays effects, may deal immediate damage, and may end early without
    /// storing anything. Finally the effect is stored on the victim by replacing an existing entry
    /// or appending under a six-group limit. victim starts as currentUnit, so untargeted effects
    /// land on this unit.
    /// </summary>
    public IEnumerator HangSkill(hangedEffectSkill hang, Unit initiateUnit = null)
    {
        if (isDead)yield break;
        bool updateskill = true;
        Unit victim=currentUnit;
        Unit newVictim = null;
        // Reflection needs the skill, its data enabled, a magical effect and an active mirror
        // entry. The entry then goes inactive for the mirror period, and RemoveOverdueHangingSkill
        // reactivates it because UpdateData marks it constantly.
        if (isSkill(WarriorSkill.FragileMirror)&&dataSkills._fragileMirror.isEffect && isMagicEffect(hang.skillWarrior,hang.skillPlayer))
        {
            int index = GetIndexHangingSkill(WarriorSkill.FragileMirror);

            if (index > -1 && hangingEffectsSkills[index].active)
            {
                SoundManager.StartSound(91);
                ExUnitBattle.CreateEffect(currentUnit, FXBattle.FragileMirror);
                newVictim = ExUnitBattle.randomEnemy(currentUnit);
                hangingEffectsSkills[index].balanceTurns = dataSkills._fragileMirror.period;
                hangingEffectsSkills[index].active = false;
            }//Зеркало выключено на n - ное кол-во ходов.

        }

        // Only some cases honour newVictim; Berserk, BattleRush, StoneSkin and Bleed always stay
        // on this unit.
        if (hang.skillPlayer != pSkills.pID.None)switch (hang.skillPlayer)
        {
                 
                case pSkills.pID.Berserk:
                    SoundManager.StartSound(121);
                    ExUnitBattle.CreateEffect(currentUnit, FXBattle.Berserk);
                    break;

                case pSkills.pID.AlterSpeed:
                    if (newVictim != null) victim = newVictim;
                    ExUnitBattle.CreateEffect(victim, FXBattle.AlterSpeed);
                    break;

                case pSkills.pID.BattleRush:
                    break;

                case pSkills.pID.StoneSkin:
                    SoundManager.StartSound(118);
                    break;
                // Immediate hit of Health*value, a share of the whole stack, e.g. Health 87 with
                // value 0.1 feeds 8.7 to GetSkillDamage. The effect is then stored, so NextTurn
                // repeats the hit on enemies.
                case pSkills.pID.Bleed:
                    ExUnitBattle.CreateEffect(currentUnit, FXBattle.BattleWisdom);
                        EntitiesDataBattle.DataDamage noSpecialDamage =  ExUnitBattle.GetSkillDamage(currentUnit, Health * hang.value, hang.skillPlayer.ToString());
                        ToDamage(noSpecialDamage);
                    break;
                // Both poisons hit once with raw damage at once and are then stored so
                // RemoveOverdueHangingSkill ticks them each turn.
                case pSkills.pID.DeadlyPoison:
                    if(newVictim!=null)victim =newVictim;
                    ExUnitBattle.CreateEffect(victim, FXBattle.DeadlyPoison); victim.ToDamage(hang.value); 
                    break;
                case pSkills.pID.Poison:
                    if (newVictim != null) victim = newVictim; 
                    ExUnitBattle.CreateEffect(victim, FXBattle.Poison); victim.ToDamage(hang.value);
                    break;
                // The target transform is captured before the delay. The bolt flies from above the
                // hero's cast point to the first target, then on to the reflected victim if any.
                // Damage falls on whoever ends as victim, and the coroutine stops without storing
                // the effect.
                case pSkills.pID.Lightning:
                    IBullet bullet; Transform lightningTarget = victim.targetBullet;
                    yield return new WaitForSeconds(0.4f);

                    bullet = FXBattle.CreateEffect<GameObject>(FXBattle.Lightning, HeroBattle.positionCastEffect.OffsetY(100)).GetInterface<IBullet>();
                    yield return StartCoroutine( bullet.Run(lightningTarget, 600));

                    if (newVictim != null)
                    {
                        victim = newVictim;
                        lightningTarget = newVictim.targetBullet;
                        yield return StartCoroutine(bullet.Run(lightningTarget, 600));
                    }//Поражение магической стрелой New Victim;

                    SoundManager.StartSound(106, false);
                    bullet.Delete();
                    yield return null;
                    EntitiesDataBattle.DataDamage damLightning = ExUnitBattle.GetSkillDamage(victim, hang.value, hang.skillPlayer.ToString());
                    damLightning.magicName = "Lightning";

                    ExUnitBattle.CreateEffect(victim, FXBattle.LightningHit);
                    victim.ToDamage(damLightning);
                    yield break;

                // Same flight as Lightning, then a slow check. Random.value above listValues[1]
                // ends it, so listValues[1] is the chance to slow, e.g. 0.3 keeps the effect about
                // 30% of the time. On success value becomes listValues[2], which currentSpeed adds
                // for enemies. listValues needs at least three entries.
                case pSkills.pID.FrostBolt:
                    SoundManager.StartSound(107);
                    Transform frostBoltTarget = victim.targetBullet;
                    yield return new WaitForSeconds(0.6f);

                    bullet = FXBattle.CreateEffect<GameObject>(FXBattle.FrostBolt, HeroBattle.positionCastEffect).GetInterface<IBullet>();
                    yield return StartCoroutine(bullet.Run(frostBoltTarget, 100));

                    if (newVictim != null)
                    {
                        victim = newVictim;
                        frostBoltTarget = newVictim.targetBullet;
                        yield return StartCoroutine(bullet.Run(frostBoltTarget, 100));
                    }
                    SoundManager.StartSound(108,false);
                    bullet.Delete();
                    yield return null;
                    EntitiesDataBattle.DataDamage damFrostBolt = ExUnitBattle.GetSkillDamage(victim, hang.value, hang.skillPlayer.ToString());
                    damFrostBolt.magicName = "FrostBolt";
                    ExUnitBattle.CreateEffect(victim, FXBattle.FrostHit);
                    victim.ToDamage(damFrostBolt);
                    if (victim.isDead)yield break;
                    if (UnityEngine.Random.value > hang.listValues[1]) yield break;
                    hang.value = hang.listValues[2];
                    break;
                // Damage is a share of the victim's whole-stack Health, and nothing is stored.
                case pSkills.pID.Decay:
                    if (newVictim != null) victim = newVictim;
                    SoundManager.StartSound(112);
                    ExUnitBattle.CreateEffect(victim, FXBattle.Decay);
                    yield return null;
                    EntitiesDataBattle.DataDamage noMagicDamage = ExUnitBattle.GetSkillDamage(victim, victim.Health * hang.value, hang.skillPlayer.ToString());
                    victim.ToDamage(noMagicDamage);
                    yield break;
            }

        if (hang.skillWarrior !=WarriorSkill.None)switch (hang.skillWarrior)
        {
                case WarriorSkill.FragileMirror:
                    break;
                case WarriorSkill.Archer:
                    break;
                case WarriorSkill.Rabid:
                    SoundManager.StartSound(82);
                    if (newVictim != null) victim = newVictim;
                    hang.effect = ExUnitBattle.CreateEffect<GameObject>(victim, FXBattle.Rabid);
                    break;
                case WarriorSkill.Howl:
                    SoundManager.StartSound(85);
                    if (newVictim != null) victim = newVictim;
                    break;
                // Victims below level 4 take value times one creature's health after two seconds,
                // e.g. 2*20=40, applied directly without GetSkillDamage, and nothing is stored.
                // Stronger victims keep the stored Curse, which pins their damage to the minimum.
                case WarriorSkill.Curse:
                    if (newVictim != null) victim = newVictim;
                    int levelVictim = victim.main.level;
                    SoundManager.StartSound(92);
                    if (levelVictim < 4)
                    {
                        yield return new WaitForSeconds(2);
                        float damageHealth = hang.value*victim.healthCreature;
                        EntitiesDataBattle.DataDamage infoDamage = new EntitiesDataBattle.DataDamage(damageHealth);
                        infoDamage.CalculateApplyDamage(victim.currentHealth, victim.healthCreature, victim.currentCountCreatures);
                        infoDamage.HitEffect = FXBattle.Curse;
                        victim.ToDamage(infoDamage);
                        yield break;
                    }
                    break;
                // Needs initiateUnit set to the thrower, as ToActiveSkill passes it. The thrower
                // turns, plays its throw clip, waits its firing delay and launches a bullet that
                // flies on to the reflected victim if any. The victim takes the damage and gets
                // ArcheryRoots, which zeroes its speed for that effect's duration.
                case WarriorSkill.ThrowAx:

                        Transform target = victim.targetBullet;
                        yield return StartCoroutine(initiateUnit.ToRotate(target.position, initiateUnit.main.settings.speedRotate));

                        initiateUnit.myAnim.Play("ThrowAx");
                        yield return new WaitForSeconds(initiateUnit.main.settings.delayFiring);
                        IBullet bullet = Creator.InstantiateGetInterface<IBullet>(initiateUnit.prefabBullet, initiateUnit.pointShooting.position);
                        yield return StartCoroutine(bullet.Run(target
                            , initiateUnit.main.settings.speedBullet));
                    if (newVictim != null)
                    {
                        victim = newVictim;
                        target = newVictim.targetBullet;
                        yield return StartCoroutine(bullet.Run(target
                            , initiateUnit.main.settings.speedBullet));
                    }

                    bullet.Delete();
                        EntitiesDataBattle.DataDamage damage = ExUnitBattle.GetDataDamage(initiateUnit, victim, hang.value, false, true,1);
                        damage.magicName = "ThrowAx";
                        victim.ToDamage(damage);
                        victim.HangSkill(WarriorSkill.ArcheryRoots);
                    yield break;
                case WarriorSkill.AnimalFear:
                    SoundManager.StartSound(79);
                    if (newVictim != null) victim = newVictim;
                    ExUnitBattle.CreateEffect(victim, FXBattle.AnimalFear);
                    // The scared victim is moved immediately through MoveToPoint, and the fear
                    // itself is not stored.
                    yield return StartCoroutine(victim.MoveToPoint(ExUnitBattle.FindRandomMovePoint(victim,2)));
                    yield break;
                // updateskill false means each cast is appended, so defence bonuses stack in
                // currentDefense; the visual is created only once per hang object.
                case WarriorSkill.Fortificate:
                    SoundManager.StartSound(97);
                    updateskill = false;
                    if (hang.effect ==null)
                    hang.effect = ExUnitBattle.CreateEffect<GameObject>(victim, FXBattle.Fortified);
                    break;
                case WarriorSkill.Disruption:
                    updateskill = false;
                    ExUnitBattle.CreateEffect(victim, FXBattle.DisruptionHit);
                    break;
                case WarriorSkill.BattleCry:
                    updateskill = false;

                    break;
                case WarriorSkill.AddDefence:
                    break;
                case WarriorSkill.Charge:
                    break;

                case WarriorSkill.ArcheryRoots:
                    break;
        }

        // Immediate damage above may have killed the victim, and then nothing is stored on it.
        if (victim.isDead) yield break;

        if (updateskill)
        {
            // Refresh path: an existing entry of the same skill is overwritten in place, resetting
            // its duration and value, so repeated casts do not pile up.
            int index = hang.skillPlayer != pSkills.pID.None ?
                     victim.GetIndexHangingSkill(hang.skillPlayer) :
                     victim.GetIndexHangingSkill(hang.skillWarrior);

            if (index > -1)
            {
                victim.hangingEffectsSkills[index] = hang;
                yield break;
            }//Если уже есть, то обновляем
        }
        
        // Limit of six: when the raw list and the grouped view both reach six, every entry equal
        // to the first group is removed. That group is the oldest active kind, since grouping
        // follows list order.
        if (victim.hangingEffectsSkills.Count>=6)
        {
            List<EntitiesDataBattle.infoHangingEffectSkill> list = victim.contentHangingEffectsSkills;
            if (list.Count >= 6)
            {
                hangedEffectSkill removeEffect = list[0].effect;
                
                 victim.hangingEffectsSkills
                   .RemoveAll(x => x.Equals(removeEffect));
            }
        }

        victim.hangingEffectsSkills.Add(hang);
        ExDebug.Log(ExDebug.Color.khaki,  "Hang Skill: " + hang.skillWarrior + " value: " + hang.value + " end turn: " + hang.countTurns +" : "+hang.skillPlayer 
            + ".... " + victim.hangingEffectsSkills.Count + " victim name: " + victim.name);
        
    }

	/// <summary>
	/// Tries owned active skills in fixed priority and starts the first that passes. Egg needs its
	/// cooldown turn and a coin flip, Disruption fires if not yet used, GCD_1 needs a shared
	/// counter, and the rest need a random roll. Returns true only when ToActiveSkill was started,
	/// and that coroutine later calls NextStep.
	/// </summary>
	public bool AutoSelectActiveSkill(bool randomChance)
	{
	    if (availableActivedSkill.Count < 1) return false;
	    // Random.Range with ints excludes the upper bound, so Range(0, chance) < 1 succeeds 1 in 6
	    // with randomChance and 1 in 3 without.
	    int chance = randomChance ? 6 : 3;
		WarriorSkill skill = WarriorSkill.None;
	    if (isSkill(WarriorSkill.Egg) && worldBattle.numberTurn >= dataSkills._egg.periodCoolDown && UnityEngine.Random.Range(0,2) < 1)
	    {
	        skill = WarriorSkill.Egg;
	    }//Откладывание яйцо каждые n - ходов.
        else if (isSkill(WarriorSkill.Disruption) && !activatedSkill[(int)WarriorSkill.Disruption])
	    {
	        skill = WarriorSkill.Disruption;
	    }
        else if (isSkill(WarriorSkill.GCD_1) && worldBattle.GCDCounter > 0 &&  UnityEngine.Random.Range(0, chance) < 1)
        {
            skill = WarriorSkill.GCD_1;
        }
        else if (isSkill(WarriorSkill.ThrowAx)  && UnityEngine.Random.Range(0, chance) < 1)
		{
			skill = WarriorSkill.ThrowAx;
		}
		else if (isSkill(WarriorSkill.Charge) &&  UnityEngine.Random.Range(0, chance) < 1)
		{
			skill = WarriorSkill.Charge;
		}
	    else if (isSkill(WarriorSkill.Fortificate)&&  UnityEngine.Random.Range(0, chance) < 1)
	    {
	        skill = WarriorSkill.Fortificate;
	    }
	    else if (isSkill(WarriorSkill.Breed)&& UnityEngine.Random.Range(0, chance) < 1)
	    {
	        skill = WarriorSkill.Breed;
	    }

        if (skill!=WarriorSkill.None)
	    {
	        StartCoroutine(ToActiveSkill(skill));
	        return true;
	    }
        return false;
	}

	/// <summary>
	/// Blocks battle input, runs the skill, waits one second and hands the turn on with NextStep.
	/// The early exits for Egg cooldown and repeated Disruption clear isBlockActions and return
	/// without NextStep.
	/// </summary>
	public IEnumerator ToActiveSkill(WarriorSkill skill)
	{
		 Debug.LogWarning("Применить активный скилл: " + skill);
		worldBattle.isBlockActions = true;
		myAnim.Play("Cast");
		switch (skill)
		{
			case WarriorSkill.Egg:
			    if (dataSkills._egg.periodCoolDown > worldBattle.numberTurn)
			    {
			        worldBattle.isBlockActions = false; yield break;
			    }

                // If no free neighbour cell exists, no egg is laid and the cooldown is not
                // consumed.
                int point = MathBattle.RandomNeighborFreePoint(currentUnit);
                if (point > -1)
                {
                    SoundManager.StartSound(104);
                    dataSkills._egg.periodCoolDown = worldBattle.numberTurn + dataSkills._egg.cooldown;
                    // Egg size follows the stack, e.g. 10 creatures with part 0.3 gives
                    // round(3)+1=4.
                    int countEgg = Mathf.RoundToInt(currentCountCreatures*dataSkills._egg.part) + 1;

                    // The egg's stats are set before UpdateData so they become its starting
                    // values. isIgnore skips its statistics registration and its death animation.
                    Unit eggUnit = worldBattle.CreateUnit(DataBattle.Get("Egg"), point, true);
                    eggUnit.GetComponent<eBattleEgg>().Initiate(this.dataSkills._egg, worldBattle.numberTurn + dataSkills._egg.period, eggUnit);
                    eggUnit.main.attack.health = dataSkills._egg.health;
                    eggUnit.main.attack.defence = dataSkills._egg.defence;
                    eggUnit.isIgnore = true;
                    eggUnit.UpdateData(countEgg, isEnemy);                    
                }

				break;
			case WarriorSkill.Breed:
				SoundManager.StartSound(96);
				ExUnitBattle.CreateEffect(currentUnit, FXBattle.Breed);
			    // Extra creatures go to tempCountCreatures, so they are lost first and cannot
			    // raise main.currentCount beyond startCount.
			    int countCreateCreatures = dataSkills._breed.addCount(currentCountCreatures) + 1;

				tempCountCreatures += countCreateCreatures;
			    labelCountCreature.Apply(currentCountCreatures);
				break;
			case WarriorSkill.ThrowAx:
				Unit victim = ExUnitBattle.randomEnemy(currentUnit);
				float damage = dataSkills._throwAx.damage;
			    Debug.LogWarning("name  " + name + " activ " + WarriorSkill.ThrowAx);

				SoundManager.StartSound(133);
				yield return StartCoroutine(victim.HangSkill(new hangedEffectSkill(WarriorSkill.ThrowAx,1,damage),currentUnit));
				break;
			case WarriorSkill.Disruption:
				// activatedSkill is what both this case and AutoSelectActiveSkill read to refuse a
				// second Disruption.
				if (activatedSkill[(int)WarriorSkill.Disruption])
				{
					worldBattle.isBlockActions = false;
					yield break;
				}
				activatedSkill[(int)WarriorSkill.Disruption] = true;

			SoundManager.StartSound(66);
			effects[0].Play(true);
			effects[1].Play();

				break;
			// Hangs Charge on every ally, which makes their damage always roll the maximum while
			// it lasts.
			case WarriorSkill.Charge:
				SoundManager.StartSound(75);
				ExUnitBattle.CreateEffect(currentUnit, FXBattle.Charge);
				List<Unit> allies = ExUnitBattle.listAllies(currentUnit);
				foreach (var ally in allies)
				{
					ally.HangSkill(WarriorSkill.Charge);
				}
				break;

            case WarriorSkill.GCD_1:
                SoundManager.StartSound(67);
                effects[2].Play(true);
                if (worldBattle.GCDCounter > 0)
                {
                    worldBattle.GCDCounter--;
                }
            break;
			// Duration 1000 makes it last for the battle in practice; MoveToPoint removes it as
			// soon as the unit walks.
			case WarriorSkill.Fortificate:
				ExUnitBattle.CreateEffect(currentUnit, FXBattle.Fortificate);
				HangSkill(WarriorSkill.Fortificate, dataSkills._fortificate.addDefence, 1000);
				break;

            // Adds a quarter of the defence at cast time, e.g. 12 gives 3, for one turn. _AutoStep
            // uses this as its fallback action.
            case WarriorSkill.AddDefence:
				HangSkill(WarriorSkill.AddDefence, currentDefense*0.25f);
				SoundManager.StartSound(135);
				ExUnitBattle.CreateEffect(currentUnit, FXBattle.Defence);
				break;
        }

		yield return new WaitForSeconds(1);
		worldBattle.NextStep(false, gameObject.name + ": после использования активного скилла: " + skill);
	}

	/// <summary>
	/// Once per turn, every effect loses a turn. On enemies, Poison deals its value and
	/// DeadlyPoison grows as listValues[0]*(1+listValues[1]*WillPower*elapsed). Example: 10, 0.5,
	/// WillPower 2, one turn elapsed gives 10*(1+1)=20. Live entries are kept, expired ones
	/// cleared, and constantly entries reactivated and kept. The field is then replaced by the new
	/// list.
	/// </summary>
	public void RemoveOverdueHangingSkill()
	{
		int countSkill = hangingEffectsSkills.Count;
        List<hangedEffectSkill> list = new List<hangedEffectSkill>();
		for (int i = 0; i < countSkill; i++)
		{
		    hangingEffectsSkills[i].balanceTurns--;
		    if (isEnemy)
		    {
		        switch (hangingEffectsSkills[i].skillPlayer)
		        {
		            case pSkills.pID.Poison:
		                ExUnitBattle.CreateEffect(currentUnit, FXBattle.Poison);
                        ToDamage(hangingEffectsSkills[i].value);
                        break;
		            case pSkills.pID.DeadlyPoison:

		                 ExUnitBattle.CreateEffect(currentUnit,FXBattle.DeadlyPoison);
                        hangingEffectsSkills[i].value = hangingEffectsSkills[i].listValues[0] *
                            (1 + hangingEffectsSkills[i].listValues[1] * //0.5 50%
                            ExUnitBattle.heroEnemyAttack(currentUnit).WillPower * (hangingEffectsSkills[i].countTurns - hangingEffectsSkills[i].balanceTurns));
                        ToDamage(hangingEffectsSkills[i].value);
                        break;
		            default: break;
                }
		        // If poison kills the unit, the method returns at once and the list is not
		        // rebuilt.
		        if (isDead)return;
		    }
			if (hangingEffectsSkills[i].balanceTurns > 0)
			{				
                list.Add(hangingEffectsSkills[i]);
				continue;
			}
            hangingEffectsSkills[i].Clear();
            if (hangingEffectsSkills[i].constantly){ hangingEffectsSkills[i].active = true;  list.Add(hangingEffectsSkills[i]); continue;}

		}
        hangingEffectsSkills.Clear();
        hangingEffectsSkills = list;
	}

	/// <summary>
	/// Walks backwards so RemoveAt does not shift entries not yet visited, removing every entry of
	/// that skill.
	/// </summary>
	public void RemoveHangingSkillEffect(WarriorSkill skill)
	{
	    int i = hangingEffectsSkills.Count;
        while (i>0)
			if (hangingEffectsSkills[--i].skillWarrior == skill)
			{
                hangingEffectsSkills[i].Clear();

				hangingEffectsSkills.RemoveAt(i);
			}
	}

	/// <summary>
	/// Plays the tag's attack cry, then runs the full attack with the Shoot clip for ranged attacks
	/// or the Attack clip otherwise.
	/// </summary>
	public IEnumerator PlayAttack(Unit victim, EntitiesDataBattle.DataDamage damage, bool shoot = false)

	{/*Список звуков атаки юнита*/
		switch (main.tag)
		{
			case EntitiesDataBattle.WarriorTag.Defender:
				SoundManager.StartSound(61, false, SoundManager.SoundType.GameEvent, 0.5f);
				break;
			case EntitiesDataBattle.WarriorTag.Hunter:
				SoundManager.StartSound(63, false, SoundManager.SoundType.GameEvent);
				break;
			case EntitiesDataBattle.WarriorTag.Shaman:
			    SoundManager.StartSound(69, false, SoundManager.SoundType.GameEvent, 0.3f);
				break;
			case EntitiesDataBattle.WarriorTag.Jagular:
				SoundManager.StartSound(73, false, SoundManager.SoundType.GameEvent, 0.6f);
				break;
			case EntitiesDataBattle.WarriorTag.Leader:
				SoundManager.StartSound(76, false, SoundManager.SoundType.GameEvent, 0.3f);
				break;
			case EntitiesDataBattle.WarriorTag.AncientSnake:
				SoundManager.StartSound(80, false, SoundManager.SoundType.GameEvent, 0.3f);
				break;
			case EntitiesDataBattle.WarriorTag.Gnoblin:
				SoundManager.StartSound(83, false, SoundManager.SoundType.GameEvent, 0.6f);
				break;
			case EntitiesDataBattle.WarriorTag.Wolf:
				SoundManager.StartSound(86, false, SoundManager.SoundType.GameEvent);
				break;
			case EntitiesDataBattle.WarriorTag.Troll:
				SoundManager.StartSound(89, false, SoundManager.SoundType.GameEvent, 0.6f);
				break;
			case EntitiesDataBattle.WarriorTag.Witch:
				SoundManager.StartSound(93, false, SoundManager.SoundType.GameEvent, 0.6f);
				break;
                case EntitiesDataBattle.WarriorTag.Ogre:
                    SoundManager.StartSound(98, false, SoundManager.SoundType.GameEvent, 0.6f);
                    break;
                 case EntitiesDataBattle.WarriorTag.Velociraptor:
                    SoundManager.StartSound(99, false, SoundManager.SoundType.GameEvent, 0.6f);
                    break;
                  case EntitiesDataBattle.WarriorTag.Carnotaurus:
                    SoundManager.StartSound(102, false, SoundManager.SoundType.GameEvent, 0.6f);
                    break;
		}

	    yield return StartCoroutine(PlayAttack(victim, damage, shoot, shoot ? AnimationShooting : AnimationAttack));
	}
	/// <summary>
	/// Turns to the target and plays the clip. Splash and FireBreath targets are gathered before
	/// damage so the layout before any deaths is used. A shot waits for the bullet flight before
	/// the hit. Afterwards lifesteal, splash, fire breath and Carnivore each apply only while the
	/// attacker, and for Carnivore the victim, are still alive.
	/// </summary>
	public IEnumerator PlayAttack(Unit whovictim, EntitiesDataBattle.DataDamage dataDamage, bool shoot, string animationID)
	{
	    Transform targetBulletVictim = whovictim.targetBullet;
		yield return StartCoroutine(ToRotate(targetBulletVictim.position, main.settings.speedRotate));

		myAnim.Play(animationID);
		
		List<Unit> neighborsVictim = new List<Unit>();
		List<Unit> neighborsAttacker = new List<Unit>();

		if (isSkill(WarriorSkill.Splash))
		{
			yield return null;
			// Splash targets are the victim's neighbours, gathered through listNeighbors on the
			// victim.
			neighborsAttacker = ExUnitBattle.listNeighbors(whovictim);
		}

		if (isSkill(WarriorSkill.FireBreath))
		{
			yield return null;
			neighborsVictim = ExUnitBattle.listMutualNeighborsEnemy(currentUnit, whovictim);
		}

        if (shoot)
        {
            yield return new WaitForSeconds(main.settings.delayFiring);
            IBullet bullet = Creator.InstantiateGetInterface<IBullet>(prefabBullet, pointShooting.position);
            yield return StartCoroutine(bullet.Run(targetBulletVictim
                , main.settings.speedBullet));
            bullet.Delete();
            yield return null;
            whovictim.ToDamage(dataDamage);
        }
        else
        {
            // Melee hits land at 80% of the clip and the coroutine waits out the rest, e.g. a 1 s
            // clip hits at 0.8 s and ends at 1 s.
            float time = myAnim.clipLength;
            yield return new WaitForSeconds(time * 0.8f);
            whovictim.ToDamage(dataDamage);
            yield return new WaitForSeconds(time * 0.2f);
        }
        
		switch (main.tag)
		{
			case EntitiesDataBattle.WarriorTag.Hunter:
				SoundManager.StartSound(64, false, SoundManager.SoundType.GameEvent, 0.2f);
				break;
			case EntitiesDataBattle.WarriorTag.Shaman:
			    SoundManager.StartSound(68, false, SoundManager.SoundType.GameEvent);
				break;
			case EntitiesDataBattle.WarriorTag.Troll:
				SoundManager.StartSound(88, false, SoundManager.SoundType.GameEvent);
				break;
		}

        if (isDead)yield break;

        if (isSkill(WarriorSkill.BattleHungry))
        {//Vampiric
            yield return null;
            ExUnitBattle.CreateEffect(currentUnit, FXBattle.Vampiric);
            // Heals a share of the damage computed for the main hit, before the victim's defences
            // changed anything further.
            ToHealing(dataDamage.damage*dataSkills._battleHungry.value);
        }

        if (isSkill(WarriorSkill.Splash))
        {
            yield return null;
            if (neighborsAttacker.Count > 0)
            {
                float value = dataSkills._splash.value;
                foreach (var neighborVictim in neighborsAttacker)
                {
                    if (neighborVictim == null || neighborVictim.isDead)continue;
                    neighborVictim.ToDamage(ExUnitBattle.GetDataDamage(currentUnit, neighborVictim,value));
                }
                yield return null;
            }
        }
		
        if (isDead)yield break;

        if (isSkill(WarriorSkill.FireBreath))
		{
			yield return null;
			if (neighborsVictim.Count > 0)
			{
				effects[0].enableEmission = true;
				yield return new WaitForSeconds(0.5f);
				foreach (Unit victimNeighbor in neighborsVictim)
				{
                        if (victimNeighbor == null || victimNeighbor.isDead){ continue; }
				        victimNeighbor.ToDamage(ExUnitBattle.GetDataDamage(currentUnit, victimNeighbor));
				}
                yield return new WaitForSeconds(1);
				 effects[0].enableEmission = false;
			 }
		}

		if (whovictim.isDead || isDead)yield break;

		// Carnivore consumes the victim's wounded top creature: the attacker heals by its
		// remaining health and deals that same raw amount back.
		if (isSkill(WarriorSkill.Carnivore) &&
			whovictim.main.race == dataSkills._carnivore.race)
		{
			yield return new WaitForSeconds(0.5f);
			float thisHealth = whovictim.currentHealth;
			ToHealing(thisHealth);
			whovictim.ToDamage(thisHealth);
			ExUnitBattle.CreateEffect(whovictim, FXBattle.Carnivore);
			yield return null;
		}
		yield return null;
	}

	/// <summary>
	/// Heals only when the top creature is wounded or creatures are missing. The negative
	/// DataDamage goes through ToDamage, so healing shares its count and health update path and can
	/// restore lost base creatures up to startCount.
	/// </summary>
	public bool ToHealing(float addHealth)
	{
		{
			if (currentHealth < healthCreature
				|| currentCountCreatures < main.startCount)
			{//Если текущий показатель меньше начального,то включаем лечение c ограничением.

				EntitiesDataBattle.DataDamage healingInfo = new EntitiesDataBattle.DataDamage(-addHealth);
				healingInfo.Healing(addHealth, currentHealth, healthCreature, currentCountCreatures, main.startCount);

				ExUnitBattle.CreateEffect(currentUnit, FXBattle.Heal);
				ToDamage(healingInfo);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Raw damage without attack or defence, computed only against this unit's current health,
	/// per-creature health and count.
	/// </summary>
	public void ToDamage(float valueDamage)
	{
		EntitiesDataBattle.DataDamage info = new EntitiesDataBattle.DataDamage(valueDamage);
		info.CalculateApplyDamage(currentHealth, healthCreature, currentCountCreatures);
		ToDamage(info);
	}
    public void PlayAnimation(string id)
    {
        if(myAnim!=null)myAnim.Play(id);
    }
	/// <summary>
	/// Trusts the precomputed afterApply values. isDead is set before any effects so re-entrant
	/// hits such as FireNova chains are ignored. Setting the count goes through the
	/// currentCountCreatures setter, so temporary creatures absorb losses first. Negative damage
	/// means healing and shows a healing number. Death starts only from the branch where at least
	/// one creature died in this hit.
	/// </summary>
	public void ToDamage(EntitiesDataBattle.DataDamage info)
	{
		if (isDead)return;

        bool isHealing = info.damage < 0;

        if (info.afterApply.isDeadVictim)isDead = true;

        if (info.isEvasion)
        {//Эффект уклонения.
            SoundManager.StartSound(50);
            BrameroSpeak.ShowMessage(BrameroLocalizNames.GetWarriorName(info.whoVictimName) + " " + LangXML.Label(103));
            ExUnitBattle.CreateEffect(currentUnit, FXBattle.Evasion);
        }
        else
        {//Реплики
            switch (info.whoAttackName)
            {
                case "Witch":
                    SoundManager.StartSound(131);
                    break;
                case "Hero":
                    SoundManager.StartSound(132);
                    break;
                case "Leader":
                    SoundManager.StartSound(134);
                    break;
            }
        }

		// The number spawns above the bullet target with a random sideways jitter of up to 5 so
		// repeated hits do not overlap exactly.
		Vector3 effBulletPosition = targetBullet.position.OffsetY(6);
		effBulletPosition = VectorEx.OffsetX(effBulletPosition, UnityEngine.Random.Range(-5f, 5f));

		currentHealth=info.afterApply.currentHealth;
		currentCountCreatures = info.afterApply.balanceCountCreatures;
        // A zero count is not written to the label.
        if (currentCountCreatures != 0) {labelCountCreature.Apply(currentCountCreatures);    }
		if (!isHealing)
		{
			// The hit clip is skipped while walking so it does not override the run animation.
			if (!isDead && !isMoved) PlayAnimation(AnimationHit);

			wNumberManager.DataCreateNumber numberDamage = new wNumberManager.DataCreateNumber(info.isCritical ? "BattleCriticalDamage" : "BattleDamage", -Mathf.RoundToInt(info.damage), -1, effBulletPosition);

			string label = string.Empty;

			if (info.isCritical)
			{//Create effect
				SoundManager.StartSound(49);

                label = info.isHitMagic ? BrameroLocalizNames.GetWarriorName(info.whoVictimName) + " " + LangXML.Label(112) :
                    BrameroLocalizNames.GetWarriorName(info.whoAttackName) + " " + LangXML.Label(113) + " " + LangXML.Label(116);
				BrameroSpeak.ShowMessage(label);                
                    ExUnitBattle.CreateEffect(currentUnit, FXBattle.HitCritical);
			}
			else
			{
                ExUnitBattle.CreateEffect(currentUnit, info.isNewHitEffect?info.fx: FXBattle.Hit); 
			}

			int countDeadCreature = info.afterApply.countCreatures;
			// Shows a second number with the creatures lost. FireNova damages enemy neighbours by
			// dead creatures times its damage, e.g. 3 dead * 5 = 15 raw damage to each.
			if (countDeadCreature > 0)
			{//Создаем число погибших юнитов
				effBulletPosition += (new Vector3(0, -5f, -3f));//смещение
				wNumberManager.Create(0.35f, instanceId, numberDamage, new wNumberManager.DataCreateNumber("BattleDeadCreature", -countDeadCreature, -1, effBulletPosition));
                if (isSkill(WarriorSkill.FireNova))
                {//Нанести урон по соседям
                    SoundManager.StartSound(78);
                    ExUnitBattle.CreateEffect(currentUnit, FXBattle.FireNova);
                    List<Unit> neighborsVictim = ExUnitBattle.listNeighborsEnemy(currentUnit);
                    var value = countDeadCreature* dataSkills._fireNova.damage;
                    
                    foreach (var item in neighborsVictim)
                    {
                       item.ToDamage(value);                       
                    }
                }//Fire nova
                if (isDead)
				{

				    switch (main.tag)
				    {
				        case EntitiesDataBattle.WarriorTag.Defender:

                            // Range(1, 11) gives 1..10, so each of the two cries plays about half
                            // the time.
                            if (UnityEngine.Random.Range(1, 11) > 5) SoundManager.StartSound(62, false, SoundManager.SoundType.GameEvent);
                            else SoundManager.StartSound(59, false, SoundManager.SoundType.GameEvent);
                            break;
				        case EntitiesDataBattle.WarriorTag.Hunter:
				            if (UnityEngine.Random.Range(1, 11) > 5) SoundManager.StartSound(65, false, SoundManager.SoundType.GameEvent);
                            else SoundManager.StartSound(59, false, SoundManager.SoundType.GameEvent);
                            break;
				        case EntitiesDataBattle.WarriorTag.Shaman:
                              if(UnityEngine.Random.Range(1, 11) > 5)SoundManager.StartSound(70, false, SoundManager.SoundType.GameEvent);
                              else SoundManager.StartSound(59, false, SoundManager.SoundType.GameEvent);
                              break;
				        case EntitiesDataBattle.WarriorTag.Jagular:
                            if (UnityEngine.Random.Range(1, 11) > 5) SoundManager.StartSound(74, false, SoundManager.SoundType.GameEvent);
                            else SoundManager.StartSound(59, false, SoundManager.SoundType.GameEvent);
                            break;

				        case EntitiesDataBattle.WarriorTag.Leader:
				            SoundManager.StartSound(77, false, SoundManager.SoundType.GameEvent);
				            break;
				        case EntitiesDataBattle.WarriorTag.AncientSnake:
				            SoundManager.StartSound(81, false, SoundManager.SoundType.GameEvent);
				            break;
				        case EntitiesDataBattle.WarriorTag.Gnoblin:
				            SoundManager.StartSound(84, false, SoundManager.SoundType.GameEvent);
				            break;
				        case EntitiesDataBattle.WarriorTag.Wolf:
				            SoundManager.StartSound(87, false, SoundManager.SoundType.GameEvent);
				            break;
				        case EntitiesDataBattle.WarriorTag.Troll:
				            SoundManager.StartSound(90, false, SoundManager.SoundType.GameEvent);
				            break;
				        case EntitiesDataBattle.WarriorTag.Witch:
				            SoundManager.StartSound(94, false, SoundManager.SoundType.GameEvent);
				            break;
                        case EntitiesDataBattle.WarriorTag.Ogre:
                            SoundManager.StartSound(138, false, SoundManager.SoundType.GameEvent);
                            break;
                        case EntitiesDataBattle.WarriorTag.Velociraptor:
                            SoundManager.StartSound(100, false, SoundManager.SoundType.GameEvent);
                            break;
                        case EntitiesDataBattle.WarriorTag.Carnotaurus:
                            SoundManager.StartSound(103, false, SoundManager.SoundType.GameEvent);
                            break;
                    }


					StartCoroutine(MethodDeath);
				}
            }
            else
			{
				wNumberManager.Create(0.35f, instanceId, numberDamage);
			}
		}
		else wNumberManager.Create(0.35f, instanceId, new wNumberManager.DataCreateNumber("BattleHealing", Mathf.RoundToInt(Mathf.Abs(info.damage)), -1, effBulletPosition));		
	}
	
    /// <summary>
    /// The looped run sound started by _MoveToPosition; Death stops it when the unit dies mid-walk,
    /// and -1 means none was chosen.
    /// </summary>
    private int NumClipRun = -1;

    /// <summary>
    /// Walks through the world positions in order, turning the body in parallel. valueSqrMgn starts
    /// at 0, so the first pass goes straight to waypoint setup with index 0 and heads for
    /// points[1], treating points[0] as the start. AtNewIndexPath runs on arrival at each waypoint.
    /// It ends at the last point or on death, clearing isMoved either way.
    /// </summary>
    public IEnumerator _MoveToPosition(Vector3[] points,float speedMove,float speedRotate)
	{
        NumClipRun = -1;
        switch (main.tag)
        {
            case EntitiesDataBattle.WarriorTag.Defender:
                NumClipRun = 56;
                break;
            case EntitiesDataBattle.WarriorTag.Hunter:
                NumClipRun = 56;
                break;

            case EntitiesDataBattle.WarriorTag.Shaman:
                NumClipRun = 56;
                break;

            case EntitiesDataBattle.WarriorTag.Jagular:
                NumClipRun = 56;
                break;

            case EntitiesDataBattle.WarriorTag.Leader:
                NumClipRun = 57;
                break;
            case EntitiesDataBattle.WarriorTag.AncientSnake:
                NumClipRun = 60;
                break;
            case EntitiesDataBattle.WarriorTag.Gnoblin:
                NumClipRun = 56;
                break;
            case EntitiesDataBattle.WarriorTag.Wolf:
                NumClipRun = 56;
                break;
            case EntitiesDataBattle.WarriorTag.Troll:
                NumClipRun = 56;
                break;
            case EntitiesDataBattle.WarriorTag.Witch:
                NumClipRun = 56;
                break;
            case EntitiesDataBattle.WarriorTag.Ogre:
                NumClipRun = 57;
                break;
            case EntitiesDataBattle.WarriorTag.Velociraptor:
                NumClipRun = 56;
                break;
                case EntitiesDataBattle.WarriorTag.Carnotaurus:
                    NumClipRun = 57;
                    break;
        }

        SoundManager.StartSound(NumClipRun, true, SoundManager.SoundType.GameEvent);


        isMoved = true;
        float valueStop = 0.1f;
        float valueSqrMgn = 0f;
        int index = 0;

        Vector3 position = cachedTransform.position;
        Vector3 offsetPosition = Vector3.zero;
        Vector3 targetPosition = Vector3.zero;
        Vector3 directMoved = Vector3.zero;

		bool iMove = true;
		Vector3 targetDirection = (targetPosition - cachedTransform.position).normalized;
		targetDirection.y = 0;

		float t = 1.0f;
		Quaternion startRotation = body.rotation;
		Quaternion targetRotation = Quaternion.identity;

        while (iMove)
		{
			if (t < 1.0f)
			{
				t += Time.deltaTime * speedRotate;
				body.rotation = Quaternion.Lerp(startRotation, targetRotation, t);
			}

			if (valueSqrMgn > valueStop)
			{
				offsetPosition = directMoved.normalized * speedMove * Time.deltaTime;
				// If a step would leave the unit farther from the target than it is now, the step
				// is replaced by the exact remaining offset.
				if ((targetPosition - (position +offsetPosition)).sqrMagnitude > valueSqrMgn)
				{
					offsetPosition = (targetPosition - position);
				}
                // The frame yield comes before the position is applied, so each step takes effect
                // on the next frame.
                yield return null;
				position += offsetPosition;

				cachedTransform.position = position;
            }
			else
			{
				AtNewIndexPath(index);

				index++;
				if (index >= points.Length)
				{
					iMove = false;
					isMoved = false;
                    SoundManager.StopSound(NumClipRun);
					yield break;
				}
				if (isDead) { isMoved = false; yield break; }
				targetPosition = points[index];
				directMoved = (targetPosition - position).normalized;
				directMoved.y = 0;
				

				targetRotation = Quaternion.LookRotation(directMoved);
				startRotation = body.rotation;
				// Turning is only animated when the new heading differs by more than one degree;
				// otherwise t stays at 1 and the rotation is left as is.
				t = Quaternion.Angle(startRotation, targetRotation) > 1 ? 0 : 1;
			}
			
			directMoved = targetPosition - position;
			directMoved.y = 0;
			valueSqrMgn = directMoved.sqrMagnitude;
		}
	}


	/// <summary>
	/// On fire-crossing paths, damages the unit at each waypoint it occupies, four cells for a 2x2
	/// unit. FireDamage takes the burned points out of firePointsPlace, so each fire point hurts at
	/// most once per walk. The hit clip is blended in at every point except the last.
	/// </summary>
	private void AtNewIndexPath(int indexPointPath)
	{
	    if (isFirePointsPath)
	    {
	        int newPoint = pathMoved.points[indexPointPath];
	        int[] pointsPlace = {newPoint};
            if (myPlace2x2)
	        {
	            pointsPlace = debugCoverage.pointsInvertCell2x2(newPoint);
	        }

            firePointsPlace = FireDamage(pointsPlace, firePointsPlace);

            if (isFireDamage && !isDead && indexPointPath < pathMoved.points.Length - 1)
            {
                myAnim.Blend(AnimationHit);
            }//Анимацию повторяем кроме конечной точки
        }
	}

	/// <summary>
	/// Negative targets are ignored, and 2x2 units convert the target to their grid index. The
	/// current cell is freed before pathfinding so the unit does not block itself. On success the
	/// destination is locked and Fortificate dropped, fire crossings are precomputed, and the unit
	/// walks; localIndexPoint is only updated after arrival. On failure the old cell is locked
	/// again.
	/// </summary>
	public IEnumerator MoveToPoint(int toPoint){
        if (toPoint < 0) yield break;
        if (place.is2x2)
        {//index 2x2 - correct
            toPoint = debugCoverage.indexCell2x2(toPoint);
        }
        if (localIndexPoint != toPoint){ //поиск пути и анимация передвижения.

	        worldBattle.SetStatusPlace(currentUnit,acCell.Status.Free);
            pathMoved =  ExtensionControlGrid.ExGrid.FindPath(localIndexPoint, toPoint, worldBattle.Coverage,place.is2x2);
            if (pathMoved.length > 0)
            {//заполучить огненные точки и решить стоит ли проверять пути с использованием огненных точек.                
                worldBattle.SetStatusPlace(currentUnit,toPoint,acCell.Status.Lock);
                int indexEffectSkill = GetIndexHangingSkill(WarriorSkill.Fortificate);
                if (indexEffectSkill > -1)
                {
                    hangingEffectsSkills[indexEffectSkill].Clear();
                    hangingEffectsSkills.RemoveAt(indexEffectSkill);
                }//убираем наложенный скилл.

                

                // A 2x2 path is expanded into its distinct 1x1 cells so it can be compared with
                // fire points stored per cell.
                HashSet<int> firePoints = worldBattle.listAllFirePoints();
                if (firePoints.Count > 0)
                {//Если есть огонь то ищем пересечение пути.
                    int[] path1x1 = pathMoved.points;//Путь может быть 2x2.

                    if (myPlace2x2)
                    {//Если да, то путь переводится в 1х1.
                        int length = pathMoved.length;
                        List<int> invertPoints = new List<int>();//Путь заменяется
                        for (int i = 0; i < length; i++)
                        {
                            int[] cell = debugCoverage.pointsInvertCell2x2(pathMoved.points[i]);
                            for (int j = 0; j < 4; j++)
                            {
                                if(!invertPoints.Contains(cell[j]))
                                    invertPoints.Add(cell[j]);
                            }
                        }
                        path1x1 = invertPoints.ToArray();
                    }
                    firePointsPlace = worldBattle.FindCommonFirePoints(firePoints,path1x1,myPlace2x2);
                }
                else firePointsPlace = new HashSet<int>();

                isFirePointsPath = firePointsPlace.Count>0;
                // Marks the cached occupied cells as stale so pointSelfPlace recomputes them.
                updatePointsSelfPlace = true;
                if (myAnim != null) myAnim.Play(AnimationMoved); 
                yield return StartCoroutine(_MoveToPosition(debugCoverage.ToListPositions(pathMoved, myPlace2x2), main.settings.speedMoved, main.settings.speedRotate));
                yield return null;
                myAnim.Play(AnimationIdle);
                localIndexPoint=pathMoved.points[pathMoved.length - 1];
            }
            else
            {
                worldBattle.SetStatusPlace(currentUnit, acCell.Status.Lock);
                if (!place.is2x2)
                    Debug.LogError(gameObject.name + " Не удалось найти путь из: " + localIndexPoint + " To : " + toPoint + " debug " + pathMoved);
                else Debug.LogError(gameObject.name + " Не удалось найти путь из: " + debugCoverage.indexInvertCell2x2(localIndexPoint) +
                                                                              " To : " + debugCoverage.indexInvertCell2x2(toPoint));
			}
		}

	}

	public void MovedToPoint(int _toPoint) { StartCoroutine(MoveToPoint(_toPoint)); }

	/// <summary>
	/// rate equals speedRotate, so the turn takes 1/speedRotate seconds, e.g. 4 gives 0.25 s. It
	/// yields before each step and stops if the body has been destroyed.
	/// </summary>
	public IEnumerator ToRotate(Vector3 targetPosition,float speedRotate)
	{
		float time = 1 / speedRotate;
		Vector3 targetDirection = (targetPosition - cachedTransform.position).normalized;

		targetDirection.y = 0;

		float t = 0;
		float rate = 1.0f / time;

		Quaternion start = body.rotation;
		Quaternion target = Quaternion.LookRotation(targetDirection);
		while (t < 1.0f)
		{

			yield return null;
			t += Time.deltaTime * rate;
			if (body == null) break;
			body.rotation = Quaternion.Lerp(start, target, t);
		}
	}

	#region Property
	/// <summary>
	/// Builds a new list each call of the skill data entries flagged active; this is separate from
	/// availableActivedSkill.
	/// </summary>
	public List<SkillsBattleUnits.SkillBase> availableActiveSkills
	{
		get { return dataSkills.list.FindAll(x => x.active); }
	}
    #endregion

    /// <summary>
    /// Fills the shared activeSkill table from ActiveSkills once.
    /// </summary>
    public static void InitiateData()
    {
        if (isInitiate) return;
        isInitiate = true;
        int countActiveSkill = ActiveSkills.Length;
        for (int i = 0; i < countActiveSkill; i++)
            activeSkill[(int) ActiveSkills[i]] = true;
    }

	/// <summary>
	/// Frees the grid cell at once so others can path through. It waits for the death clip unless
	/// isIgnore, then one more second, shows the disappear effect and destroys the object a second
	/// later.
	/// </summary>
	private IEnumerator Death()
	{
		isDead = true;
        if(NumClipRun!=-1)SoundManager.StopSound(NumClipRun);
		worldBattle.SetStatusPlace(currentUnit, acCell.Status.Free);
		if (!isIgnore)
		{
			myAnim.Play(AnimationDeath);
			yield return new WaitForSeconds(myAnim.clipLength);
		}
		yield return new WaitForSeconds(1);
		FXBattle.CreateEffect(FXBattle.Disappear, targetBullet.position);

		Destroy(gameObject, 1);
	}
	
	/// <summary>
	/// Damages this unit once for each fire point among placePoints that still deals damage. Each
	/// burned point is removed from the firePoints set passed in, and that same set is returned for
	/// the next waypoint. isFireDamage reports whether any hit landed, and the loop stops if the
	/// unit dies.
	/// </summary>
	private HashSet<int> FireDamage(int[] placePoints,HashSet<int> firePoints)
	{
        HashSet<int> pointsDamaged = worldBattle.FindCommonFirePoints(firePoints, placePoints);
	    isFireDamage = false;
        
		if (pointsDamaged.Count>0)
		{
		    foreach (var point in pointsDamaged)
		    {
				float damage = worldBattle.damageFirePoint(point);
		        if (damage > 0)
		        {//Точка огонь добавляется в список прошлых и она же убирается из текущих точек.
                    SoundManager.StartSound(147, false, SoundManager.SoundType.GameEvent, 0f);

                    EntitiesDataBattle.DataDamage infoDamage = ExUnitBattle.GetSkillDamage(currentUnit, damage, "FireWall", true);
                    ToDamage(infoDamage);
		            isFireDamage = true;
                    if (isDead)break;

                    firePoints.Remove(point);
		        }
            }
        }
        return firePoints;
	}

	/// <summary>
	/// From turn 2 on, the hero is skipped entirely, including the flag reset below. Others take
	/// fire damage where they stand. Allies heal from Hardened and the Regeneration artefact per
	/// creature, e.g. 2*10=20, and Revival as a share of one creature's health. Enemies take Bleed.
	/// Effects then tick, and the per-turn flags are cleared.
	/// </summary>
	public void NextTurn(int turn)
	{
		if (turn > 1)
		{
		    if (MainHero)return;

            FireDamage(pointSelfPlace,worldBattle.listAllFirePoints());
		    if (isDead)return;
		    if (!isEnemy)
		    {
		        float value = worldBattle.GetValuePlayerPassiveSkill(pSkills.pID.Hardened);
                if (value > 0) ToHealing(value * currentCountCreatures);
                value = worldBattle.GetValuePlayerPassiveSkill(pSkills.pID.Revival);
                if (value > 0) ToHealing(healthCreature*value);

                value = worldBattle.GetValueArtefact(pArtefacts.pInfluenceArtefact.Regeneration);
                if (value > 0) ToHealing(value * currentCountCreatures);//Обновляем регенерацию при переходе хода;
            }

		    if (isEnemy)
            {//Cyclic injuries
                int index = GetIndexHangingSkill(pSkills.pID.Bleed);
                if(index>-1)
                {                  

                    SoundManager.StartSound(117, false, SoundManager.SoundType.GameEvent);
			
                    ExUnitBattle.CreateEffect(currentUnit, FXBattle.BattleWisdom);
                    EntitiesDataBattle.DataDamage noSpecialDamage = ExUnitBattle.GetSkillDamage(currentUnit, Health * hangingEffectsSkills[index].value, "BattleWisdom");
                    ToDamage(noSpecialDamage);
                    if (isDead)return;
                }
		    }


            RemoveOverdueHangingSkill();
			
		}
		 
		wasRetaliation = false;
		isAttackDeffered = false;
		isSkipStep = false;
	}

	/// <summary>
	/// Reads the flags that UpdateData fills from the unit's skill list.
	/// </summary>
	public bool isSkill(WarriorSkill skill)
	{
	    return availableSkill[(int) skill];
    }

    public bool ActivatedSkill(WarriorSkill skill)
    {
        return activatedSkill[(int) skill];
    }

	public SkillsBattleUnits.WarriorDataSkills dataSkills
	{
		get { return main.attack.dataSkills; }
	}

	/// <summary>
	/// Lazily cached cells occupied by the unit, recomputed on the first read after the flag is set
	/// by the field default or MoveToPoint.
	/// </summary>
	public int[] pointSelfPlace
	{
		get
		{
		    if (updatePointsSelfPlace)
		    {
		        updatePointsSelfPlace = false;
		        _pointsSelfPlace = MathBattle.SelfPoints(currentUnit);
		    }
		    return _pointsSelfPlace;
		}
	}

	private int[] _pointsSelfPlace;

	#region NPC
	public bool isEnemy;
	[NonSerialized]
	public bool isShooting,isSkipStep;
	// Цельный объект

	public debugCoverage.PositionPlace place;

    /// <summary>
    /// Maintained by the localIndexPoint setter as the 1x1 grid index, converted for 2x2 units.
    /// </summary>
    public int indexPoint; //debug
	public bool myPlace2x2;
	[NonSerialized]
	public bool isIgnore;

	/// <summary>
	/// Set to this in UpdateData; the ExUnitBattle, MathBattle and worldBattle helpers receive it.
	/// </summary>
	public Unit currentUnit;

	public Transform body;

	#region Prefabs

	private GameObject _prefabBullet;
	public Transform pointShooting;
	public Transform targetBullet;

	#endregion

	[NonSerialized]
	public bool wasRetaliation;//Был ли ответный удар
	[HideInInspector]
	public Transform rotate;
	[NonSerialized]
	public bool isAttackDeffered;//Пропуск

	[NonSerialized]
	public bool myStep;
	[NonSerialized]
	public bool isDead;
    /// <summary>
    /// Filled from transform in UpdateData when not assigned beforehand.
    /// </summary>
    public Transform cachedTransform;//Кешированный объект трансформ
    public EntitiesDataBattle.Warrior main;

    [NonSerialized]
    public bool MainHero;
    private bool updatePointsSelfPlace = true;

    [SerializeField]
    private pAnimation myAnim;
    private bool isFireDamage;

    private bool isFirePointsPath;
	private HashSet<int> firePointsPlace= new HashSet<int>();
    private PathMove.DataPath pathMoved;
    private bool isMoved;
    /// <summary>
    /// Set in UpdateData to tag_counter for non-hero units, and passed to wNumberManager.Create
    /// with each damage number.
    /// </summary>
    private string instanceId = string.Empty;

    //Список активных скилов. Номер скилла
    public List<SkillsBattleUnits.WarriorSkill> availableActivedSkill = new List<SkillsBattleUnits.WarriorSkill>();

    /// <summary>
    /// Rebuilt in UpdateData; indexed by (int)WarriorSkill, so the same below-30 limit applies.
    /// </summary>
    private bool[] availableSkill = new bool[30]; //Скилы которые есть у юнита
    private bool[] activatedSkill = new bool[30];//Активированные скилы,опираются только в ход

    /// <summary>
    /// RemoveOverdueHangingSkill replaces this list with a new one each turn, so references to the
    /// old list go stale.
    /// </summary>
    [NonSerialized]
    public List<EntitiesDataBattle.hangedEffectSkill>
        hangingEffectsSkills = new List<EntitiesDataBattle.hangedEffectSkill>();//Временные эффекты юнита
    
    /// <summary>
    /// Resources path read by prefabBullet on first use.
    /// </summary>
    [SerializeField]
    private string pathLoadingPrefabBullet = "Prefabs/Battle/Weapons/bulletShaman";

    [NonSerialized]
    public List<int> reachablePoints = new List<int>();

    #endregion

    /// <summary>
    /// Shared by all units, so each non-hero UpdateData gets a distinct suffix for instanceId.
    /// </summary>
    private static int indexCreate = 0;
    /// <summary>
    /// Tint of (1, 125/255, 125/255) given to enemy count labels in UpdateData.
    /// </summary>
    private static Color defaultColorCountEnemy=new Color(1,(float)125/255, (float)125/255);

    /// <summary>
    /// Prepares the unit for battle. The hero takes the hero stats plus artefact bonuses and
    /// returns early, so counts, health and skill flags are not set for it. Others are turned to
    /// face their side, get skill flags, and get hero bonuses on the player side or a permanent
    /// FragileMirror entry on the enemy side. Counts, health and label then follow, and statistics
    /// are registered unless isIgnore.
    /// </summary>
    public void UpdateData(int count, bool _isEnemy)
    {
        if (cachedTransform == null) cachedTransform = transform;
        worldBattle.RegisterNewObject(cachedTransform);

        currentUnit = this;
        myPlace2x2 = place.is2x2;
        MainHero = main.tag == EntitiesDataBattle.WarriorTag.Hero;
        isEnemy = _isEnemy;

        // saveDataAttack is built from main.attack before any bonus below is added.
        main.saveDataAttack = new EntitiesDataBattle.Attack(main.attack);
        if (MainHero)
        {
            main.attack.defence = worldBattle.HeroDataAtack.Defence;
            main.attack.attack = worldBattle.HeroDataAtack.attack;
            main.attack.luck = worldBattle.HeroDataAtack.Luck;
            main.attack.minDamage = worldBattle.HeroDataAtack.MinimumDamage;
            main.attack.maxDamage = worldBattle.HeroDataAtack.MaximumDamage;

            main.attack.maxDamage += worldBattle.GetValueArtefact(pArtefacts.pInfluenceArtefact.HeroMaxDamage)
                                     + worldBattle.GetValueArtefact(pArtefacts.pInfluenceArtefact.HeroDamage);
            main.attack.minDamage += worldBattle.GetValueArtefact(pArtefacts.pInfluenceArtefact.HeroDamage);

            main.attack.attack += worldBattle.GetValueArtefact(pArtefacts.pInfluenceArtefact.HeroAttack);
            main.attack.criticalRate += worldBattle.GetValueArtefact(pArtefacts.pInfluenceArtefact.HeroCriticalRate);
            isShooting = true;
            return;
        }

        Vector3 localRot = body.localEulerAngles;
        // Enemies face 270 degrees and allies 90, so the two sides start facing each other.
        localRot.y = isEnemy ? 270 : 90;
        body.localEulerAngles = localRot;

            instanceId = string.Empty + main.tag +"_"+ ++indexCreate;
        name = main.tag.ToString();

        availableSkill = new bool[30];//Clear all skill

		if (dataSkills != null)
		{
		    int count1 = main.attack.skills != null ? main.attack.skills.Length : 0;
			for (int i = 0; i < count1; i++)
			{
				int indexSkill = (int) main.attack.skills[i];
			    availableSkill[indexSkill] = true;
			    if(activeSkill[indexSkill]) availableActivedSkill.Add(main.attack.skills[i]);
            }
			dataSkills.Update(main.attack.skills);//Обновление содержимого
		}
		else if (main.attack.skills != null)
		{
			Debug.LogError("У существа есть неописанные навыки: " + gameObject.name);
		}

	    isShooting = isSkill(WarriorSkill.Archer);
        if (!isEnemy)
        {//Обновляем характеристики героя
            main.attack.defence += worldBattle.HeroDataAtack.Defence;
            main.attack.attack += worldBattle.HeroDataAtack.attack;
            main.attack.luck += worldBattle.HeroDataAtack.Luck;
            main.attack.health += worldBattle.HeroDataAtack.health;
            main.attack.speed += worldBattle.HeroDataAtack.speed;
            if (isShooting)
            {
                main.attack.attack += worldBattle.GetValuePlayerPassiveSkill(pSkills.pID.Marksmanship);
                main.attack.attack += worldBattle.GetValueArtefact(pArtefacts.pInfluenceArtefact.ArcheryAttack);
                main.attack.maxDamage += worldBattle.GetValueArtefact(pArtefacts.pInfluenceArtefact.ArcheryMaxDamage);
            }
            else
            {
                main.attack.attack += worldBattle.GetValuePlayerPassiveSkill(pSkills.pID.Brawler);
            }
        }
        else
        {//Постоянный скилл работающий автономно.
            if (isSkill(WarriorSkill.FragileMirror))
            {//"Фиктивные эффект".

               hangedEffectSkill hangFragileMirror = new hangedEffectSkill(WarriorSkill.FragileMirror,
                    dataSkills._fragileMirror.period, 0);

                hangFragileMirror.constantly = true;
                hangingEffectsSkills.Add(hangFragileMirror);
            }
            
        }

        // Cooldown 0 lets Egg be laid from the first turn, since AutoSelectActiveSkill requires
        // numberTurn >= periodCoolDown.
        if (isSkill(WarriorSkill.Egg))dataSkills._egg.periodCoolDown = 0;
        tempCountCreatures = 0;
        // startCount caps later healing and count increases, and health starts at one full
        // creature.
        main.currentCount = count;
        main.startCount = main.currentCount;
		currentHealth = main.attack.health;

	    if (isEnemy)labelCountCreature.defaultColor = defaultColorCountEnemy;
        labelCountCreature.Apply(currentCountCreatures);

	    if (isIgnore) return;

        EntitiesDataBattle.Statistic.Register(EntitiesDataBattle.Statistic.DeadCreatures, isEnemy, main.tag, count);

	}
    
    #region Utility
    /// <summary>
    /// Units that are enemies adjacent to the attacker and also allies adjacent to the victim;
    /// empty if either side has no such neighbours.
    /// </summary>
    public static List<Unit> GetMutualNeighbors(Unit whoattacks, Unit whovictim)
	{
		List<Unit> list = new List<Unit>();
		List<Unit> nAttacker = ExUnitBattle.listNeighborsEnemy(whoattacks);
		List<Unit> nVictim = ExUnitBattle.listNeighborsAlly(whovictim);

		if (nAttacker.Count > 0 && nVictim.Count > 0)
		{
			foreach (var unit in nVictim){if (nAttacker.Contains(unit))list.Add(unit);}
		}
		return list;
	}
    public int localIndexPoint{
        get { return place.indexStart; } 
        // Assigning keeps indexPoint in step, converting 2x2 start indices back to the 1x1 grid.
        set{ place.indexStart =value;

            indexPoint = place.is2x2 ? MathBattle.indexInvertCell2x2(localIndexPoint) : localIndexPoint;
        }
    }

	public  GameObject prefabBullet{
        get{
            // UnityEngine.Object's bool check also treats a destroyed prefab as missing, so it is
            // loaded again.
            if (!_prefabBullet)
                _prefabBullet = (GameObject)Resources.Load(pathLoadingPrefabBullet, typeof(GameObject));

            return _prefabBullet;
        }
    }//Обновить префаб.
    #endregion

    #region AutoStep
    /// <summary>
    /// Blocks input before the decision coroutine. Each path ends by calling RunActionPlayer,
    /// ToActiveSkill or NextStep, which move the battle on.
    /// </summary>
    public void AutoStep(){	
        worldBattle.isBlockActions = true;
		StartCoroutine(_AutoStep());
	}


	/// <summary>
	/// Ranks enemies by the damage each would deal to this unit and targets the most dangerous one
	/// it can reach. Shooters shoot it, melee units strike a neighbour or plan a move-and-attack,
	/// and otherwise they approach a dangerous enemy within speed. The hero first tries a player
	/// skill 9 times in 10, and other units first try an active skill. With no action left, the
	/// unit defends, skips, or ends its turn.
	/// </summary>
	private IEnumerator _AutoStep()
	{
		float maxDamage = 0;
		float maxDangerousDamage = 0;
		Unit nearbyEnemy = null;
		Unit enemyClosest = null;

	    yield return new WaitForSeconds(0.25f);
		if (MainHero)
		{//Чтобы поставить приоритет остальм юнитам в случае если они имеют возможность применять навыки.
		    if (UnityEngine.Random.Range(0, 10) > 0 && worldBattle.AutoApplySkillPlayer())
		    {
                
                yield break;
            }
		}
		else
		{
            if (AutoSelectActiveSkill(true))
			{
				yield break;
			}
		}

		int indexPointToMove = -1;
		int closestPointToMove = -1;
		int pointToAttack = -1;
		Unit enemyMoveToAttack = null;
		Unit[] enemies = ExUnitBattle.listEnemies(currentUnit).ToArray();
		bool canShot = ExUnitBattle.canShoot(currentUnit);
		int speed = currentSpeed;
		// A 2x2 unit loses one step of reach here.
		if (myPlace2x2)speed--;
		//Условие может атаковать Ближний Дальний бой 
		EntitiesDataBattle.ActionBattle action = canShot ? EntitiesDataBattle.ActionBattle.Shoot : EntitiesDataBattle.ActionBattle.NoAttack;

		// A player unit during a delayed next step may not move, so only attacks from its place
		// are considered.
		bool isDefferedAttack = !isEnemy && worldBattle.isDelayedNextStep;
		bool isBlockedMove = reachablePoints.Count < 1 || isDefferedAttack;

		for (int i = 0, count = enemies.Length; i < count; i++)
		{
			// The enemy is passed as the attacker and this unit as the victim, so the value is the
			// threat each enemy poses.
			EntitiesDataBattle.DataDamage infoDamage = ExUnitBattle.GetDataDamage(enemies[i], currentUnit, true);
			bool isSelected = false;

			if (infoDamage.damage > maxDamage)
			{//если самый большой урон
				isSelected = true;

				if (!canShot)
				{//проверяем может ли атаковать ближний или дельний бой

					bool isNearby = ExUnitBattle.isNeighbor(currentUnit, enemies[i]);

		          if (!isNearby)
				  {
				      if (isBlockedMove)
				          continue;
				      int nearbyPoint =
							  !isBlockedMove ? MathBattle.FindClosestNearbyPoint(currentUnit, enemies[i]) : -1;//скорость

					  if (nearbyPoint < 0)
				          isSelected = false;
				      else
				      {
				          indexPointToMove = nearbyPoint;
				          action = EntitiesDataBattle.ActionBattle.AttackDeffered;
				      }
                  }
                  else action = EntitiesDataBattle.ActionBattle.Attack;
                  }

				if (isSelected)
				{
				    maxDamage = infoDamage.damage;
				    nearbyEnemy = enemies[i];
				}
			}
            // For enemies not chosen above, finds how far along the path the unit can get this
            // turn. Example: speed 3 on a path of 5 stops at points[3]. If that cell touches the
            // enemy it is a move-and-attack candidate, otherwise a plain approach point; both
            // track the most dangerous enemy seen so far.
            if(!isSelected && !isBlockedMove && !canShot && infoDamage.damage > maxDangerousDamage && speed>0)
            {
                yield return null;
                int tempPoint = -1;
                PathMove.DataPath path = MathBattle.FindPathTo(currentUnit, enemies[i]);
                if (path.length > 0)
                {
                    tempPoint = speed >= path.length ? path.points[path.length - 1] : path.points[speed];
                    if (myPlace2x2)
                        tempPoint = MathBattle.indexInvertCell2x2(tempPoint);
                    
                    bool reachEnemy = MathBattle.AreNeighbors(MathBattle.SelfPoints(tempPoint,currentUnit), ExtensionControlGrid.ExGrid.NeighboringPoints(enemies[i].localIndexPoint, MathBattle.Width, MathBattle.Height, enemies[i].myPlace2x2));
                    if (reachEnemy)
                    {
                        pointToAttack = tempPoint;
                        enemyMoveToAttack = enemies[i];
                    }
                    else
                    {
                        enemyClosest=enemies[i];
                        closestPointToMove = tempPoint;
                    }
                    maxDangerousDamage = infoDamage.damage;
                }
                else
                {
                    tempPoint = MathBattle.FindClosestPoint(currentUnit,enemies[i]);
                    if (tempPoint > -1)
                    {
                        enemyClosest = enemies[i];
                        maxDangerousDamage = infoDamage.damage;
                        closestPointToMove = tempPoint;
                    }
                }
            }
		}
	    yield return new WaitForSeconds(0.25f);

		// Fallbacks apply only when no direct attack or shot was chosen: move-and-attack first,
		// then approach.
		if (action == EntitiesDataBattle.ActionBattle.NoAttack)
		{
			if (pointToAttack > -1)
			{
				action = EntitiesDataBattle.ActionBattle.AttackDeffered;
				nearbyEnemy = enemyMoveToAttack;
				indexPointToMove = pointToAttack;
			}
            else if (closestPointToMove > -1)
            {
                action = EntitiesDataBattle.ActionBattle.MoveToTarget;
                nearbyEnemy = enemyClosest;
                indexPointToMove = closestPointToMove;
            }
        }

		if (action != EntitiesDataBattle.ActionBattle.NoAttack)
		{
            worldBattle.isBlockActions = false;
			worldBattle.RunActionPlayer(action, currentUnit, nearbyEnemy, indexPointToMove);
			yield break;
		}

		if (!isDefferedAttack)
		{
			// With movement blocked, tries an active skill at 1 in 3. Otherwise it defends when
			// more than 3 enemy steps remain, when flagged to skip, or 2 times in 3; ToActiveSkill
			// then ends the turn itself.
			if (isBlockedMove && AutoSelectActiveSkill(false)) yield break;
			if (ExUnitBattle.countRemainingStepsEnemies(currentUnit) > 3 || isSkipStep || UnityEngine.Random.Range(0, 3) < 2)
			{
				StartCoroutine(ToActiveSkill(WarriorSkill.AddDefence));
				yield break;
			}
			worldBattle.SkipStep(currentUnit);
		}
		worldBattle.NextStep(false, gameObject.name+" : окончание автохода");
	}
	#endregion
}
