/*
 * Runs a turn-based grid battle from one scene MonoBehaviour whose state is almost entirely
 * static. Generate resets that state, applies artefact and skill bonuses to the hero, places the
 * hero, allies and enemies on the grid, and calls NextStep to start round one. NextStep sorts
 * units by current speed into listStepsWarriors and hands each turn to the next unit through the
 * selectedUnit setter. That setter either starts AutoStep for enemies and auto combat, or opens
 * the GUI and input for the player. Update turns mouse raycasts into a DataInput, the hover
 * methods derive a pending ActionBattle and cursor, and a click sends that action through
 * RunActionPlayer into the _RunAction coroutine, which plays it and calls NextStep again.
 * isBlockActions gates input while any action coroutine runs, and CheckEndGame prunes dead units
 * and calls Finish once one side is empty.
 */
using pArtefacts;
using SkillsBattleUnits;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <remarks>Запрещено вызывать 2х2юнита у которого нижний левый квадрат не доступен, то есть стоит на юните 3х3 или 1х2</remarks>
/// </summary>
public class worldBattle : MonoBehaviour
{
    #region Delegate and Events

    /// <summary>
    /// Subscribers receive the new object's transform together with the location index that is
    /// current when it is registered.
    /// </summary>
    public delegate void AppearNewObject(Transform clone, int indexLocation);

    public static event AppearNewObject ToContainerNewObject;


    /// <summary>
    /// Raises ToContainerNewObject with the current IndexLocation; with no subscribers the null
    /// check makes the call do nothing.
    /// </summary>
    public static void RegisterNewObject(Transform clone)
    {
        if (ToContainerNewObject != null)
        {
            ToContainerNewObject(clone, IndexLocation);
        }
    }

    /// <summary>
    /// NextStep raises messageNextTurn once at the start of every new round, passing the round
    /// number it has just incremented.
    /// </summary>
    public delegate void InfoMessage(int sender);

    public static event InfoMessage messageNextTurn;

    #endregion Delegate and Events

    #region Battle settings

    /// <summary>
    /// Only Training_AttackEnemy is passed to code here, to pStoryLine.RunEventEtap at the end of
    /// Generate; quest progress elsewhere in this class is reported by string names such as
    /// "Training_Move".
    /// </summary>
    private const int Training_AttackEnemy = 201;
    private const int Training_Move = 202;
    private const int Training_SkillPlayer = 203;
    private const int Training_AutoCombat = 204;

    /// <summary>
    /// Set in Generate when the battle ID equals "TrainingBattle"; it gates the
    /// mQuest.UpdateConditions calls and the help cleanup in Finish.
    /// </summary>
    private static bool training = false;

    /// <summary>
    /// Set in Awake, which first destroys the GameObject of any earlier instance. Every static
    /// method that starts a coroutine goes through Instance, so those methods need the scene object
    /// to exist.
    /// </summary>
    public static worldBattle Instance;

    /// <summary>
    /// inputUnit and lastUpInputTime are used only by Update. A second left-button release within
    /// 0.2 s of realtime counts as a double click on the unit under the cursor.
    /// </summary>
    private Unit inputUnit;
    private float lastUpInputTime;

    //********************* Skills ************************//
    private static float damageAddBerserkBattleRush = 0f;

    /// <summary>
    /// Builds the hero's battle stats. Fresh HeroAttack copies are made of Player.dataAttack and of
    /// the configured enemy hero attack. Each artefact influence is then added both to
    /// valueInfluenceArtefact and to the matching stat. Next, playerSkills is split into passive
    /// and active lists, and the influences of skills flagged applyInfluenceToHero are added at
    /// their current level. Generate calls Reset first, and Reset empties the passive and active
    /// lists and the passive value array that are filled here.
    /// </summary>
    private static void ApplyPlayerData()
    {
        HeroDataAtack = new EntitiesDataBattle.HeroAttack(Player.dataAttack);
        HeroEnemyDataAtack = new EntitiesDataBattle.HeroAttack(global::ConfigBattle.HeroEnemyDataAttack);

        // Recreated on every call, so artefact totals do not carry over from an earlier battle.
        // Each pInfluenceArtefact value used as an index must be below 40.
        valueInfluenceArtefact = new float[40];
        playerSkills = Player.combatSkills;

        foreach (var art in Player.listUsedArtefacts)
        {
            foreach (var influence in art.influences)
            {

                float value = influence.value;
                // Influences of the same type add up. Two artefacts giving +5 Attack leave 10 in
                // the Attack slot and add 10 to the hero's attack.
                valueInfluenceArtefact[(int)influence.type] += value;

                switch (influence.type)
                {
                    case pInfluenceArtefact.Attack: HeroDataAtack.attack += value; break;
                    case pInfluenceArtefact.Defence: HeroDataAtack.Defence += value; break;
                    case pInfluenceArtefact.HealPower: HeroDataAtack.healPower += value; break;
                    case pInfluenceArtefact.Luck: HeroDataAtack.Luck += value; break;
                    // Speed is an integer stat, so the influence is rounded first. An influence of
                    // 0.4 adds nothing and 0.6 adds 1.
                    case pInfluenceArtefact.Speed: HeroDataAtack.speed += Mathf.RoundToInt(value); break;
                    case pInfluenceArtefact.Spellpower: HeroDataAtack.SpellPower += value; break;
                    // Damage raises both ends of the damage range by the same amount. MaxDamage
                    // raises only the upper end.
                    case pInfluenceArtefact.Damage: HeroDataAtack.MaximumDamage += value; HeroDataAtack.MinimumDamage += value; break;
                    case pInfluenceArtefact.MaxDamage: HeroDataAtack.MaximumDamage += value; break;
                    case pInfluenceArtefact.MaxDamageChance: HeroDataAtack.chanceMaxDamage += value; break;
                    case pInfluenceArtefact.MaxHP: HeroDataAtack.health += value; break;
                    case pInfluenceArtefact.CriticalRate: HeroDataAtack.chanceCriticalDamage += value; break;
                    case pInfluenceArtefact.CriticalPower: HeroDataAtack.criticalPower += value; break;
                    // The two Enemy* influences change the enemy hero's data (HeroEnemyDataAtack),
                    // not the player's.
                    case pInfluenceArtefact.EnemyCritical: HeroEnemyDataAtack.chanceCriticalDamage += value; break;
                    case pInfluenceArtefact.EnemyCriticalPower: HeroEnemyDataAtack.criticalPower += value; break;

                    // If the player already owns Lightning, that skill gains one level through
                    // Upgrade. Otherwise a copy from pDataSkills is upgraded and then added. Each
                    // such influence upgrades once, so two Lightning artefacts give two upgrades.
                    case pInfluenceArtefact.LightningLv1:
                        {
                            var lightning = playerSkills.Find(x => x.id == pSkills.pID.Lightning);

                            bool isNewSkill = false;
                            if (lightning == null)
                            {
                                isNewSkill = true;
                                lightning = pDataSkills.GetCopy(pSkills.pID.Lightning);
                            }

                            lightning.Upgrade();
                            if (isNewSkill)
                            {
                                playerSkills.Add(lightning);
                            }

                        } break;
                    // Follows the same rule as LightningLv1: it upgrades an owned StoneSkin, or
                    // adds an upgraded copy of it.
                    case pInfluenceArtefact.StoneSkinlv1:
                        {
                            var stoneSkin = playerSkills.Find(x => x.id == pSkills.pID.StoneSkin);

                            bool isNewSkill = false;
                            if (stoneSkin == null)
                            {
                                isNewSkill = true;
                                stoneSkin = pDataSkills.GetCopy(pSkills.pID.StoneSkin);
                            }

                            stoneSkin.Upgrade();
                            if (isNewSkill)
                            {
                                playerSkills.Add(stoneSkin);
                            }
                        } break;
                }
            }
        }

        // Passive skills store their value by skill id so that GetValuePlayerPassiveSkill can read
        // it as a chance. Active skills become the castable list shown in the spell book and used
        // by AutoApplySkillPlayer.
        foreach (var skill in playerSkills)
        {
            if (skill.active == false)
            {
                // Indexed by (int)skill.id, so every skill id must be below 60, the length of the
                // array.
                _valuePassivePlayerSkills[(int)skill.id] = skill.value;
                passivePlayerSkills.Add(skill);
            }
            else
            {
                activedPlayerSkills.Add(skill);
            }

            if (!skill.applyInfluenceToHero)
                continue;

            // levelCurrent indexes each influence's values array, so that array needs an entry for
            // every reachable level.
            int levelSkill = skill.levelCurrent;

            foreach (var influence in skill.influences)
            {
                switch (influence.type)
                {
                    case pSkills.pInfluence.Attack: HeroDataAtack.attack += influence.values[levelSkill]; break;
                    case pSkills.pInfluence.Luck: HeroDataAtack.Luck += influence.values[levelSkill]; break;
                    case pSkills.pInfluence.Willpower: HeroDataAtack.WillPower += influence.values[levelSkill]; break;
                    case pSkills.pInfluence.Defence: HeroDataAtack.Defence += influence.values[levelSkill]; break;
                    case pSkills.pInfluence.Health: HeroDataAtack.health += influence.values[levelSkill]; break;
                    case pSkills.pInfluence.Evasion: HeroDataAtack.chanceEvasion += influence.values[levelSkill]; break;
                    case pSkills.pInfluence.Spellpower: HeroDataAtack.SpellPower += influence.values[levelSkill]; break;
                }
            }
        }
    }

    /// <summary>
    /// Per-type artefact totals filled by ApplyPlayerData and read through GetValueArtefact. For
    /// example, the attack code reads AttacksTwice and ArcheryRoots from it as chances between 0
    /// and 1.
    /// </summary>
    private static float[] valueInfluenceArtefact = new float[40];

    public static float GetValueArtefact(pArtefacts.pInfluenceArtefact id)
    {
        return valueInfluenceArtefact[(int)id];
    }


    //******************** END Skills *********************//

    #endregion Battle settings

    //******************** Auto Combat **************************//


    #region Общие данные

    /// <summary>
    /// GCD - глобальный откат.
    /// </summary>
    public static int GCDCounter = 0;
    /// <summary>
    /// Set to true when a caster skill starts. Heal and MassHeal set it back to false when nobody
    /// was healed, and then _RunAction keeps the turn instead of ending it.
    /// </summary>
    private static bool wasCorrectedApplySkillPlayer = false;

    /// <summary>
    /// Порядок ходов юнитов.
    /// </summary>
    public static List<Unit> listStepsWarriors = new List<Unit>();
    /// <summary>
    /// Holds every unit in the battle, the hero included. CheckEndGame removes null and dead
    /// entries, and NextStep sorts the list by speed to build the turn queue.
    /// </summary>
    private static List<Unit> warriors = new List<Unit>();

    /// <summary>
    /// Rebuilt by ApplyPlayerData. Its WillPower, rounded, is the duration in rounds of most
    /// effects the caster applies.
    /// </summary>
    public static EntitiesDataBattle.HeroAttack HeroDataAtack = new EntitiesDataBattle.HeroAttack();
    public static EntitiesDataBattle.HeroAttack HeroEnemyDataAtack = new EntitiesDataBattle.HeroAttack();

    #endregion Общие данные

    #region Player data

    /// <summary>
    /// Умения игрока во время прохожедения карты.
    /// </summary>
    public static List<pSkills.dataSkill> playerSkills = new List<pSkills.dataSkill>();

    /// <summary>
    /// Умения игрока используемые в бою.
    /// </summary>
    private static List<pSkills.dataSkill> activedPlayerSkills = new List<pSkills.dataSkill>();


    /// <summary>
    /// Умения игрока используемые в бою.
    /// </summary>
    public static List<pSkills.dataSkill> passivePlayerSkills = new List<pSkills.dataSkill>();

    /// <summary>
    /// Массив влияния пассивных навыков. Размерность массива равна количеству id навыков
    /// </summary>
    public static float[] _valuePassivePlayerSkills = new float[60];

    /// <summary>
    /// Returns 0 for any id the player has no passive skill for, because Reset zeroes the array.
    /// Callers compare the value with Random.Range(0,1) as a chance, so 0.25 means 25%.
    /// </summary>
    public static float GetValuePlayerPassiveSkill(pSkills.pID skill)
    {
        return _valuePassivePlayerSkills[(int)skill];
    }


    /// <summary>
    /// Cache of the cells that hold a FireWall or Gheenna effect. listAllFirePoints rebuilds it
    /// only when isChangeEffectPlayerSkills is set.
    /// </summary>
    public static HashSet<int> _listAllFirePoints = new HashSet<int>();

    /// <summary>
    /// Эффекты навыков заклинателя
    /// </summary>
    public static List<EntitiesDataBattle.hangedEffectSkill> effectPlayerSkills = new List<EntitiesDataBattle.hangedEffectSkill>();

    /// <summary>
    /// Called by NextStep after numberTurn is incremented, so nothing happens in round 1. From
    /// round 2 on, it ticks skill cooldowns and ages every field effect, drops expired ones, grows
    /// Gheenna fires and lets some of them spread to a neighbouring cell.
    /// </summary>
    private static void RemoveOverdueEffectsPlayerSkills()
    {
        if (numberTurn < 2)
        {
            return;
        }

        //************ Уменьшение таймера КД ******************//
        foreach (var skill in playerSkills)
        {
            // Cooldowns count down by one per round; ApplySkillPlayer sets the starting value when
            // a skill is cast.
            if (skill.coolDown > 0)
                skill.coolDown -= 1;
        }
        //************ Обновление эффектов от скиллов ******************//
        int countEffects = effectPlayerSkills.Count;
        // Surviving effects go into newList. Expired ones get Clear() and are dropped when the
        // list is swapped.
        var newList = new List<EntitiesDataBattle.hangedEffectSkill>();

        int spreadCounter = 0;
        Hashtable firesToSpread = new Hashtable();

        for (int n = 0; n < countEffects; n++)
        {
            // An effect added with balanceTurns 3 goes 3→2→1→0 over three rounds and is cleared in
            // the fourth round, when it is found at 0.
            if (effectPlayerSkills[n].balanceTurns > 0)
            {
                var id = effectPlayerSkills[n].skillPlayer;

                if (id == pSkills.pID.Gheenna)
                {
                    // Огонь расширяется
                    effectPlayerSkills[n].value *= 1.03f;
                    // Live Gheenna effects are counted in list order, and every fourth one becomes
                    // a spread source keyed by its cell, listValues[1]. With 8 burning cells, the
                    // 4th and 8th spread. Sources on the same cell overwrite each other in the
                    // Hashtable.
                    spreadCounter++;
                    if (spreadCounter % 4 == 0)
                    {
                        spreadCounter = 0;
                        firesToSpread[Mathf.RoundToInt(effectPlayerSkills[n].listValues[1])] = effectPlayerSkills[n];
                    }
                }

                effectPlayerSkills[n].balanceTurns -= 1;
                newList.Add(effectPlayerSkills[n]);
            }
            else
            {
                effectPlayerSkills[n].Clear();
            }
        }

        effectPlayerSkills.Clear();
        effectPlayerSkills = newList;
        // Forces listAllFirePoints to rebuild, since expired fires may have left the list.
        isChangeEffectPlayerSkills = true;

        // A snapshot of the burning cells after expiry and before this round's spreading; new
        // fires are placed only on cells outside it.
        var firePoints = listAllFirePoints();

        if (firesToSpread.Count < 1 || firePoints.Count < 1)
            return;


        //  создание новых огней при разрастании 

        foreach (DictionaryEntry entry in firesToSpread)
        {
            int firePoint = (int)entry.Key;

            EntitiesDataBattle.hangedEffectSkill sourceEffect = (EntitiesDataBattle.hangedEffectSkill)entry.Value;

            // The neighbouring cells of the burning cell on the battle grid; the false flag is
            // passed through to ExGrid unchanged.
            HashSet<int> neighbors = ExtensionControlGrid.ExGrid.NeighboringPoints(firePoint, MathBattle.Width, MathBattle.Height, false);

            // The skip count is 0 to 3. The first free neighbour is kept as a fallback, and the
            // free neighbour at position skip+1 wins. With skip 2 and free neighbours A, B, C, D
            // the fire goes to C; with only A and B free it goes to A.
            int neighborsToSkip = UnityEngine.Random.Range(0, 4);
            int newFirePoint = -1;

            foreach (var neighbor in neighbors)
            {
                if (!firePoints.Contains(neighbor))
                {
                    neighborsToSkip--;

                    if (newFirePoint < 0)
                    {
                        newFirePoint = neighbor;
                    }

                    if (neighborsToSkip < 0)
                    {
                        newFirePoint = neighbor;
                        break;
                    }
                }
            }

            if (newFirePoint > -1)
            {
                // The new fire copies the source's remaining rounds and current strength, so it
                // expires with its source.
                AddEffectPlayerSkill(new EntitiesDataBattle.hangedEffectSkill(pSkills.pID.Gheenna, sourceEffect.balanceTurns, new float[] { sourceEffect.value, newFirePoint }));

            }
        }

    }

    /// <summary>
    /// Returns which of the given cells are burning. With convertTo1x1, each point is expanded
    /// through ExGrid.SelfPoints and the results are pooled before the intersection. It returns an
    /// empty set when there are no effects, no fire cells, or points is null. valid is always a new
    /// set, so firePoints is never modified.
    /// </summary>
    public static HashSet<int> FindCommonFirePoints(HashSet<int> firePoints, int[] points, bool convertTo1x1 = false)
    {
        if (effectPlayerSkills.Count < 1 || firePoints.Count < 1 || points == null)
            return new HashSet<int>();

        HashSet<int> valid = new HashSet<int>();

        if (convertTo1x1)
        {
            for (int n = 0; n < points.Length; n++)
            {
                var selfPoints = ExtensionControlGrid.ExGrid.SelfPoints(points[n], MathBattle.Width, MathBattle.Height, true);

                if (selfPoints != null)
                    valid.UnionWith(selfPoints);
            }
        }
        else
        {
            valid = new HashSet<int>(points);
        }

        valid.IntersectWith(firePoints);

        return valid;
    }

    /// <summary>
    /// Sums the strength of every effect whose cell, listValues[1] rounded, equals point. Two fires
    /// on cell 12 with values 5 and 7.5 give 12.5. Every entry must have at least two listValues.
    /// </summary>
    public static float damageFirePoint(int point)
    {
        float dmg = 0f;

        if (effectPlayerSkills.Count < 1)
            return 0f;

        foreach (var effect in effectPlayerSkills)
        {
            if (Mathf.RoundToInt(effect.listValues[1]) == point)
            {
                dmg += effect.value;
            }
        }

        return dmg;
    }

    /// <summary>
    /// Lazy cache: the set is rebuilt from effectPlayerSkills only after a change flag, otherwise
    /// the stored set is returned as is.
    /// </summary>
    public static HashSet<int> listAllFirePoints()
    {
        if (isChangeEffectPlayerSkills)
        {
            isChangeEffectPlayerSkills = false;

            _listAllFirePoints = new HashSet<int>();

            if (effectPlayerSkills.Count < 1)
                return _listAllFirePoints;

            foreach (var effect in effectPlayerSkills)
            {
                if (effect.skillPlayer == pSkills.pID.FireWall || effect.skillPlayer == pSkills.pID.Gheenna)
                {
                    _listAllFirePoints.Add(Mathf.RoundToInt(effect.listValues[1]));
                }
            }
        }

        return _listAllFirePoints;
    }


    /// <summary>
    /// Raised by AddEffectPlayerSkill and by the round update, and cleared by listAllFirePoints
    /// when it rebuilds.
    /// </summary>
    public static bool isChangeEffectPlayerSkills = true;

    /// <summary>
    /// Fire effects (FireWall and Gheenna) spawn a fire visual 3.2 units above their cell and keep
    /// it in effect.effect. Every added effect marks the fire-cell cache as stale.
    /// </summary>
    public static void AddEffectPlayerSkill(EntitiesDataBattle.hangedEffectSkill effect)
    {
        if (effect.skillPlayer == pSkills.pID.FireWall || effect.skillPlayer == pSkills.pID.Gheenna)
        {
            var worldPos = VectorEx.OffsetY(debugCoverage.positionCell(Mathf.RoundToInt(effect.listValues[1])), 3.2f);
            effect.effect = FXBattle.CreateEffect<GameObject>(FXBattle.Fire, worldPos);
        }

        effectPlayerSkills.Add(effect);

        isChangeEffectPlayerSkills = true;
    }


    #endregion Player data

    #region Обработка действий

    #region Применение умений заклинателя

    /// <summary>
    /// Selection state for the caster's skill. skillPlayerApplyOnWarrior takes typeOfApplying from
    /// the skill data; UpdateActionOnHoverSkill reads 1 as enemy, 0 as ally, 2 as any unit and 3 as
    /// field cell.
    /// </summary>
    private static pSkills.pID skillPlayer = pSkills.pID.None;
    private static bool isSetSkill = false;
    private static int skillPlayerApplyOnWarrior = 0;
    private static pSkills.dataSkill dataSkillPlayer = null;

    /// <summary>
    /// The centre cell and the cells of the hovered skill area. The size comes from
    /// UpdateSizePlaceSkillPlayer and defaults to 1×1.
    /// </summary>
    private static int indexPointOnHoverPlace = 0;
    private static int[] pointsOnHoverPlace = null;
    private static int widthSelectHoverPlace = 1;
    private static int heigthSelectHoverPlace = 1;

    /// <summary>
    /// stepMainHero is true while the hero holds the turn and is set by the selectedUnit setter.
    /// autoCombat lets AutoStep drive the player's units.
    /// </summary>
    private static bool stepMainHero = false;
    public static bool autoCombat = false;

    /// <summary>
    /// Casts the selected caster skill at warrior or at pointsOnHoverPlace while input is blocked.
    /// A passive WizardsMind or GrandMagister roll can allow one repeat. Afterwards it adds the
    /// skill's GCD, sets its cooldown and clears the selection. dataSkillPlayer and skillPlayer
    /// must already describe the skill.
    /// </summary>
    private static IEnumerator ApplySkillPlayer(Unit warrior)
    {
        isBlockActions = true;

        bool canCoolDown = false;
        bool canGCD = false;

        HeroBattle.CastSkill();

        bool canRepeat = false;

        // GrandMagister is rolled only if WizardsMind failed, so a cast gets at most one repeat.
        // With a WizardsMind value of 0.2, about one cast in five repeats.
        if (GetValuePlayerPassiveSkill(pSkills.pID.WizardsMind) > 0f && UnityEngine.Random.Range(0f, 1f) <= GetValuePlayerPassiveSkill(pSkills.pID.WizardsMind))
        {
            canRepeat = true;
        }

        if (!canRepeat && GetValuePlayerPassiveSkill(pSkills.pID.GrandMagister) > 0f && UnityEngine.Random.Range(0f, 1f) <= GetValuePlayerPassiveSkill(pSkills.pID.GrandMagister))
        {
            canRepeat = true;
        }

        wasCorrectedApplySkillPlayer = true;

        bool repeatCast = false;

        // selectedPlayerSkill reads skillPlayer, which ToSelectSkillPlayer or AutoApplySkillPlayer
        // set before this coroutine starts.
        switch (selectedPlayerSkill)
        {
            #region AOE Point
            case pSkills.pID.Gheenna:
                {
                    float damage = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);

                    // With a successful repeat roll the area is damaged twice. The unit set is
                    // rebuilt each pass from pointsOnHoverPlace.
                    do
                    {
                        SoundManager.StartSound(123);

                        HashSet<Unit> listWarriorsInPlace = MathBattle.GetListWarriorsFromPlacePoints(pointsOnHoverPlace);

                        if (listWarriorsInPlace.Count > 0)
                        {
                            foreach (var w in listWarriorsInPlace)
                            {
                                EntitiesDataBattle.DataDamage _damage = ExUnitBattle.GetSkillDamage(w, damage, selectedPlayerSkill.ToString());
                                w.ToDamage(_damage);
                            }
                        }

                        // canRepeat is cleared right after being copied, so the loop runs at most
                        // two times.
                        repeatCast = canRepeat;
                        canRepeat = false;
                    }
                    while (repeatCast);


                    //  Вычисляем урон по Эффекту
                    for (int n = 0; n < pointsOnHoverPlace.Length; n++)
                    {
                        AddEffectPlayerSkill(new EntitiesDataBattle.hangedEffectSkill(pSkills.pID.Gheenna,
                        Mathf.RoundToInt(HeroDataAtack.WillPower), new float[] { damage, pointsOnHoverPlace[n] }));
                    }

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            case pSkills.pID.FireWall:
                {
                    float damage = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);

                    // FireWall hits only the centre cell. The unit set is taken once before the
                    // loop, so a repeat strikes the same units.
                    HashSet<Unit> listWarriorsInPlace = MathBattle.GetListWarriorsFromPlacePoints(new int[] { indexPointOnHoverPlace });

                    bool wasBurn = false;

                    do
                    {
                        repeatCast = false;

                        SoundManager.StartSound(122);

                        if (listWarriorsInPlace.Count > 0)
                        {
                            foreach (var w in listWarriorsInPlace)
                            {
                                EntitiesDataBattle.DataDamage _damage = ExUnitBattle.GetSkillDamage(w, damage, selectedPlayerSkill.ToString());
                                w.ToDamage(_damage);

                                // wasBurn ends up holding the death state of the last unit
                                // damaged, and a repeat needs that unit to have survived.
                                wasBurn = w.isDead;
                            }

                            if (canRepeat && !wasBurn)
                            {
                                canRepeat = false;
                                repeatCast = true;
                            }
                        }
                    }
                    while (repeatCast);

                    AddEffectPlayerSkill(new EntitiesDataBattle.hangedEffectSkill(pSkills.pID.FireWall,
                        Mathf.RoundToInt(HeroDataAtack.WillPower), new float[] { damage, indexPointOnHoverPlace }));
                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            #endregion AOE Point

            #region Single Target

            case pSkills.pID.ForkLightning:
                {
                    float damage = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);

                    do
                    {
                        repeatCast = false;

                        // ForkLightning strikes the nearest warriors found around the target (the
                        // arguments 4, 2 and false are passed through), then the target itself.
                        // The hits are 0.15 s apart, and each one waits for its HangSkill
                        // coroutine.
                        List<Unit> targets = ExUnitBattle.FindNearestWarriors(warrior, 4, 2, false);
                        targets.Add(warrior);

                        int countTargets = targets.Count;

                        if (countTargets < 1)
                            break;

                        for (int n = 0; n < countTargets; n++)
                        {
                            yield return new WaitForSeconds(0.15f);

                            yield return Instance.StartCoroutine(targets[n].HangSkill(
                                new EntitiesDataBattle.hangedEffectSkill(pSkills.pID.Lightning, 0, damage),
                                HeroBattle.unit));
                        }

                        yield return new WaitForSeconds(1f);

                        // A repeat needs the main target to be alive. CastSkill replays the hero's
                        // cast before the second chain.
                        if (canRepeat && warrior != null && !warrior.isDead)
                        {
                            canRepeat = false;

                            HeroBattle.CastSkill();

                            repeatCast = true;
                        }
                    }
                    while (repeatCast);

                    canCoolDown = true;
                    canGCD = true;
                }
                break;

            case pSkills.pID.Lightning:
                {
                    float damage = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);

                    do
                    {
                        yield return Instance.StartCoroutine(warrior.HangSkill(
                            new EntitiesDataBattle.hangedEffectSkill(pSkills.pID.Lightning, 0,
                             damage
                             ),
                         HeroBattle.unit
                         ));
                        canCoolDown = true;
                        canGCD = true;

                        // Lightning repeats only if the target survived the first strike.
                        repeatCast = canRepeat && warrior != null && !warrior.isDead;

                        if (repeatCast)
                        {
                            canRepeat = false;

                            HeroBattle.CastSkill();
                        }
                    }
                    while (repeatCast);
                }
                break;

            case pSkills.pID.Blizzard:
                {
                    float damage = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);
                    float chance = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Chance);
                    float speed = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Speed);

                    do
                    {
                        SoundManager.StartSound(109);
                        // The blizzard visual is placed on the centre cell at height 92, and
                        // damage waits 2 s for it to play.
                        FXBattle.CreateEffect(FXBattle.Blizzard, Coverage.positionCell(indexPointOnHoverPlace).SetY(92f));
                        yield return new WaitForSeconds(2f);

                        HashSet<Unit> listWarriorsInPlace = MathBattle.GetListWarriorsFromPlacePoints(pointsOnHoverPlace, 2);

                        foreach (var w in listWarriorsInPlace)
                        {
                            EntitiesDataBattle.DataDamage _damage = ExUnitBattle.GetSkillDamage(w, damage, selectedPlayerSkill.ToString());

                            // The slow is rolled separately for each unit, before its damage. It
                            // is hung with factor 1+speed and WillPower rounds, so a chance of 0.3
                            // slows about 30% of the units hit.
                            if (UnityEngine.Random.Range(0f, 1f) <= chance)
                            {
                                w.HangSkill(pSkills.pID.Blizzard, 1f + speed, Mathf.RoundToInt(HeroDataAtack.WillPower));
                            }

                            w.ToDamage(_damage);
                        }

                        repeatCast = canRepeat;

                        if (repeatCast)
                        {
                            HeroBattle.CastSkill();
                            canRepeat = false;
                        }
                    }
                    while (repeatCast);

                    canCoolDown = true;
                    canGCD = true;
                }
                break;

            case pSkills.pID.FrostBolt:
                {
                    float damage = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);
                    float chance = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Chance);
                    float speed = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Speed);

                    do
                    {
                        // Damage, chance and speed are packed into one effect, and the target's
                        // HangSkill coroutine decides how to apply them.
                        yield return Instance.StartCoroutine(warrior.HangSkill(new EntitiesDataBattle.hangedEffectSkill(pSkills.pID.FrostBolt,
                         Mathf.RoundToInt(HeroDataAtack.WillPower),
                         new float[] { damage, chance, speed }), HeroBattle.unit));

                        repeatCast = canRepeat && warrior != null && !warrior.isDead;

                        if (repeatCast)
                        {
                            HeroBattle.CastSkill();
                            canRepeat = false;
                        }
                    }
                    while (repeatCast);

                    canCoolDown = true;
                    canGCD = true;
                }
                break;

            #endregion Single Target

            #region AOE Target

            case pSkills.pID.FireStorm:
                {
                    // A projectile is launched 100 units above the hero's cast point toward the
                    // centre cell. The area takes damage on arrival. Afterwards each area cell
                    // gets a FireWall-type effect carrying the damage of the last pass.
                    float dmg = 0f;

                    do
                    {
                        SoundManager.StartSound(107);
                        Vector3 worldPoint = Coverage.positionCell(indexPointOnHoverPlace);

                        yield return new WaitForSeconds(0.6f);

                        GameObject effect = FXBattle.CreateEffect<GameObject>(FXBattle.FireStorm, VectorEx.OffsetY(HeroBattle.positionCastEffect, 100f));
                        IBullet bullet = effect.GetInterface<IBullet>();

                        // The projectile runs to the cell and is deleted. One frame passes before
                        // the hit visual and the damage.
                        yield return Instance.StartCoroutine(bullet.Run(worldPoint, 100));

                        bullet.Delete();

                        yield return null;


                        FXBattle.CreateEffect(FXBattle.FireStormHit, worldPoint);

                        HashSet<Unit> listWarriorsInPlace = MathBattle.GetListWarriorsFromPlacePoints(pointsOnHoverPlace);
                        dmg = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);

                        if (listWarriorsInPlace.Count > 0)
                        {
                            SoundManager.StartSound(111);
                            foreach (var w in listWarriorsInPlace)
                            {
                                EntitiesDataBattle.DataDamage _damage = ExUnitBattle.GetSkillDamage(w, dmg, selectedPlayerSkill.ToString());
                                w.ToDamage(_damage);
                            }
                        }

                        repeatCast = canRepeat;

                        if (repeatCast)
                        {
                            canRepeat = false;

                            HeroBattle.CastSkill();
                        }
                    }
                    while (repeatCast);

                    //  Вычисляем урон по Эффекту
                    for (int n = 0; n < pointsOnHoverPlace.Length; n++)
                        AddEffectPlayerSkill(new EntitiesDataBattle.hangedEffectSkill(pSkills.pID.FireWall,
                            Mathf.RoundToInt(HeroDataAtack.WillPower), new float[] { dmg, pointsOnHoverPlace[n] }));

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            case pSkills.pID.FireBall:
                {
                    do
                    {
                        //  эффект при начале проигрывания скилла
                        SoundManager.StartSound(107);
                        Vector3 worldPoint = Coverage.positionCell(indexPointOnHoverPlace);

                        yield return new WaitForSeconds(0.6f);

                        // The same pipeline as FireStorm, but launched from the cast point itself
                        // and leaving no lasting fire.
                        GameObject effect = FXBattle.CreateEffect<GameObject>(FXBattle.Fireball, HeroBattle.positionCastEffect);

                        IBullet bullet = effect.GetInterface<IBullet>();

                        yield return Instance.StartCoroutine(bullet.Run(worldPoint, 100));

                        bullet.Delete();

                        yield return null;


                        FXBattle.CreateEffect(FXBattle.FireballHit, worldPoint);

                        yield return null;


                        //  действия умения
                        HashSet<Unit> listWarriorsInPlace = MathBattle.GetListWarriorsFromPlacePoints(pointsOnHoverPlace, 2);

                        if (listWarriorsInPlace.Count > 0)
                        {
                            // Damage is read from the skill data only when at least one unit is in
                            // the area.
                            float dmg = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);
                            SoundManager.StartSound(110); //  fireball hit

                            foreach (var w in listWarriorsInPlace)
                            {
                                EntitiesDataBattle.DataDamage _damage = ExUnitBattle.GetSkillDamage(w, dmg, selectedPlayerSkill.ToString());
                                w.ToDamage(_damage);
                            }
                        }

                        repeatCast = canRepeat;

                        if (repeatCast)
                        {
                            canRepeat = false;

                            HeroBattle.CastSkill();
                        }
                    }
                    while (repeatCast);

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            #endregion AOE Target

            #region No Target

            case pSkills.pID.PoisonIvy:
                {
                    // Poisons every living enemy. Each enemy has a 15% chance of deadly poison,
                    // which also uses the Value influence of the player's own DeadlyPoison skill,
                    // and otherwise gets normal poison. Damage is scaled per target through
                    // GetSkillDamage.
                    var pPoison = pDataSkills.Get(pSkills.pID.Poison);
                    var pDeadlyPoison = pDataSkills.Get(pSkills.pID.DeadlyPoison);

                    float pDeadlyPoisonVal = pDeadlyPoison.value;
                    float pPoisonVal = pPoison.value;

                    string skillName = selectedPlayerSkill.ToString();

                    if (pDeadlyPoison != null)
                    {
                        SoundManager.StartSound(120);
                    }

                    if (pPoison != null)
                    {
                        SoundManager.StartSound(119);
                    }

                    foreach (var w in worldBattle.livingEnemyWarriors)
                    {
                        if (UnityEngine.Random.value < 0.15f)
                        {
                            w.HangSkill(pSkills.pID.DeadlyPoison, Mathf.RoundToInt(worldBattle.HeroDataAtack.WillPower),
                                new float[] { ExUnitBattle.GetSkillDamage(w, pDeadlyPoisonVal, skillName).damage, worldBattle.GetPlayerSkill(pSkills.pID.DeadlyPoison).ValueInfluence(pSkills.pInfluence.Value) });
                        }
                        else
                        {
                            w.HangSkill(pSkills.pID.Poison, ExUnitBattle.GetSkillDamage(w, pPoisonVal, skillName).damage, Mathf.RoundToInt(worldBattle.HeroDataAtack.WillPower));
                        }
                    }
                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            case pSkills.pID.DeadlyPoison:
                {
                    // Damage is computed against currentHoverUnit and the effect is hung on
                    // warrior; _RunAction passes currentHoverUnit as warrior, so on that path both
                    // are the same unit.
                    var damageData = ExUnitBattle.GetSkillDamage(worldBattle.currentHoverUnit, worldBattle.dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage), selectedPlayerSkill.ToString());
                    warrior.HangSkill(pSkills.pID.DeadlyPoison, Mathf.RoundToInt(worldBattle.HeroDataAtack.WillPower),
                            new float[] { damageData.damage, worldBattle.GetPlayerSkill(pSkills.pID.DeadlyPoison).ValueInfluence(pSkills.pInfluence.Value) });

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            case pSkills.pID.Poison:
                {
                    var damageData = ExUnitBattle.GetSkillDamage(worldBattle.currentHoverUnit, worldBattle.dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage), selectedPlayerSkill.ToString());
                    warrior.HangSkill(pSkills.pID.Poison, damageData.damage, (Mathf.RoundToInt(worldBattle.HeroDataAtack.WillPower)));

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            // Heals every living ally by the amount from GetSkillHealth. A repeat needs at least
            // one heal to have succeeded.
            case pSkills.pID.MassHeal:
                {
                    bool washeal = false;

                    do
                    {
                        float v = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Health);
                        v = ExUnitBattle.GetSkillHealth(v);

                        foreach (var w in livingAllyWarriors)
                        {
                            bool healed = w.ToHealing(v);
                            if (healed)
                            {

                                washeal = true;
                            }
                        }

                        repeatCast = canRepeat && washeal;

                        if (repeatCast)
                        {
                            canRepeat = false;
                        }
                    }
                    while (repeatCast);


                    // When nobody was healed, a message is shown, input is freed and the selection
                    // flag is cleared. The coroutine then exits without GCD or cooldown, and
                    // _RunAction keeps the hero's turn.
                    if (!washeal)
                    {
                        BrameroSpeak.ShowMessage(LangXML.Label(104));
                        wasCorrectedApplySkillPlayer = false;
                        isBlockActions = false;
                        isSetSkill = false;
                        yield break;
                    }
                    else
                    {
                        SoundManager.StartSound(114);

                        canCoolDown = true;
                        canGCD = true;
                    }
                }
                break;
            case pSkills.pID.BattleRush:
                {
                    // Both BattleRush and Berserk add damageAddBerserkBattleRush. Defence is
                    // passed as 1 + value, so 0.2 becomes 1.2.
                    float dmg = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage) + damageAddBerserkBattleRush;
                    float def = 1 + dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Defence);

                    foreach (var w in livingAllyWarriors)
                    {
                        ExUnitBattle.CreateEffect(w, FXBattle.BattleRush);
                        w.HangSkill(pSkills.pID.BattleRush, Mathf.RoundToInt(HeroDataAtack.WillPower), new float[] { dmg, def });
                    }

                    SoundManager.StartSound(148);

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            case pSkills.pID.Berserk:
                {
                    // Berserk buffs only the chosen unit, with damage and defence values lasting
                    // WillPower rounds.
                    warrior.HangSkill(pSkills.pID.Berserk, Mathf.RoundToInt(HeroDataAtack.WillPower)
                        , new float[] { dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage) + damageAddBerserkBattleRush,
                            dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Defence) });

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            case pSkills.pID.AlterSpeed:
                {
                    //  эффект при начале проигрывания скилла
                    SoundManager.StartSound(115);
                    // AlterSpeed passes the raw Speed influence, so the target's HangSkill decides
                    // whether it speeds up or slows down.
                    warrior.HangSkill(pSkills.pID.AlterSpeed, dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Speed), Mathf.RoundToInt(HeroDataAtack.WillPower));

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            case pSkills.pID.StoneSkin:
                {
                    //  эффект при начале проигрывания скилла
                    ExUnitBattle.CreateEffect(warrior, FXBattle.StoneSkin);

                    // A failure while hanging StoneSkin is only logged; the skill still goes on
                    // cooldown and GCD.
                    try
                    {
                        warrior.HangSkill(pSkills.pID.StoneSkin, Mathf.RoundToInt(HeroDataAtack.WillPower),
                            new float[] { dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Speed), dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Defence) });
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("исключение возникло в скиле pID.StoneSkin :" + ex.Message);
                    }

                    canCoolDown = true;
                    canGCD = true;
                }
                break;
            case pSkills.pID.Decay:
                {
                    float damage = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Damage);

                    do
                    {
                        // Decay is hung with duration 0 and repeats while the target is alive.
                        warrior.HangSkill(pSkills.pID.Decay, 0, new float[] { damage });

                        repeatCast = canRepeat && !warrior.isDead;

                        if (repeatCast)
                        {
                            canRepeat = false;
                        }
                    }
                    while (repeatCast);

                    canCoolDown = true;
                    canGCD = true;
                }
                break;

            // The heal amount is computed once before the loop. A repeat needs the first heal to
            // have succeeded.
            case pSkills.pID.Heal:
                {
                    bool wasHeal = false;

                    float v = dataSkillPlayer.ValueInfluence(pSkills.pInfluence.Health);
                    v = ExUnitBattle.GetSkillHealth(v);

                    do
                    {
                        var live = warrior.ToHealing(v);
                        if (live)
                        {
                            SoundManager.StartSound(113);
                            wasHeal = live;
                        }

                        repeatCast = canRepeat && wasHeal;

                        if (repeatCast)
                        {
                            canRepeat = false;
                        }
                    }
                    while (repeatCast);

                    // With no heal, only the flag is reset here, and _RunAction restores input and
                    // the skill cursor.
                    if (!wasHeal)
                    {
                        BrameroSpeak.ShowMessage(LangXML.Label(105));
                        wasCorrectedApplySkillPlayer = false;
                        yield break;
                    }
                    else
                    {
                        canCoolDown = true;
                        canGCD = true;
                    }
                }
                break;
            default:
                break;

            #endregion No Target
        }

        // GCD adds up instead of being replaced. A skill with GCD 2 cast while 1 remains leaves 3.
        // NextStep removes one per round, and no caster skill can be chosen while it is above 0.
        if (canGCD)
        {
            GCDCounter += Mathf.RoundToInt(dataSkillPlayer.ValueInfluence(pSkills.pInfluence.GCD));
        }

        if (canCoolDown)
        {
            // The cooldown is overwritten with the skill's CD value, and
            // RemoveOverdueEffectsPlayerSkills counts it down each round.
            dataSkillPlayer.coolDown = Mathf.RoundToInt(dataSkillPlayer.ValueInfluence(pSkills.pInfluence.CD));
        }

        // Clearing through the setter also resets isSetSkill, which ends skill targeting in
        // UpdateDataInput.
        selectedPlayerSkill = pSkills.pID.None;
        isBlockActions = false;
        yield break;
    }

    /// <summary>
    /// Все колдуемые скилы по врагу.
    /// </summary>
    /// <param name="skill"></param>
    private static void UpdateSizePlaceSkillPlayer(pSkills.pID skill)
    {
        // Sets the area that hover and the auto picker build around the centre cell. Skills not
        // listed keep the previous width and height.
        switch (skill)
        {
            case pSkills.pID.Gheenna: widthSelectHoverPlace = 1; heigthSelectHoverPlace = 4; break;
            case pSkills.pID.FireWall: widthSelectHoverPlace = 1; heigthSelectHoverPlace = 1; break;
            case pSkills.pID.Blizzard: widthSelectHoverPlace = 3; heigthSelectHoverPlace = 3; break;
            case pSkills.pID.FireBall: widthSelectHoverPlace = 3; heigthSelectHoverPlace = 3; break;
            case pSkills.pID.FireStorm: widthSelectHoverPlace = 3; heigthSelectHoverPlace = 3; break;
        }
    }

    /// <summary>
    /// Picks a caster skill for auto combat. It returns false while GCD runs, when no active skills
    /// exist, or when no rule fits. Otherwise it sets the target or area, starts _RunAction with
    /// ApplySkillPlayer and returns true.
    /// </summary>
    public static bool AutoApplySkillPlayer()
    {
        if (GCDCounter > 0 || activedPlayerSkills.Count < 1)
        {
            return false;
        }

        // Indexed by skill id, so ids must be below 60. Skills on cooldown stay false.
        bool[] availableSkills = new bool[60];
        int countAvaliableSkill = 0;

        foreach (var skill in activedPlayerSkills)
        {
            if (skill.coolDown > 0)
                continue;

            availableSkills[(int)skill.id] = true;
            countAvaliableSkill += 1;
        }


        pSkills.pID chosenSkill = pSkills.pID.None;

        Unit allyToHeal = null;
        int damagedAllies = 0;

        int aliveEnemy = 0;
        int aliveAlly = 0;

        Unit mostDamagingEnemy = null;
        float maxEnemyDamage = 0f;

        Unit maxNeighborsUnit = null;
        int maxNeighbors = 0;

        Unit maxSpeedEnemy = null;
        int maxSpeedEnemyValue = 0;

        Unit minSpeedAlly = null;
        int minSpeed = 100;

        Unit maxSpeedAlly = null;
        int maxSpeed = 0;


        // One pass over the living units, hero excluded, collects the statistics the priority
        // rules use.
        foreach (var w in worldBattle.livingWarriors)
        {
            if (w.MainHero)
                continue;

            int currentSpeed = w.currentSpeed;

            if (w.isEnemy)
            {
                aliveEnemy++;

                if (currentSpeed > maxSpeedEnemyValue)
                {
                    maxSpeedEnemyValue = currentSpeed;
                    maxSpeedEnemy = w;
                }

                float[] valueDmg = w.currentValuesDamage();
                // Expected damage is the midpoint of the damage range times the creature count. A
                // range of 4–6 with 10 creatures gives 50.
                float dmgCrew = 0.5f * (valueDmg[0] + valueDmg[1]) * w.currentCountCreatures;

                if (dmgCrew > maxEnemyDamage)
                {
                    maxEnemyDamage = dmgCrew;
                    mostDamagingEnemy = w;
                }

                // The enemy with the most neighbouring allies by listNeighborsAlly becomes the
                // centre for area skills.
                int countNeighbors = ExUnitBattle.listNeighborsAlly(w).Count;

                if (countNeighbors > maxNeighbors)
                {
                    maxNeighbors = countNeighbors;
                    maxNeighborsUnit = w;
                }
            }
            else
            {
                aliveAlly++;


                // minSpeed starts at 100, so an ally with speed 100 or more is never chosen as the
                // slowest.
                if (currentSpeed < minSpeed)
                {
                    minSpeed = currentSpeed;
                    minSpeedAlly = w;
                }

                if (currentSpeed > maxSpeed)
                {
                    maxSpeed = currentSpeed;
                    maxSpeedAlly = w;
                }

                if (w.currentCountCreatures < w.main.startCount)
                {
                    damagedAllies++;

                    // An ally below 20% of its starting creature count is a heal target, for
                    // example 1 left of 10 (0.1). The last such ally found wins.
                    if ((w.currentCountCreatures * 1f) / (w.main.startCount * 1f) < 0.2f)
                    {
                        allyToHeal = w;
                    }
                }

            }
        }

        // Priority order: MassHeal when more than two allies have lost creatures; Heal for a
        // nearly wiped ally; BattleRush, then PoisonIvy, when enemies outnumber allies more than
        // 1.5 to 1; then single-target skills on the most damaging enemy; then area skills on the
        // most crowded enemy; and last AlterSpeed or StoneSkin.
        if (availableSkills[(int)pSkills.pID.MassHeal] && damagedAllies > 2)
        {
            chosenSkill = pSkills.pID.MassHeal;
        }
        else if (availableSkills[(int)pSkills.pID.Heal] && allyToHeal != null)
        {
            currentHoverUnit = allyToHeal;

            chosenSkill = availableSkills[(int)pSkills.pID.Heal] ? pSkills.pID.Heal : pSkills.pID.MassHeal;
        }
        else if (availableSkills[(int)pSkills.pID.BattleRush] && aliveEnemy * 1f / aliveAlly > 1.5f)
        {
            chosenSkill = pSkills.pID.BattleRush;
        }
        else if (availableSkills[(int)pSkills.pID.PoisonIvy] && aliveEnemy * 1f / aliveAlly > 1.5f)
        {
            chosenSkill = pSkills.pID.PoisonIvy;
        }
        else if (availableSkills[(int)pSkills.pID.ForkLightning] && mostDamagingEnemy != null)
        {
            chosenSkill = pSkills.pID.ForkLightning;
            currentHoverUnit = mostDamagingEnemy;
        }
        else if (availableSkills[(int)pSkills.pID.Lightning] && mostDamagingEnemy != null)
        {
            chosenSkill = pSkills.pID.Lightning;
            currentHoverUnit = mostDamagingEnemy;
        }
        else if (availableSkills[(int)pSkills.pID.FrostBolt] && mostDamagingEnemy != null)
        {
            chosenSkill = pSkills.pID.FrostBolt;
            currentHoverUnit = mostDamagingEnemy;
        }
        else if (availableSkills[(int)pSkills.pID.Poison] && mostDamagingEnemy != null)
        {
            chosenSkill = pSkills.pID.Poison;
            currentHoverUnit = mostDamagingEnemy;
        }
        else if (availableSkills[(int)pSkills.pID.Decay] && mostDamagingEnemy != null)
        {
            chosenSkill = pSkills.pID.Decay;
            currentHoverUnit = mostDamagingEnemy;
        }
        else if (availableSkills[(int)pSkills.pID.DeadlyPoison] && mostDamagingEnemy != null)
        {
            chosenSkill = pSkills.pID.DeadlyPoison;
            currentHoverUnit = mostDamagingEnemy;
        }
        else if (availableSkills[(int)pSkills.pID.Berserk] && mostDamagingEnemy != null)
        {
            chosenSkill = pSkills.pID.Berserk;
            currentHoverUnit = mostDamagingEnemy;
        }
        else if (availableSkills[(int)pSkills.pID.Blizzard] && maxNeighborsUnit != null)
        {
            chosenSkill = pSkills.pID.Blizzard;
            currentHoverUnit = maxNeighborsUnit;

            // Area skills centre on the chosen unit's cell and build the same point list that
            // hovering the field would give.
            indexPointOnHoverPlace = currentHoverUnit.indexPoint;
            UpdateSizePlaceSkillPlayer(pSkills.pID.Blizzard);
            pointsOnHoverPlace = ExtensionControlGrid.ExGrid.PointsPlaceWHCentr(indexPointOnHoverPlace, MathBattle.Width, MathBattle.Height, widthSelectHoverPlace, heigthSelectHoverPlace);
        }
        else if (availableSkills[(int)pSkills.pID.FireBall] && maxNeighborsUnit != null)
        {
            chosenSkill = pSkills.pID.FireBall;
            currentHoverUnit = maxNeighborsUnit;

            indexPointOnHoverPlace = currentHoverUnit.indexPoint;
            UpdateSizePlaceSkillPlayer(pSkills.pID.FireBall);
            pointsOnHoverPlace = ExtensionControlGrid.ExGrid.PointsPlaceWHCentr(indexPointOnHoverPlace, MathBattle.Width, MathBattle.Height, widthSelectHoverPlace, heigthSelectHoverPlace);
        }
        else if (availableSkills[(int)pSkills.pID.FireStorm] && maxNeighborsUnit != null)
        {
            chosenSkill = pSkills.pID.FireStorm;
            currentHoverUnit = maxNeighborsUnit;

            indexPointOnHoverPlace = currentHoverUnit.indexPoint;
            UpdateSizePlaceSkillPlayer(pSkills.pID.FireStorm);
            pointsOnHoverPlace = ExtensionControlGrid.ExGrid.PointsPlaceWHCentr(indexPointOnHoverPlace, MathBattle.Width, MathBattle.Height, widthSelectHoverPlace, heigthSelectHoverPlace);
        }
        else if (availableSkills[(int)pSkills.pID.Gheenna] && maxNeighborsUnit != null)
        {
            chosenSkill = pSkills.pID.Gheenna;
            currentHoverUnit = maxNeighborsUnit;

            indexPointOnHoverPlace = currentHoverUnit.indexPoint;
            UpdateSizePlaceSkillPlayer(pSkills.pID.Gheenna);
            pointsOnHoverPlace = ExtensionControlGrid.ExGrid.PointsPlaceWHCentr(indexPointOnHoverPlace, MathBattle.Width, MathBattle.Height, widthSelectHoverPlace, heigthSelectHoverPlace);
        }
        else if (availableSkills[(int)pSkills.pID.FireWall] && maxNeighborsUnit != null)
        {
            chosenSkill = pSkills.pID.FireWall;
            currentHoverUnit = mostDamagingEnemy;

            indexPointOnHoverPlace = currentHoverUnit.indexPoint;
        }
        else if (availableSkills[(int)pSkills.pID.AlterSpeed])
        {
            chosenSkill = pSkills.pID.AlterSpeed;
            // A coin flip sends AlterSpeed either to the slowest ally or to the fastest enemy.
            currentHoverUnit = UnityEngine.Random.Range(0, 2) < 1 ? minSpeedAlly : maxSpeedEnemy;
        }
        else if (availableSkills[(int)pSkills.pID.StoneSkin])
        {
            chosenSkill = pSkills.pID.StoneSkin;
            currentHoverUnit = maxSpeedAlly;
        }
        else
            return false;


        // skillPlayer is set directly, not through selectedPlayerSkill, so isSetSkill and
        // skillPlayerApplyOnWarrior keep their earlier values.
        skillPlayer = chosenSkill;
        dataSkillPlayer = GetPlayerSkill(skillPlayer);

        Instance.StartCoroutine(
            _RunAction(EntitiesDataBattle.ActionBattle.ApplySkillPlayer, null, null, -1)
        );

        return true;
    }

    /// <summary>
    /// A linear search that returns the first owned skill with the id, or null.
    /// </summary>
    public static pSkills.dataSkill GetPlayerSkill(pSkills.pID idSkill)
    {
        foreach (var itemSkill in playerSkills)
        {
            if (itemSkill.id == idSkill)
                return itemSkill;
        }

        return null;
    }

    public worldBattle()
    {
    }


    /// <summary>
    /// The setter reads dataSkillPlayer.typeOfApplying, so dataSkillPlayer must be assigned before
    /// a non-None id is set, as ToSelectSkillPlayer does.
    /// </summary>
    public static pSkills.pID selectedPlayerSkill
    {
        get
        {
            return skillPlayer;
        }
        set
        {
            if (value != pSkills.pID.None)
            {
                isSetSkill = true;
                skillPlayer = value;
                skillPlayerApplyOnWarrior = dataSkillPlayer.typeOfApplying;
            }
            else
            {
                isSetSkill = false;
            }
        }
    }

    /// <summary>
    /// Устанавливает текущий скилл игрока
    /// </summary>
    /// <param name="id"></param>
    public static void ToSelectSkillPlayer(pSkills.pID id)
    {
        // An unowned skill, a skill on cooldown or an active GCD stops the selection here.
        // MassHeal, PoisonIvy and BattleRush need no target and are cast at once. Every other
        // skill sizes its area and shows the skill cursor until the player clicks.
        dataSkillPlayer = GetPlayerSkill(id);
        if(dataSkillPlayer == null)
        {
            return;
        }

        if (dataSkillPlayer.coolDown > 0)
        {
            Debug.LogWarning("Скилл нельзя использовать Available Turn: " + dataSkillPlayer.coolDown);
            return;
        }

        if (GCDCounter > 0)
        {
            Debug.LogWarning("Global Cool Down: " + GCDCounter);
            return;
        }

        myWin.Panel(_WindowPanel.Window.BattleBookHeroSkills, false);

        selectedPlayerSkill = id;

        switch (id)
        {
            case pSkills.pID.MassHeal:
            case pSkills.pID.PoisonIvy:
            case pSkills.pID.BattleRush:
                {
                    Instance.StartCoroutine(_RunAction(EntitiesDataBattle.ActionBattle.ApplySkillPlayer, null, null, -1));
                } break;

            default:
                {
                    UpdateSizePlaceSkillPlayer(id);

                    CurrentAction(EntitiesDataBattle.ActionBattle.ApplySkillPlayer, true);
                } break;

        }
    }

    /// <summary>
    /// Обновляет ожидаемое действие (атака, лечение и т.д.), при прведении курсора над целью(независимо от типа цели)
    /// </summary>
    /// <param name="inputData"></param>
    private static EntitiesDataBattle.ActionBattle UpdateActionOnHoverSkill(EntitiesDataBattle.DataInput inputData)
    {
        // skillPlayerApplyOnWarrior chooses what a valid hover is: 1 an enemy, 0 an ally, 2 any
        // unit, 3 a field cell. Anything else gives NoAttack and leaves currentHoverUnit as it
        // was.
        if (skillPlayerApplyOnWarrior == 1)
        {
            currentAction = inputData.isHitEnemy ? EntitiesDataBattle.ActionBattle.ApplySkillPlayer : EntitiesDataBattle.ActionBattle.NoAttack;

            currentHoverUnit = inputData.unitEnemy;
        }
        else if (skillPlayerApplyOnWarrior == 0)
        {
            currentAction = inputData.isHitAlly ? EntitiesDataBattle.ActionBattle.ApplySkillPlayer : EntitiesDataBattle.ActionBattle.NoAttack;

            currentHoverUnit = inputData.unit;
        }
        else if (skillPlayerApplyOnWarrior == 2)
        {
            currentAction = inputData.isHitWarrior ? EntitiesDataBattle.ActionBattle.ApplySkillPlayer : EntitiesDataBattle.ActionBattle.NoAttack;

            currentHoverUnit = inputData.mainUnit;
        }
        else if (skillPlayerApplyOnWarrior == 3)
        {
            currentAction = inputData.isHitBattlePlace ? EntitiesDataBattle.ActionBattle.ApplySkillPlayer : EntitiesDataBattle.ActionBattle.NoAttack;

            indexPointOnHoverPlace = inputData.indexPoint;

            // indexPoint is -1 when no cell is hit; the area from the last valid cell is then kept
            // and not redrawn.
            if (indexPointOnHoverPlace > -1)
            {
                pointsOnHoverPlace = ExtensionControlGrid.ExGrid.PointsPlaceWHCentr(indexPointOnHoverPlace,
                    MathBattle.Width, MathBattle.Height, widthSelectHoverPlace, heigthSelectHoverPlace);

                MathBattle.DisplaySelfPoints(pointsOnHoverPlace, true);
            }
        }

        return currentAction;
    }

    /// <summary>
    /// Устанавливает ожидаемое действие от игрока в зависимости от действия игрока(входного данного)
    /// </summary>
    /// <param name="needUpdate"></param>
    private static void UpdateDataInput(bool needUpdate)
    {
        // Нулевое действие
        currentAction = EntitiesDataBattle.ActionBattle.None;

        //------------------------------
        inputData = GetDataInput();

        // Попадание из GUI
        if (inputData.isHitGUI)
        {
            // A GUI hit tagged StepWarrior returns at once, leaving the cursor set by
            // ItemStepWarriorOnHover. Other GUI hits continue with no action.
            if(!inputData.EqualsGUITag("StepWarrior"))
            {
                currentAction = EntitiesDataBattle.ActionBattle.None;
            }
            else
            {
                return;
            }
        }

        //------------------------------
        isEqualsInputData = false;

        // Если ховер не обновился, то и смысла менять курсор нет.
        if (!(isEqualsInputData = inputData.Equals(inputData_lastSave)) || needUpdate)
        {
            //------------------------------

            inputData_lastSave = inputData;

            // The hover block above runs only when the DataInput differs from the last one saved,
            // or when the caller forces it. Otherwise the saved action is reapplied at the end.
            mGUIBattle.OnHoverWarrior(inputData.mainUnit);


            // Если не ход героя обновляем доступные ходы
            if (!stepMainHero && !isDelayedNextStep)
            {
                // Reachable cells are drawn only for a non-hero unit that has not moved yet this
                // turn. For the hero, or after a move, the field highlight is cleared.
                MathBattle.DisplayReachablePoints(currentUnit, true);
            }
            else
            {
                FieldCells.DisplayClean();
            }

            // Обновляем действие если не попадания не gui
            if (!inputData.isHitGUI)
            {
                // With a caster skill selected on the hero's turn, hover resolves skill targeting.
                // Otherwise hovering an enemy gives the attack type, and hovering a cell gives
                // Move only for a non-hero unit that has not moved yet.
                if (isSetSkill == true && stepMainHero)
                {
                    //  Скил применяется на юнита, на область, на юнита отряда
                    currentAction = UpdateActionOnHoverSkill(inputData);
                }
                else
                {
                    // Ховер юнита
                    if (inputData.isHitEnemy)
                    {
                        currentAction = UpdateActionOnHoverEnemy(inputData.unitEnemy, isDelayedNextStep);
                    }
                    // Ховер на игровом поле
                    else
                        if (inputData.isHitBattlePlace && !isDelayedNextStep && !stepMainHero)
                    {
                        currentAction = DisplayReachablePlace(inputData.indexPoint);
                    }
                }
            }

            currentAction_lastSave = currentAction;
        }

        // The last saved action is always reapplied, so the cursor keeps following the mouse even
        // when the hover result is unchanged.
        CurrentAction(currentAction_lastSave, inputData.isHitGUI);
    }

    /// <summary>
    /// Input is ignored until the battle plays, is unblocked and is 0.2 s past generation. A left
    /// release runs a GUI button, opens unit info on a double click, or executes the saved hover
    /// action. A right release cancels the caster skill and opens unit info. Mouse movement on the
    /// player's turn recomputes the hover.
    /// </summary>
    private void Update()
    {
        if (!isPlay || isBlock || Time.realtimeSinceStartup < stoppedTime) return;

        // Spins the turn marker at 55 degrees per second around the world up axis.
        selectedPlace.Rotate(Vector3.up * 55 * Time.deltaTime, Space.World);

        mousePosition = Input.mousePosition;

        if (Input.GetMouseButtonUp(0))
        {
            // Получаем входные данные
            inputData = GetDataInput();

            // Кнопка нажимается только при попадании в gui
            if (inputData.isHitGUI)
            {
                // Если GUI кнопка то грабим ее номер и выполняем действие
                myInput.guiHit gui = new myInput.guiHit(inputData.GUICollider.name);

                // The GUI collider's name is parsed into a letter id and a number; only 'X'
                // buttons with a number reach ClickGUI.
                if (gui.num > -1 && gui.id.Equals('X'))
                {
                    if (inputData.GUICollider != null && inputData.GUICollider.gameObject != null)
                    {
                        ClickGUI(gui.num, 0, inputData.GUICollider.gameObject);
                    }
                }

                return;
            }



            //  раздвоение попадания на действия с курсором и на вызов инфы юнита



                inputUnit = inputData.mainUnit;


            float currentTime = Time.realtimeSinceStartup;
            // The first release of a double click has already run its action, since it was not yet
            // a double click; only the second release opens the info panel.
            bool isDoubleClick = (currentTime - lastUpInputTime) < 0.2f;
            lastUpInputTime = currentTime;

            // Если юнит есть вызываем его инфу
            if (isDoubleClick && inputUnit != null)
            {


                CurrentAction(EntitiesDataBattle.ActionBattle.None,true);


                // вызов info таба
                mGUIBattle.OpenInfoPanel(inputUnit);


                BrameroColliderInfoWarrior.UpdateCollider(true);

                return;
            }

            // Clicks do nothing while an action runs or on the hero. Otherwise the action saved by
            // hover runs with the cell stored in indexPointAttack.
            if (isBlockActions || inputData.isHitHero)
            {
                return;
            }

            //------------------
            RunActionPlayer(currentAction_lastSave, currentUnit, lastHoverEnemy, indexPointAttack);
        }
        else if (Input.GetMouseButtonUp(1))
        {
            inputData = GetDataInput();

            // Кнопка нажмается только при попадании в gui
            if (inputData.isHitGUI)
            {
                myInput.guiHit gui = new myInput.guiHit(inputData.GUICollider.name);

                if (gui.num > -1 && gui.id.Equals('X'))
                {
                    ClickGUI(gui.num, 1);
                }

                return;
            }

            //отменяем скилл если нажата кнопка 
            selectedPlayerSkill = pSkills.pID.None;

            // The right button opens info for whichever unit is under the cursor, ally or enemy.
            inputUnit = inputData.mainUnit;

            if (inputUnit != null)
            {
                CurrentAction(EntitiesDataBattle.ActionBattle.None,true);

                mGUIBattle.OpenInfoPanel(inputUnit);


                BrameroColliderInfoWarrior.UpdateCollider(true);

            }

        }
        else
        {
            // Hover is not recomputed while actions are blocked, while a main window is open, on
            // an enemy turn, or when the mouse has not moved.
            if (isBlockActions || myWin.isShowMainWindow) return;

            // Если ходят наши, мы не меняем курсор.
            if (!stepEnemy && mousePosition != lastMousePosition)
            {
                lastMousePosition = mousePosition;
                UpdateDataInput(needUpdate: false);
            }
        }
    }


    #endregion Применение умений заклинателя

    #region Обработка клика GUI

    /// <summary>
    /// Button numbers map by range. 11–19 is a step-panel slot (value − 11). 31–59 is a unit skill
    /// (value − 30). 70–200 is a caster skill id (value − 70). Other numbers go to the switch.
    /// Step-panel clicks also reach the switch and return false.
    /// </summary>
    public static bool ClickGUI(int value, int idInput, GameObject goInput = null)
    {
        // Панелька юнитов в углу
        if (value >= 11 && value <= 19)
        {
            ItemStepWarriorOnClick(mGUIBattle.GetWarriorFromPanelStep(value - 11), idInput);
        }
        else
        {
            // Умения юнитов
            if (value > 30 && value < 60)
            {
                // For example, button 34 triggers WarriorSkill 4 on the unit holding the turn.
                value -= 30;

                // A click while actions are blocked is swallowed but still returns true.
                if (!isBlockActions)
                {
                    isBlockActions = true;
                    Instance.StartCoroutine(selectedUnit.ToActiveSkill((WarriorSkill)value));

                    // Уведомление дисраптора
                    if ((WarriorSkill)value == WarriorSkill.Disruption)
                    {
                        // Flags Disruption on the unit holding the turn, which _ToAttack reads
                        // through ActivatedSkill, and refreshes the item container if one exists.
                        currentUnit.DisruptActivated = true;
                        if(pContainerItems.Instance !=null)
                        {
                            pContainerItems.Instance.UpdateContent();
                        }
                    }
                }

                return true;
            }

            // Умения заклинателя
            if (value >= 70 && value < 201)
            {
                // Button 75 selects the caster skill with pID 5.
                value -= 70;
                ToSelectSkillPlayer((pSkills.pID)value);
                return true;
            }
        }

        switch (value)
        {
            // AutoCombat
            case 20:
                {
                    // Toggles auto combat through the GUI. If a player's unit holds the turn and
                    // nothing is running, that unit plays its turn automatically at once.
                    mGUIBattle.autoCombat(!autoCombat);

                    if (!isBlockActions && !currentUnit.isEnemy)
                    {
                        currentUnit.AutoStep();
                    }

                    if (training)
                    {
                        mQuest.UpdateConditions("Training_AutoCombat", 1);
                    }
                }
                break;

            // Buttons 7 and 10 close the hero and unit info windows and unblock input.
            case 7:
                {
                    myWin.Panel(_WindowPanel.Window.BattleHeroInfo, false);
                    isBlockActions = false;
                }

                return true;
            case 10:
                {
                    myWin.Panel(_WindowPanel.Window.BattleWarriorInfo, false);
                    isBlockActions = false;
                }

                return true;
            // Buttons 5 and 6 open confirmation questions under the keys "exitBattle" and
            // "restartBattle"; the answers are handled by those keys.
            case 5:
                {
                    mGUIBattle.autoCombat(false);
                    myWin.QuestionOpen(LangXML.Label(114), "exitBattle");
                    // Отступление 
                }

                return true;
            case 6:
                {
                    myWin.QuestionOpen(LangXML.Label(115), "restartBattle");
                }

                return true;
            // Wait is refused on an enemy turn, after a move, while blocked, or if the unit
            // already waited. Otherwise the unit goes to the end of the queue and the next unit
            // takes the turn.
            case 8:
                if (stepEnemy || isDelayedNextStep || isBlockActions || currentUnit.isSkipStep)
                    return true;

                SoundManager.StartSound(136);
                SkipStep(currentUnit);

                NextStep(false, "Click Skip Step");
                break;

            // Книга заклинаний
            case 201:
                // The spell book opens only while GCD is 0; otherwise a message shows how many
                // rounds are left.
                if (stepEnemy || isDelayedNextStep || isBlockActions)
                    return true;

                if (GCDCounter < 1)
                {
                    mGUIBattle.SetActivePlayerSkills(activedPlayerSkills);
                    myWin.Panel(_WindowPanel.Window.BattleBookHeroSkills, true);
                }
                else
                {
                    BrameroSpeak.ShowMessage(LangXML.Label(106) + " " + GCDCounter);
                }

                return true;

            // Button 9 starts the AddDefence skill of the unit holding the turn, using that unit
            // as the coroutine host.
            case 9:
                if (stepEnemy || isDelayedNextStep || isBlockActions)
                    return true;

                currentUnit.StartCoroutine(selectedUnit.ToActiveSkill(WarriorSkill.AddDefence));
                return true;
            default:
                break;
        }

        return false;
    }

    #endregion Обработка клика GUI

    #region Логика действий

    /// <summary>
    /// Нанесение урона, ответка и т.д.
    /// </summary>
    /// <param name="whoattack"></param>
    /// <param name="whovictim">Можт быть на разных координатах</param>
    /// <returns></returns>
    private static IEnumerator _MainAttack(EntitiesDataBattle.ActionBattle action, Unit whoattack, Unit whovictim)
    {
        //  Правильный порядок проигрывания действий

        //  если юниты живы
        if (!ExUnitBattle.allLiving(whoattack, whovictim)) yield break;

        // A ranged attack is first redirected to any shielder. Then come the main hit, a second
        // hit for AttacksTwice, and extra ranged hits for player units from ArrowsShower and the
        // artefact chance, followed by the Rabid and Curse effects. Every hit is followed by a
        // check that both units live, so a death ends the sequence.
        bool canShoot = action == EntitiesDataBattle.ActionBattle.AttackShoot;

        if (canShoot)
        {
            // FindShielder may return another unit, which then takes the shot and any effects in
            // its place.
            whovictim = ExUnitBattle.FindShielder(whovictim, whoattack);
        }

        // АТАКА
        yield return Instance.StartCoroutine(_ToAttack(whoattack, whovictim, canShoot));

        // после атаки если юниты живы
        if (!ExUnitBattle.allLiving(whoattack, whovictim)) yield break;

        // вторая атака если есть скилл
        if (whoattack.isSkill(WarriorSkill.AttacksTwice))
        {
            yield return Instance.StartCoroutine(_ToAttack(whoattack, whovictim, canShoot));

            if (!ExUnitBattle.allLiving(whoattack, whovictim)) yield break;
        }

        // Each extra ranged roll is independent, so a player's archer with AttacksTwice can hit up
        // to four times in one action.
        if (!whoattack.isEnemy && canShoot)
        {
            if (GetValuePlayerPassiveSkill(pSkills.pID.ArrowsShower) > 0f && UnityEngine.Random.Range(0f, 1f) <= GetValuePlayerPassiveSkill(pSkills.pID.ArrowsShower))
            {
                yield return Instance.StartCoroutine(_ToAttack(whoattack, whovictim, canShoot));

                if (!ExUnitBattle.allLiving(whoattack, whovictim)) yield break;
            }

            if (GetValueArtefact(pArtefacts.pInfluenceArtefact.AttacksTwice) > 0f && UnityEngine.Random.Range(0f, 1f) <= GetValueArtefact(pArtefacts.pInfluenceArtefact.AttacksTwice))
            {
                yield return Instance.StartCoroutine(_ToAttack(whoattack, whovictim, canShoot));

                if (!ExUnitBattle.allLiving(whoattack, whovictim)) yield break;
            }
        }

        // наложение эффекта бешенства
        if (whoattack.isSkill(WarriorSkill.Rabid) && whoattack.dataSkills._rabid.isEffect(whoattack.currentCountCreatures))
        {
            // A Rabid victim is forced to attack in the selectedUnit setter when its turn comes.
            whovictim.HangSkill(WarriorSkill.Rabid, whoattack.dataSkills._rabid.addAttack, whoattack.dataSkills._rabid.period);
        }

        // проклятие
        if (whoattack.isSkill(WarriorSkill.Curse))
        {
            // The curse's kill count comes from the attacker's creature count, and the effect is
            // hung only when that count is positive.
            int countKilledCreature = whoattack.dataSkills._curse.count(whoattack.currentCountCreatures);

            if (countKilledCreature > 0)
            {
                yield return Instance.StartCoroutine(
                    whovictim.HangSkill(new EntitiesDataBattle.hangedEffectSkill(WarriorSkill.Curse, whoattack.dataSkills._curse.period, countKilledCreature)));
            }

        }
    }

    /// <summary>
    /// Нанесение урона, ответка, эффекты на цели и т.д.
    /// </summary>
    /// <param name="whoattack"></param>
    /// <param name="whovictim"></param>
    /// <returns></returns>
    private static IEnumerator _ToAttack(Unit whoattack, Unit whovictim, bool canShoot)
    {


        // One exchange. Damage is computed before the attack animation, on-hit effects follow if
        // both units live, and then the victim may strike back once.
        var dmg_attack = ExUnitBattle.GetDataDamage(whoattack, whovictim);

        // Атака
        yield return Instance.StartCoroutine(whoattack.PlayAttack(whovictim, dmg_attack, canShoot));

        // после атаки если юниты живы
        if (!ExUnitBattle.allLiving(whoattack, whovictim)) yield break;


        //  наложение эффекта провалования боевого настроя
        if (whoattack.ActivatedSkill(WarriorSkill.Disruption))
        {
            // Disruption lasts rounded WillPower rounds of the attacker's side hero, per
            // ExUnitBattle.heroAttack.
            whovictim.HangSkill(WarriorSkill.Disruption, whoattack.dataSkills._disruption.defense, Mathf.RoundToInt(ExUnitBattle.heroAttack(whoattack).WillPower));
        }

        //  наложение эффекта боевого воя
        if (whoattack.isSkill(WarriorSkill.BattleCry))
        {
            // BattleCry buffs every ally of the attacker, not the victim, and plays its visual on
            // the attacker.
            var list = ExUnitBattle.listAllies(whoattack);

            float v1 = whoattack.dataSkills._battleCry.addHealth;
            int period = whoattack.dataSkills._battleCry.period;


            foreach (var w in list)
            {
                w.HangSkill(WarriorSkill.BattleCry, v1, period);
            }


            ExUnitBattle.CreateEffect(whoattack, FXBattle.BattleCry);
        }

        //  наложение эффекта страха на зверей
        if (whoattack.isSkill(WarriorSkill.AnimalFear) &&
             whovictim.main.race == EntitiesDataBattle.WarriorRace.animal &&
             whoattack.dataSkills._animalFear.isEffect(whoattack.currentCountCreatures))
        {
            // AnimalFear works only on victims of the animal race, for 1 round.
            yield return Instance.StartCoroutine(
                whovictim.HangSkill(new EntitiesDataBattle.hangedEffectSkill(SkillsBattleUnits.WarriorSkill.AnimalFear, 1, 0)));
        }

        //  наложение эффекта вампиризма
        if (whoattack.isSkill(WarriorSkill.Howl) && whoattack.dataSkills._howl.isEffect(whoattack.currentCountCreatures))
        {
            // Howl is hung on the victim, and the attacker plays effect 0.
            whovictim.HangSkill(WarriorSkill.Howl, whoattack.dataSkills._howl.value, whoattack.dataSkills._howl.period);
            whoattack.PlayEffect(0);
        }

        //  наложение эффекта крровотечения
        if (!whoattack.isEnemy && GetValuePlayerPassiveSkill(pSkills.pID.Bleed) > 0f
            && UnityEngine.Random.value <= GetValuePlayerPassiveSkill(pSkills.pID.Bleed) && !whovictim.isHangingSkillEffect(pSkills.pID.Bleed))
        {
            // Bleed applies only to hits by player units and never stacks. It is hung for 10000
            // rounds with the penetration value from the Bleed skill data.
            float penetration = pDataSkills.Get(pSkills.pID.Bleed).ValueInfluence(pSkills.pInfluence.Damage);

            yield return Instance.StartCoroutine(whovictim.HangSkill(new EntitiesDataBattle.hangedEffectSkill(pSkills.pID.Bleed, 10000, penetration)));
        }

        //  наложение эффекта корни из лука
        if (!whoattack.isEnemy && canShoot && GetValueArtefact(pArtefacts.pInfluenceArtefact.ArcheryRoots) > 0f
            && UnityEngine.Random.value <= GetValueArtefact(pArtefacts.pInfluenceArtefact.ArcheryRoots) && !whovictim.isHangingSkillEffect(SkillsBattleUnits.WarriorSkill.ArcheryRoots))
        {
            // ArcheryRoots applies only to ranged hits by player units that are not already
            // rooted.
            whovictim.HangSkill(WarriorSkill.ArcheryRoots);

            // Чтобы не показывались dmg одновременно
            yield return null;
        }



        // контратака
        if (ExUnitBattle.isRetalition(whovictim, whoattack))
        {
            // The victim is marked wasRetaliation before striking back, with damage computed in
            // the reverse direction.
            whovictim.wasRetaliation = true;

            var dmg_retaliation = ExUnitBattle.GetDataDamage(whovictim, whoattack);

            // Атака ответка
            yield return Instance.StartCoroutine(whovictim.PlayAttack(whoattack, dmg_retaliation));
        }


    }

    /// <summary>
    /// Convenience overload that drops invalid actions.
    /// </summary>
    public static void RunActionPlayer(EntitiesDataBattle.ActionBattle action, Unit whoattack, Unit whovictim, int pointToMove)
    {
        RunActionPlayer(action, whoattack, whovictim, pointToMove, false);
    }

    /// <summary>
    /// Проигрывает действия, возвращенные после вызова UpdateData ...
    /// </summary>
    public static void RunActionPlayer(EntitiesDataBattle.ActionBattle action, Unit whoattack, Unit whovictim, int pointToMove, bool ignoreInCorrectData)
    {
        // None, NoAttack, NoMoved, a null attacker or blocked input make the action invalid.
        // Invalid actions normally return. With ignoreInCorrectData they run as None, which waits
        // 1 s and ends the turn; the rabid branch of selectedUnit uses that.
        bool actionDisableInMove = false;

        //  Если действие не правильное (ничего не делать в описанных случаях)
        // ( isBlockActions означает что юнит уже закончил ход...
        //  ...то есть кликать по кард и буквально перехватывать инициативу
        if (isBlockActions ||
            action == EntitiesDataBattle.ActionBattle.None ||
            action == EntitiesDataBattle.ActionBattle.NoAttack ||
            action == EntitiesDataBattle.ActionBattle.NoMoved ||
            whoattack == null)
        {
            actionDisableInMove = true;
            action = EntitiesDataBattle.ActionBattle.None;
        }

        if (!ignoreInCorrectData && actionDisableInMove) return;

        // обновляем значение
        isBlockActions = true;

        // The saved action is cleared so a second click cannot run it again. The highlight, marker
        // and cursor are hidden before the coroutine starts.
        currentAction = EntitiesDataBattle.ActionBattle.None;
        currentAction_lastSave = EntitiesDataBattle.ActionBattle.None;

        isDelayedNextStep = false;
        FieldCells.DisplayClean();

        Instance.selectedPlace.GetComponent<Renderer>().enabled = false;
        CurrentAction(EntitiesDataBattle.ActionBattle.None,false);

        Instance.StartCoroutine(_RunAction(action, whoattack, whovictim, pointToMove));
    }

    /// <summary>
    /// Plays an action and then ends the turn through NextStep after a delay, 1 s by default. Two
    /// cases keep the turn instead: a failed player skill outside auto combat, and a player move
    /// after which the unit can still act.
    /// </summary>
    public static IEnumerator _RunAction(EntitiesDataBattle.ActionBattle action, Unit whoattack, Unit whovictim, int indexPointToMove)
    {
        // Время проигрывания действия которое нужно возложить на следующее
        float delayNextStep = 1f;

        switch (action)
        {
            case EntitiesDataBattle.ActionBattle.ApplySkillPlayer:
                {
                    if (training) { mQuest.UpdateConditions("Training_SkillPlayer", 1); }
                    // The skill target is currentHoverUnit, set by hover or by
                    // AutoApplySkillPlayer.
                    yield return Instance.StartCoroutine(ApplySkillPlayer(currentHoverUnit));	//  Скилл игрока
                    if (!wasCorrectedApplySkillPlayer && !autoCombat)
                    {
                        isBlockActions = false;
                        CurrentAction(EntitiesDataBattle.ActionBattle.ApplySkillPlayer, false);
                        yield break;
                    }
                } break;
            case EntitiesDataBattle.ActionBattle.AttackDeffered:
                {
                    // A deferred attack first walks to the chosen cell next to the target, waits a
                    // frame, then attacks.
                    yield return Instance.StartCoroutine(whoattack.MoveToPoint(indexPointToMove));
                    yield return null;

                    //  Атака
                    yield return Instance.StartCoroutine(_MainAttack(action, whoattack, whovictim));

                } break;

            case EntitiesDataBattle.ActionBattle.Attack:
            case EntitiesDataBattle.ActionBattle.AttackShoot:
                {
                    if (training) { mQuest.UpdateConditions("Training_AttackEnemy", 1); }

                    //  Проигрывается атака героя игрока
                    if (whoattack.MainHero)
                    {
                        // The hero plays its own HeroBattle attack and skips _MainAttack's
                        // retaliation and effects.
                        yield return Instance.StartCoroutine(HeroBattle.current.PlayAttack(whovictim));
                        break;
                    }



                    yield return Instance.StartCoroutine(_MainAttack(action, whoattack, whovictim));
                }
                break;

            case EntitiesDataBattle.ActionBattle.Move:
            case EntitiesDataBattle.ActionBattle.MoveToTarget:
                {
                    // After moving, the unit turns toward the target, or toward the closest enemy
                    // when there is no target.
                    if (training && !whoattack.isEnemy) mQuest.UpdateConditions("Training_Move", 1);
                      
                    yield return Instance.StartCoroutine(
                        whoattack.MoveToPoint(indexPointToMove)
                    );

                    yield return null;

                    // Поворачиваем его мордой к врагу, если враг есть на холсте
                    Vector3 targetPosition = whovictim != null ? whovictim.targetBullet.position : GetClosestEnemy(whoattack).targetBullet.position;

                    yield return Instance.StartCoroutine(whoattack.ToRotate(targetPosition, whoattack.main.settings.speedRotate));
                }
                {
                    // Если юнит не закончил шаг проверяем на возможность 
                    // продолжить ходить
                    if (!whoattack.isEnemy)
                    {
                        // If a player's unit can still attack after moving, the turn stays open
                        // with isDelayedNextStep set. Hover then offers attacks but no further
                        // move, and auto combat steps again at once.
                        var actionAdd = ExUnitBattle.GetAvailableAction(whoattack);

                        if (actionAdd != EntitiesDataBattle.ActionBattle.NoAttack)
                        {
                            isDelayedNextStep = true;
                            isBlockActions = false;

                            if (autoCombat)
                                currentUnit.AutoStep();

                            yield break;
                        }
                    }
                    // конец не ИИ
                    delayNextStep = 0.2f;
                }
                break;

            default: break;
        }

        // Enemy moves, and moves that leave nothing to do, end after 0.2 s; all other actions end
        // after 1 s.
        yield return new WaitForSeconds(delayNextStep);
        NextStep(false, "ПОСЛЕ ВЫПОЛНЕНИЯ ДЕЙСТВИЯ : " + action);
    }

    #endregion Логика действий

    #endregion Обработка действий

    #region Battle Components

    /// <summary>
    /// Предикат выдает не мертвых муонстров
    /// </summary>
    public static List<Unit> livingWarriors
    {
        get
        {
            // Returns an empty list while CheckEndGame is pruning warriors; otherwise a new
            // filtered list on each call, with the hero left out.
            return !isBlockAccessToListWarriors ? warriors.FindAll(x => x != null && !x.isDead && !x.MainHero) : new List<Unit>();
        }
    }

    /// <summary>
    /// Предикат выдает не мертвых муонстров из лагеря игрока
    /// </summary>
    public static List<Unit> livingAllyWarriors
    {
        get
        {
            // A new list of living allied units on each call, with the hero left out.
            return !isBlockAccessToListWarriors ? warriors.FindAll(x => x != null && !x.isDead && !x.isEnemy && !x.MainHero) : new List<Unit>();
        }
    }

    /// <summary>
    /// Предикат выдает не мертвых вражеских муонстров
    /// </summary>
    public static List<Unit> livingEnemyWarriors
    {
        get
        {
            // A new list of living enemy units on each call. The filter has no MainHero test.
            return !isBlockAccessToListWarriors ? warriors.FindAll(x => x != null && !x.isDead && x.isEnemy) : new List<Unit>();
        }
    }

    /// <summary>
    /// Sorts by current speed, fastest first. Speeds 5 and 8 put the 8 first. A null on either side
    /// counts as equal, and List.Sort is not stable, so equal speeds may come in any order.
    /// </summary>
    public class UnitLead : IComparer<Unit>
    {
        public int Compare(Unit a, Unit b)
        {
            if (a != null && b != null)
            {
                return b.currentSpeed - a.currentSpeed;
            }
            else
                return 0;
        }
    }

    private static readonly UnitLead comparer = new UnitLead();

    /// <summary>
    /// пушит роботу передаем юнита из отряда
    /// </summary>
    /// <param name="itemUnit"></param>
    public static void ItemStepWarriorOnClick(Unit itemUnit, int idClick)
    {
        // A left click (idClick 0) on a step-panel unit resolves and runs an attack as if that
        // unit were hovered on the field. Any other button opens that unit's info.
        if (isBlockActions || stepEnemy) return;

        // Аттака
        // Вызывается при попаданни на сторону врага отряда
        if (idClick == 0)
        {
            var action = UpdateActionOnHoverEnemy(itemUnit, isDelayedNextStep);

            CurrentAction(action,true);

            RunActionPlayer(action, currentUnit, itemUnit, indexPointAttack);
        }
        else
        {
            currentHoverUnit = itemUnit;

            if (currentHoverUnit != null)
            {
                CurrentAction(EntitiesDataBattle.ActionBattle.None, true);

                // вызов info таба
                mGUIBattle.OpenInfoPanel(currentHoverUnit);

                BrameroColliderInfoWarrior.UpdateCollider(true);
            }
        }
    }

    /// <summary>
    /// пушит роботу передаем юнита из отряда
    /// </summary>
    /// <param name="itemUnit"></param>
    public static void ItemStepWarriorOnHover(Unit itemUnit, bool isOver)
    {
        //  Если курсор уходит с юнита ничего не делаем, юнит может быть уже убит
        //  и надо обновлять вспомогательные объекты, а курсор ставим на юнита при наведении
        //  и при обновлении ховера юнита в окошке шага

        if (isBlockActions || currentUnit.isEnemy) return;
        // Only entering a panel item matters. It clears the field highlight and shows the attack
        // the unit holding the turn could make; if none, non-hero units show their reachable
        // cells.
        if (!isOver) return;

        FieldCells.DisplayClean();

        var action = UpdateActionOnHoverEnemy(itemUnit, isDelayedNextStep);
        CurrentAction(action,true);

        if (action == EntitiesDataBattle.ActionBattle.NoAttack && !currentUnit.MainHero)
        {
            // отображает свободные точки в зоне досягаемости юнита
            MathBattle.DisplayReachablePoints(currentUnit, false);
        }
    }

    private static bool CheckEndGame()
    {
        // The list is walked backward so RemoveAt does not skip entries. The hero is skipped and
        // stays. Access is blocked meanwhile, so livingWarriors returns empty. No enemies is
        // checked first, so if both sides are empty the result is a win.
        isBlockAccessToListWarriors = true;

        int countAllies = 0;
        int countEnemies = 0;

        int i = warriors.Count;

        while (i > 0)
        {
            var w = warriors[--i];

            // герой вне списка
            if (w.MainHero)
                continue;

            if (w == null || w.isDead)
            {
                warriors.RemoveAt(i);
            }
            else if (w.isEnemy)
                countEnemies += 1;
            else
                countAllies++;
        }

        isBlockAccessToListWarriors = false;

        if (countEnemies < 1)
        {
            Finish(true);
            return true;
        }
        else if (countAllies < 1)
        {
            Finish(false);
            return true;
        }
        return false;
    }

    public static void Finish(bool win)
    {
        // Blocks all input and closes the battle windows. The result screen appears after
        // _Finish's delay.
        isBlock = true;
        isBlockActions = true;

        myWin.Panel(_WindowPanel.Window.BattleBookHeroSkills, false);

        myWin.Panel(_WindowPanel.Window.BattleHeroInfo, false);
        myWin.Panel(_WindowPanel.Window.BattleWarriorInfo, false);

        if (training)
        {
            pHelp.Clear();
            myWin.Panel(_WindowPanel.Window.Story, false);
        }

        Instance.StartCoroutine(_Finish(win));
    }

    /// <summary>
    /// Scratch variable for the queue-pruning loops in NextStep.
    /// </summary>
    private static Unit tempWarrior = null;

    public static void NextStep(bool nextTurn, string comment)
    {
        // Причины вызова этой процедуры:
        //  1) начало боя
        //  2) новый раунд -> nextTurn == true
        //  3) окончание хода -> nextTurn == false

        isBlockActions = true;
        CurrentAction(EntitiesDataBattle.ActionBattle.None,false);

        // Every call first checks for the end of the battle, which also removes dead units.
        if (CheckEndGame()) return;



        //----------------------------

        int countStepWarriors;

        if (nextTurn)
        {
            // A new round raises numberTurn, lowers GCD by one, ages field effects, raises
            // messageNextTurn and resets every living unit. It checks for the end again, since
            // round effects can kill.
            numberTurn++;

            //  GCD для Заклинателя - 1 ход
            if (GCDCounter > 0)
                GCDCounter -= 1;

            //  Удаление устаревших эффектов наложенных Заклинателем на поле боя  
            RemoveOverdueEffectsPlayerSkills();

            if (messageNextTurn != null)
            {
                messageNextTurn(numberTurn);
            }

            float valueRevival = GetValuePlayerPassiveSkill(pSkills.pID.Revival);

            if (valueRevival > 0f)
            {
                SoundManager.StartSound(149);

            }

            foreach (var w in livingWarriors)
            {
                //  Сброс навыков и эффектов с них - для нового хода
                w.NextTurn(numberTurn);

            }
            //  Если конец боя - окончание
            if (CheckEndGame()) return;


            //------------------------------

            //  Установка шагов юнитов
            warriors.Sort(comparer);
            // The new queue is a copy of warriors sorted by speed, the hero included. Ignored
            // units are removed from the back, and the recursive call with nextTurn false then
            // hands out the first turn.
            listStepsWarriors = new List<Unit>(warriors);

            countStepWarriors = listStepsWarriors.Count;

            while (countStepWarriors > 0)
            {
                tempWarrior = listStepsWarriors[--countStepWarriors];

                if (tempWarrior.isIgnore)
                {
                    listStepsWarriors.RemoveAt(countStepWarriors);
                }
            }


            NextStep(false, "СЛЕДУЮЩИЙ ХОД ПОСЛЕ НАЧАЛО НОВОГО ТУРНА ");
            return;
        }

        // Dead, null and ignored units are removed from the queue. If it empties, the call
        // recurses into a new round.
        countStepWarriors = listStepsWarriors.Count;

        //  Удаление из очереди юнитов моментально ожидающих шага
        while (countStepWarriors > 0)
        {
            tempWarrior = listStepsWarriors[--countStepWarriors];

            if (tempWarrior == null || tempWarrior.isDead || tempWarrior.isIgnore)
            {
                listStepsWarriors.RemoveAt(countStepWarriors);
            }
        }

        if (listStepsWarriors.Count < 1)
        {
            NextStep(true, " СЛЕДУЮЩИЙ ХОД");
            return;
        }

        //  Переход хода к следующему по очереди юниту
         selectedUnit = listStepsWarriors[0];
        // The turn passes through the selectedUnit setter before the head is removed from the
        // queue; a unit that waits is re-added at the end by SkipStep.
        listStepsWarriors.RemoveAt(0);
        
    }

    /// <summary>
    /// Set only while CheckEndGame removes entries, to keep the living-unit properties from reading
    /// the list during the removal.
    /// </summary>
    private static bool isBlockAccessToListWarriors = false;

    #endregion Battle Components

    #region Environmetn battle

    /// <summary>
    /// Update compares the current mouse position with the last one and recomputes hover only after
    /// movement.
    /// </summary>
    private static Vector3 lastMousePosition = Vector3.zero;
    private static Vector3 mousePosition = Vector3.zero;

    private static RaycastHit hit;
    private static Ray inputRay;

    /// <summary>
    /// GUI colliders are raycast first, and the game layers only when no GUI collider is hit.
    /// </summary>
    private static readonly LayerMask LayerGame = 33024;
    private static readonly LayerMask LayerGUI = 2048;

    private static EntitiesDataBattle.DataInput inputData = new EntitiesDataBattle.DataInput();

    /// <summary>
    /// currentHoverUnit is the target of the next attack or skill; lastHoverEnemy is the victim
    /// passed on a left click; lastHoveredUnit keeps the attack tooltip from being rebuilt for the
    /// same unit.
    /// </summary>
    private static Unit currentHoverUnit = null;
    private static Unit lastHoverEnemy = null;
    private static Unit lastHoveredUnit = null;
    private static EntitiesDataBattle.DataInput inputData_lastSave = new EntitiesDataBattle.DataInput();

    private static RaycastHit[] hits = null;

    private static EntitiesDataBattle.ActionBattle currentAction = EntitiesDataBattle.ActionBattle.None;
    private static EntitiesDataBattle.ActionBattle currentAction_lastSave = EntitiesDataBattle.ActionBattle.None;

    private static bool isEqualsInputData = false;

    /// <summary>
    /// The cell the unit holding the turn moves to for Move, MoveToTarget or a deferred attack. It
    /// is set by hover and is -1 when none was found.
    /// </summary>
    private static int indexPointAttack = 0;

    public static int GetFreeCell
    {
        get { return Coverage.FindStatusCell(acCell.Status.Free); }
    }

    public static bool isPlay = false;
    public static bool isBlock = false;

    public static bool isDebug = false;
    public static string ID = string.Empty;

    /// <summary>
    /// Generate sets this 0.2 s ahead in realtime, so Update ignores input until then.
    /// </summary>
    private static float stoppedTime = 0f;

    private static int indexLocation = 0;

    /// <summary>
    /// Selects which coverage, and which location's decor, the battle uses.
    /// </summary>
    public static int IndexLocation
    {
        get
        {
            return indexLocation;
        }

        set
        {
            indexLocation = value;
        }
    }


    public static acCoverage saveCoverage = null;

    public static acCoverage Coverage
    {
        get
        {
            return debugCoverage.Instance.coverages[IndexLocation];
        }
    }

    private static globalMapFlag currentMapFlag = null;

    public static globalMapFlag CurrentMapFlag
    {
        get
        {
            return currentMapFlag;
        }
        set
        {
            currentMapFlag = value;
        }
    }

    public static bool stepEnemy = false;
    /// <summary>
    /// Starts blocked. Each turn reopens it only when a player's unit or the hero gets control in
    /// selectedUnit.
    /// </summary>
    public static bool isBlockActions = true;
    public static bool isDelayedNextStep = false;
    public static int numberTurn = 0;

    private static Unit lastStepUnit = null;

    private void Awake()
    {
        if (Instance != null)
        {
            // A second battle object replaces the first; the old instance's GameObject is
            // destroyed before Instance is reassigned.
            Destroy(Instance.gameObject);
        }

        Instance = this;
        acDataCoverage.Instance = gameObject.GetComponent<acDataCoverage>();

        // Creates the turn marker as a child of the battle object; Update rotates it and
        // selectedUnit moves it.
        selectedPlace = (Instantiate(Resources.Load("Prefabs/Battle/Environment/Selected")) as GameObject).transform;
        selectedPlace.parent = transform;
    }

    private void Start()
    {
        StartCoroutine(Generate());
    }

    /// <summary>
    /// Генерация поля боя и расстановка отрядов
    /// </summary>
    public IEnumerator Generate()
    {
        // Waits for the end of the first frame. Generation is refused while isBlock is set.
        // isBlock stays set during generation, so Update ignores input.
        yield return new WaitForEndOfFrame();

        if (isBlock)
        {
            Debug.LogError("Генерация боевки невозможна");
            yield break;
        }

        isBlock = true;
        stoppedTime = Time.realtimeSinceStartup + 0.2f;

        Reset();
        ApplyPlayerData();

        // Removes every object tagged "Delete" before the new battle is laid out.
        foreach (var dl in GameObject.FindGameObjectsWithTag("Delete"))
        {
            Destroy(dl);
        }

        // Клетки под декором недоступны
        foreach (var decor in gDataLocations.GetObjects<DecorObject>(IndexLocation))
        {
            // Every cell under decor is locked and its cell renderer hidden, so units cannot be
            // placed or moved there.
            acPlaceBuild place = decor.placeSet;

            for (int j = 0; j < place.allcells.Length; j++)
            {
                Coverage.SetStatusCell(place.allcells[j], acCell.Status.Lock);
                acDataCoverage.Instance.rendererCells[place.allcells[j]].enabled = false;
            }
        }

        // The hero is spawned at a fixed world position and rotation with a count of 1. It is
        // added to warriors without CreateUnit, so it locks no grid cells.
        Unit hero = (Instantiate(DataBattle.Get("Hero"), new Vector3(3876.5f, 50f, 204f), Quaternion.Euler(357f, 145f, 0f)) as GameObject).GetComponent<Unit>();
        hero.UpdateData(1, false);
        warriors.Add(hero);

        HeroBattle.unit = hero;
        HeroBattle.current = hero.GetComponent<HeroBattle>();

        int WidthPlace = debugCoverage.Width;
        int HeightPlace = debugCoverage.Height;

        List<AvailableSquad> mySquad = new List<AvailableSquad>();
        List<SquadOfEnemies.Content> enemySquad = new List<SquadOfEnemies.Content>();

        int countAllies = 0;
        int startIndex = 0;
        // maxIndex is the first cell of the last row. Allies fill one edge row by row, one row per
        // unit and two rows per 2×2 unit. Even-numbered 1×1 units shift one cell inward. With
        // Width 10 they land on 1, 10, 21, 30.
        int maxIndex = WidthPlace * (HeightPlace - 1);

        GameObject prefabUnit = null;
        Unit cloneUnit = null;

        // Debug battles take both armies from BrameroDebug, each with a fixed count (min and max
        // equal), and enemy entries are initialised before placement.
        if (isDebug)
        {
            var testBattle = XMLLoad.Deserialize<EntitiesDataBattle.TestBattle>("Data", "TestBattle");

            var friends = BrameroDebug.Instance.FriendWarrior;
            testBattle.allies = new SquadOfEnemies.Content[friends.Length];

            for (int c1 = 0; c1 < testBattle.allies.Length; c1++)
            {
                testBattle.allies[c1] = new SquadOfEnemies.Content(friends[c1].name, friends[c1].Count);
                testBattle.allies[c1].maxCount = friends[c1].Count;
                testBattle.allies[c1].minCount = friends[c1].Count;
            }

            var enemies = BrameroDebug.Instance.EnemyWarrior;
            testBattle.enemies = new SquadOfEnemies.Content[enemies.Length];

            for (int c1 = 0; c1 < testBattle.enemies.Length; c1++)
            {
                testBattle.enemies[c1] = new SquadOfEnemies.Content(enemies[c1].name, enemies[c1].Count);
                testBattle.enemies[c1].minCount = enemies[c1].Count;
                testBattle.enemies[c1].maxCount = enemies[c1].Count;
            }

            for (int i = 0; i < testBattle.allies.Length; i++)
            {
                mySquad.Add((AvailableSquad)testBattle.allies[i]);
            }

            enemySquad = new List<SquadOfEnemies.Content>(testBattle.enemies);

            for (int i = 0; i < enemySquad.Count; i++)
            {
                enemySquad[i].Initiate();
            }
        }
        else
        {
            if (CurrentMapFlag == null)
            {
                CurrentMapFlag = globalMapFlag.Instance;
                Debug.LogError("Скажи об этом сообщении Петру и ответь на вопрос, загрузилась ли нормально боевка!!! ");
            }

            // Normal battles read the ID and enemy squad from the map flag, or from the cave when
            // there is no flag, and the allies from the current army.
            ID = CurrentMapFlag != null ? CurrentMapFlag.BattleID : caveEntered.Instance.BattleID;
            enemySquad = CurrentMapFlag != null ? CurrentMapFlag.Squad : caveEntered.enemies;
            mySquad = mArmy.currentSquad;
        }

        // Расстановка союзников
        countAllies = mySquad.Count;

        for (int i = 0; i < countAllies; i++)
        {
            prefabUnit = DataBattle.Get(mArmy.GetWarrior(mySquad[i].IndexWarrior).tag.ToString());
            bool is2x2Unit = prefabUnit.GetComponent<Unit>().place.is2x2;

            // When the next unit would not fit, an error is logged and the remaining units are not
            // placed.
            if (startIndex > maxIndex || (is2x2Unit && startIndex + WidthPlace > maxIndex))
            {
                Debug.LogError("не удалось расположить всех вонинов");
                break;
            }

            cloneUnit = CreateUnit(prefabUnit, (i % 2 != 0 || is2x2Unit) ? startIndex : startIndex + 1, true);
            cloneUnit.UpdateData(mySquad[i].count, false);

            startIndex += is2x2Unit ? WidthPlace * 2 : WidthPlace;
        }

        // Расстановка врагов
        int countEnemies = enemySquad.Count;
        // Enemies start at the last cell of the first row and go down the opposite edge.
        // Odd-numbered and 2×2 units shift one cell inward. With Width 10 they land on 9, 18, 29,
        // 38.
        startIndex = WidthPlace - 1;
        maxIndex = WidthPlace * HeightPlace - 1;

        for (int i = 0; i < countEnemies; i++)
        {
            prefabUnit = DataBattle.Get(enemySquad[i].tag.ToString());
            bool is2x2Unit = prefabUnit.GetComponent<Unit>().place.is2x2;

            if (startIndex > maxIndex || (is2x2Unit && startIndex + WidthPlace > maxIndex))
            {
                Debug.LogError("не удалось расположить всех вонинов");
                break;
            }

            cloneUnit = CreateUnit(prefabUnit, (i % 2 != 0 || is2x2Unit) ? startIndex - 1 : startIndex, true);
            cloneUnit.UpdateData(enemySquad[i].count, true);

            startIndex += is2x2Unit ? WidthPlace * 2 : WidthPlace;
        }

        numberTurn = 0;
        isBlock = false;

        CurrentAction(EntitiesDataBattle.ActionBattle.None, false);

        isPlay = true;
        // Round one starts right after placement, and the training flag is decided from the battle
        // ID after that.
        NextStep(true, "ПОСЛЕ ГЕНЕРАЦИИ БОЕВКИ");

        training = ID.Equals("TrainingBattle");

        if (training)
        {
            pStoryLine.RunEventEtap(Training_AttackEnemy);
        }

        mStory.Up = 100f;
    }

    /// <summary>
    /// Сброс параметров
    /// </summary>
    public static void Reset()
    {
        // Returns all battle state to a fresh start. Coroutines are stopped, skill lists, effects
        // and GCD are cleared, warriors is emptied, unit and FX data are reinitialised, and the
        // battle ends up blocked at round 0 with no current unit.
        isPlay = false;

        // Сбрасываем программы.
        if (Instance != null)
            Instance.StopAllCoroutines();

        isBlockActions = false;

        //  Умения игрока во время прохожедения карты 
        effectPlayerSkills = new List<EntitiesDataBattle.hangedEffectSkill>();
        isChangeEffectPlayerSkills = false;
        playerSkills = new List<pSkills.dataSkill>();
        activedPlayerSkills = new List<pSkills.dataSkill>();
        passivePlayerSkills = new List<pSkills.dataSkill>();
        _valuePassivePlayerSkills = new float[60];

        EntitiesDataBattle.Statistic.Clear();

        //  Текущий Скил заклинателя
        selectedPlayerSkill = pSkills.pID.None;
        GCDCounter = 0;

        mGUIBattle.autoCombat(false);

        warriors = new List<Unit>();
        Unit.InitiateData();

        FXBattle.Reset();

        //  последний ходивший юнит
        lastStepUnit = null;
        stoppedTime = 0f;
        currentUnit = null;  //  Выбранный юнит в очереди ходов 
        stepEnemy = false;
        isBlockActions = true;
        isDelayedNextStep = false;
        numberTurn = 0;
    }

    #endregion Environmetn battle

    #region Input

    /// <summary>
    /// Maps battle actions to cursor types. Attack and AttackDeffered share one cursor, and
    /// anything unlisted falls back to Main.
    /// </summary>
    private static typeAction ConvertToCursur(EntitiesDataBattle.ActionBattle action)
    {
        switch (action)
        {
            case EntitiesDataBattle.ActionBattle.ApplySkillPlayer: return typeAction.ApplySkillPlayer;
            case EntitiesDataBattle.ActionBattle.NoAttack: return typeAction.NoAttack;
            case EntitiesDataBattle.ActionBattle.Attack:
            case EntitiesDataBattle.ActionBattle.AttackDeffered: return typeAction.Attack;
            case EntitiesDataBattle.ActionBattle.MoveToTarget: return typeAction.MoveToTarget;
            case EntitiesDataBattle.ActionBattle.AttackShoot: return typeAction.AttackShoot;
            case EntitiesDataBattle.ActionBattle.Move: return typeAction.Move;
            case EntitiesDataBattle.ActionBattle.NoMoved: return typeAction.NoMoved;
            default: return typeAction.Main;
        }
    }

    /// <summary>
    /// Обновляет курсор и подсказку атаки под текущее действие
    /// </summary>
    public static void CurrentAction(EntitiesDataBattle.ActionBattle action, bool inGui)
    {
        // Positions the world cursor and the attack tooltip for the pending action, then sets the
        // screen cursor. With a skill or attack action the screen cursor shows only while the
        // pointer is over the GUI.
        bool showCursor = true;
        typeAction cursor = ConvertToCursur(action);

        switch (action)
        {
            case EntitiesDataBattle.ActionBattle.ApplySkillPlayer:
                {
                    // The skill cursor sits on the hovered world point, at the height of the
                    // acting unit.
                    Vector3 cursorPoint = debugCoverage.WorldPosition();
                    cursorPoint.y = currentUnit.cachedTransform.position.y;

                    DataBattle.SetCursor(true, cursorPoint, currentUnit.targetBullet.position, cursor);
                    showCursor = inGui;
                }
                break;

            case EntitiesDataBattle.ActionBattle.Attack:
            case EntitiesDataBattle.ActionBattle.AttackDeffered:
            case EntitiesDataBattle.ActionBattle.AttackShoot:
            case EntitiesDataBattle.ActionBattle.MoveToTarget:
                {
                    if (currentHoverUnit != null)
                    {
                        Vector3 hoverPoint;

                        if (inGui)
                        {
                            // Over the GUI the cursor snaps to the target's hit point; on the
                            // field it follows the mouse at the target's height.
                            hoverPoint = currentHoverUnit.targetBullet.position;
                        }
                        else
                        {
                            hoverPoint = debugCoverage.WorldPosition();
                            hoverPoint.y = currentHoverUnit.cachedTransform.position.y;
                        }

                        DataBattle.SetCursor(true, hoverPoint, currentUnit.targetBullet.position, cursor);
                        showCursor = inGui;

                        // The attack tooltip is rebuilt only when a new unit is hovered, and never
                        // for MoveToTarget.
                        if (action != EntitiesDataBattle.ActionBattle.MoveToTarget && lastHoveredUnit != currentHoverUnit)
                        {
                            lastHoveredUnit = currentHoverUnit;
                            mTooltipAttackedEnemy.Initiate(currentUnit, currentHoverUnit, false);
                        }
                    }
                    else
                    {
                        cursor = typeAction.Main;
                    }
                }
                break;

            // Any other action clears the remembered hover, closes the tooltip and hides the world
            // cursor.
            default:
                {
                    lastHoveredUnit = null;

                    if (myWin.isOpened(_WindowPanel.Window.TooltipAttackedEnemy))
                    {
                        myWin.Panel(_WindowPanel.Window.TooltipAttackedEnemy, false);
                    }

                    DataBattle.SetCursor(false, Vector3.zero, Vector3.zero, cursor);
                }
                break;
        }

        mCursor.SetCursor = cursor;
        mCursor.Show = showCursor;
    }

    /// <summary>
    /// A hovered cell gives Move only if it is reachable and FindCorrectlySelfPlace finds a
    /// footprint there. The footprint's first cell becomes the destination; in every other case the
    /// result is NoMoved.
    /// </summary>
    private static EntitiesDataBattle.ActionBattle DisplayReachablePlace(int indexPoint)
    {
        if (currentUnit.reachablePoints.Contains(indexPoint))
        {
            MathBattle.DisplayReachablePoints(currentUnit, true);

            int[] selfPlace = MathBattle.FindCorrectlySelfPlace(currentUnit, indexPoint);

            if (selfPlace != null)
            {
                MathBattle.DisplaySelfPoints(selfPlace);
                indexPointAttack = selfPlace[0];
                return EntitiesDataBattle.ActionBattle.Move;
            }
        }

        return EntitiesDataBattle.ActionBattle.NoMoved;
    }

    private static EntitiesDataBattle.ActionBattle UpdateActionOnHoverEnemy(Unit warriorOnHover, bool wasMove)
    {
        // Anything that is not an enemy gives None. For an enemy it picks Attack, AttackDeffered,
        // AttackShoot, MoveToTarget or NoAttack, and stores any move cell in indexPointAttack.
        currentHoverUnit = warriorOnHover;

        if (currentHoverUnit == null || !currentHoverUnit.isEnemy)
        {
            return EntitiesDataBattle.ActionBattle.None;
        }

        lastHoverEnemy = currentHoverUnit;

        // Герой атакует на любом расстоянии
        if (currentUnit.MainHero)
        {
            // The hero shoots at any distance and needs no move cell.
            MathBattle.DisplaySelfPoints(currentHoverUnit, EntitiesCoverage.TypeCell.PlaceEnemy);
            return EntitiesDataBattle.ActionBattle.AttackShoot;
        }

        indexPointAttack = -1;

        // After a move (wasMove) the fallback is NoAttack, otherwise a move toward the target.
        var action = wasMove ? EntitiesDataBattle.ActionBattle.NoAttack : EntitiesDataBattle.ActionBattle.MoveToTarget;
        bool showPointAttack = false;

        // Melee units, and shooters with an enemy next to them, must fight hand to hand. An
        // adjacent target gives Attack; otherwise, if the unit has not moved, the nearest free
        // cell beside the target gives AttackDeffered. Shooters with no adjacent enemy get
        // AttackShoot.
        if (!currentUnit.isShooting || ExUnitBattle.AtLeastOneNeighborEnemy(currentUnit))
        {
            if (ExUnitBattle.isNeighbor(currentUnit, currentHoverUnit))
            {
                action = EntitiesDataBattle.ActionBattle.Attack;
            }
            else if (!wasMove)
            {
                indexPointAttack = MathBattle.FindClosestNearbyPoint(currentUnit, currentHoverUnit);

                if (indexPointAttack > -1)
                {
                    showPointAttack = true;
                    action = EntitiesDataBattle.ActionBattle.AttackDeffered;
                }
            }
        }
        else
        {
            action = EntitiesDataBattle.ActionBattle.AttackShoot;
        }

        // With no reachable cell beside the target, the unit moves to the cell closest to it, if
        // there is one.
        if (action == EntitiesDataBattle.ActionBattle.MoveToTarget)
        {
            indexPointAttack = MathBattle.FindClosestPoint(currentUnit, currentHoverUnit);

            if (indexPointAttack > -1)
            {
                showPointAttack = true;
            }
        }

        if (showPointAttack)
        {
            MathBattle.DisplaySelfPoints(currentUnit, indexPointAttack);
        }

        // The target's cells are always highlighted as an enemy place, whatever the action.
        MathBattle.DisplaySelfPoints(currentHoverUnit, EntitiesCoverage.TypeCell.PlaceEnemy);

        return action;
    }

    public static EntitiesDataBattle.DataInput GetDataInput()
    {
        // The GUI camera is raycast first and keeps a single hit. Otherwise every hit on the game
        // layers from the main camera is kept. The result is also stored in inputData.
        inputRay = gCamera.Get("MainGUICamera").ScreenPointToRay(mousePosition);
        hits = null;

        if (Physics.Raycast(inputRay, out hit, float.PositiveInfinity, LayerGUI))
        {
            hits = new RaycastHit[] { hit };
        }
        else
        {
            inputRay = gCamera.Get("MainCamera").ScreenPointToRay(mousePosition);
            hits = Physics.RaycastAll(inputRay, float.PositiveInfinity, LayerGame);
        }

        inputData = new EntitiesDataBattle.DataInput(hits, mousePosition);
        return inputData;
    }

    #endregion Input

    #region Utilites

    /// <summary>
    /// Joins the values with a trailing comma, so {1,2,3} becomes "1,2,3,"; an empty list gives an
    /// empty string.
    /// </summary>
    public static string Print(List<int> values)
    {
        string result = string.Empty;

        foreach (int value in values)
        {
            result = result + value + ",";
        }

        return result;
    }

    /// <summary>
    /// Same output format as the List overload, in the set's enumeration order.
    /// </summary>
    public static string Print(HashSet<int> values)
    {
        string result = string.Empty;

        foreach (int value in values)
        {
            result = result + value + ",";
        }

        return result;
    }

    // Применяется при переносе действий
    public static bool SkipStep(Unit warrior)
    {
        // Moves the unit to the end of the current queue and shows the wait effect. A unit already
        // marked isSkipStep returns false and keeps its place.
        if (!warrior.isSkipStep)
        {
            warrior.isSkipStep = true;

            // ожидающего юнита кидаем в конец очереди 
            listStepsWarriors.Remove(warrior);
            listStepsWarriors.Add(warrior);

            ExUnitBattle.CreateEffect(warrior, FXBattle.Wait);

            return true;
        }

        return false;
    }

    /// <summary>
    /// A 1×1 unit sets one cell. A 2×2 unit converts the index with indexInvertCell2x2 and sets a
    /// W×H block from there.
    /// </summary>
    public static void SetStatusPlace(Unit unit, int indexPoint, acCell.Status status)
    {
        if (!unit.place.is2x2)
        {
            Coverage.SetStatusCell(indexPoint, status);
        }
        else
        {
            Coverage.SetStatusPlace(debugCoverage.indexInvertCell2x2(indexPoint), unit.place.W, unit.place.H, status);
        }
    }

    public static bool GetStatusPlace(Unit unit, int indexPoint, acCell.Status status)
    {
        

        // Reads the status at the unit's localIndexPoint, using the same 1×1 and 2×2 split as
        // SetStatusPlace.
        if (!unit.place.is2x2)
        {
            return Coverage.GetStatusCell(unit.localIndexPoint, status);
        }

        return Coverage.GetStatusPlace(debugCoverage.indexInvertCell2x2(unit.localIndexPoint), unit.place.W, unit.place.H, status);
        
    }

    public static void SetStatusPlace(Unit unit, acCell.Status status)
    {
        if (!unit.place.is2x2)
        {
            Coverage.SetStatusCell(unit.localIndexPoint, status);
        }
        else
        {
            Coverage.SetStatusPlace(debugCoverage.indexInvertCell2x2(unit.localIndexPoint), unit.place.W, unit.place.H, status);
        }
    }

    public static Unit CreateUnit(GameObject prefab, int point, bool addToList)
    {
        // A 2×2 prefab converts the requested point with indexCell2x2 before positioning. The
        // converted index is stored as localIndexPoint, and the unit's cells are locked so no
        // other unit can be placed over them.
        Unit uPrefab = prefab.GetComponent<Unit>();

        int indexPoint = uPrefab.place.is2x2 ? debugCoverage.indexCell2x2(point) : point;

        Vector3 pos = debugCoverage.positionCell(indexPoint, uPrefab.place.is2x2);
        Unit u = Creator.InstantiateGet<Unit>(prefab, pos, Quaternion.identity);

        u.localIndexPoint = indexPoint;
        SetStatusPlace(u, acCell.Status.Lock);

        if (addToList)
            warriors.Add(u);

        return u;
    }

    private Unit GetHoverMouseUnit
    {
        get
        {
            // A unit on the side opposite the acting unit is returned at once. Otherwise the first
            // same-side unit hit is returned, or null.
            Ray ray = Camera.main.ScreenPointToRay(mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, layerUnit);

            Unit warrior = null;

            if (hits != null)
            {
                foreach (RaycastHit hit in hits)
                {
                    var unit = hit.collider.GetComponent<Unit>();
                    // Персонаж перевыбирается только при наводке на союзного
                    if (unit.isEnemy != currentUnit.isEnemy)
                    {
                        return unit;
                    }
                    else if (!warrior) warrior = unit;
                }
            }

            return warrior;
        }
    }

    /// <summary>
    /// Атрибуты, хранимые в prefab
    /// </summary>
    public Transform effectDamage;

    /// <summary>
    /// Prefab for the text label that ShowInfoText spawns.
    /// </summary>
    public TextMesh prefabTextWorld;

    /// <summary>
    /// Physics layer mask that GetHoverMouseUnit raycasts against.
    /// </summary>
    public LayerMask layerUnit;

    /// <summary>
    /// Marker textures: index 0 for the player's turn, index 1 for an enemy turn.
    /// </summary>
    public Texture[] selectedTexture = new Texture[2];

    private Transform selectedPlace;

    /// <summary>
    /// Визуализирует числа на юнитах.
    /// </summary>
    /// <param name="position"></param>
    /// <param name="text"></param>
    /// <param name="colorSet"></param>
    public static void ShowText(Vector3 position, string text, Color colorSet, float multyScale, Vector3 moved, float speed)
    {
        // Starts a floating text on the battle instance, so it keeps animating regardless of which
        // unit caused it.
        Instance.StartCoroutine(_ShowText(position, text, colorSet, multyScale, moved, speed));
    }

    private static IEnumerator _ShowText(Vector3 position, string text, Color colorSet, float multyScale, Vector3 moved, float speed)
    {
        Transform txtDamage = Creator.Instantiate<Transform>(Instance.effectDamage);
        txtDamage.position = position;
        TextMesh mesh = txtDamage.GetComponent<TextMesh>();

        mesh.text = text;
        Material txtMaterial = mesh.GetComponent<Renderer>().material;
        mesh.GetComponent<Renderer>().material.color = colorSet;

        // The label lives 1 s of realtime. It moves by moved × speed per second, grows toward
        // multyScale times its size only when multyScale > 1, and fades alpha by 0.9 per second,
        // leaving about 0.1 at the end.
        float endTime = Time.realtimeSinceStartup + 1f;

        Vector3 endScale = txtDamage.localScale * multyScale;

        while (Time.realtimeSinceStartup < endTime)
        {
            // Позиция
            yield return null;

            // The loop stops if the label was destroyed elsewhere.
            if (!txtDamage) yield break;

            txtDamage.Translate(moved * Time.smoothDeltaTime * speed, Space.World);

            // multyScale для урона 1f
            if (multyScale > 1f) txtDamage.localScale = Vector3.Lerp(txtDamage.localScale, endScale, Time.smoothDeltaTime);

            // Material opacity
            Color buf = txtMaterial.color;

            if (buf.a > 0)
            {
                buf.a -= Time.smoothDeltaTime * 0.9f;
                txtMaterial.color = buf;
            }
        }

        Destroy(txtDamage.gameObject);
    }

    /// <summary>
    /// Показывает инфу работы нового скилла.
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private IEnumerator ShowInfoText(string text)
    {
        // The label grows over about 3 s (rate 1/3) to five times the battle object's scale. Past
        // t = 0.4, about 1.2 s, it fades at 3 alpha per second and is destroyed when t reaches 1.
        TextMesh label = Creator.Instantiate<TextMesh>(Instance.prefabTextWorld);
        label.text = text;

        Transform trans = label.transform;
        Material material = label.GetComponent<Renderer>().material;

        material.color = Color.red;

        float t = 0;
        float rate = 1f / 3;

        Vector3 start = this.transform.localScale;
        Vector3 end = start * 5;

        while (t < 1.0f)
        {
            yield return null;

            t += Time.smoothDeltaTime * rate;

            trans.localScale = Vector3.Lerp(start, end, t);

            if (t > 0.4f)
            {
                Color color = material.color;

                if (color.a > 0f)
                {
                    color.a -= Time.smoothDeltaTime * 3f;
                    material.color = color;
                }
            }
        }
        Destroy(label.gameObject);
    }

    private static IEnumerator _Finish(bool win)
    {
        //  Задержка для отображения полного финала,
        //  если умерший юнит находится сверху остальных юнитов.
        yield return new WaitForSeconds(2f);
        // Input is unblocked and the win or loss window opens only after a 2 s wait.
        isBlock = false;
        mWinLostBattle.Initiate(win, true);
    }

    /// <summary>
    /// Returns the living unit of the opposite side nearest in world distance. It returns null for
    /// a null unit or when no such unit lives.
    /// </summary>
    public static Unit GetClosestEnemy(Unit _unit)
    {
        if (_unit == null)
            return null;

        float dist = float.MaxValue;
        Unit closestEnemy = null;

        Vector3 pos = _unit.transform.position;

        foreach (var w in livingWarriors)
        {
            if (_unit.isEnemy != w.isEnemy)
            {
                float checkDist = Vector3.Distance(pos, w.cachedTransform.position);
                if (checkDist < dist)
                {
                    dist = checkDist;
                    closestEnemy = w;
                }
            }
        }
        return closestEnemy;
    }

    /// <summary>
    /// Текущий выбранный юнит, который выбирается из оставшейся очереди
    /// </summary>
    public static Unit currentUnit = null;

    /// <summary>
    /// Assigning a unit hands it the turn, and null is ignored. The setter moves the step flag and
    /// the marker and refreshes the queue panel. Auto combat and enemy units then run AutoStep, a
    /// rabid unit is forced to attack, and a player's unit or the hero gets its buttons and input.
    /// </summary>
    public static Unit selectedUnit
    {
        get
        {
            return currentUnit;
        }
        set
        {
            if (!value) return;

            lastHoverEnemy = null;

            currentUnit = value;

        

            // Only one unit has myStep set; the previous holder's flag is cleared first.
            if (lastStepUnit) lastStepUnit.myStep = false;

            currentUnit.myStep = true;
            lastStepUnit = currentUnit;

            stepMainHero = currentUnit.MainHero;
            stepEnemy = currentUnit.isEnemy;


            isDelayedNextStep = false;
            mGUIBattle.UpdateStepsWarriors(new List<Unit>(listStepsWarriors), warriors, comparer);


            // The marker takes the enemy texture on enemy turns and sits on the unit's position.
            Instance.selectedPlace.GetComponent<Renderer>().material.mainTexture = currentUnit.isEnemy ? Instance.selectedTexture[1] : Instance.selectedTexture[0];
            Instance.selectedPlace.position = value.transform.position;
            Instance.selectedPlace.GetComponent<Renderer>().enabled = true;
            FieldCells.DisplayClean();

            // In auto combat, reachable cells are refreshed for non-hero units, the button panel
            // is hidden, and AutoStep plays the turn without opening input.
            if (autoCombat)
            {
                if (!stepMainHero)
                {
                    MathBattle.UpdateReachablePoints(currentUnit, currentUnit.currentSpeed);
                }

                mGUIBattle.ShowDownButtonsPanel = false;


                currentUnit.AutoStep();


                return;
            }

            if (!stepMainHero)
            {
                MathBattle.UpdateReachablePoints(currentUnit, currentUnit.currentSpeed);


                // A rabid unit attacks a random neighbour. With none, it takes the first living
                // unit of any side with a cell beside it, or at least a closest cell, and attacks
                // deferred. With none at all, the run as None simply ends its turn.
                if (currentUnit.isHangingSkillEffect(WarriorSkill.Rabid)) // Бешенство при наложении эффекта
                {
                    Unit u = ExUnitBattle.RandomNeighbor(currentUnit);
                    EntitiesDataBattle.ActionBattle action = EntitiesDataBattle.ActionBattle.None;

                    if (u == null)
                    {
                        foreach (var w in livingWarriors)
                        {
                            if (w == currentUnit) continue;

                            indexPointAttack = MathBattle.FindClosestNearbyPoint(currentUnit, w);

                            if (indexPointAttack > -1)
                            {
                                u = w;
                                break;
                            }

                            indexPointAttack = MathBattle.FindClosestPoint(currentUnit, w);

                            if (indexPointAttack > -1)
                            {
                                u = w;
                                break;
                            }
                        }

                        if (u != null)
                            action = EntitiesDataBattle.ActionBattle.AttackDeffered;
                    }
                    else
                        action = EntitiesDataBattle.ActionBattle.Attack;

                    RunActionPlayer(action, currentUnit, u, indexPointAttack, true);
                    return;
                }
            }


            // set info panel for player;
            if (!currentUnit.isEnemy)
            {

                myWin.Panel(_WindowPanel.Window.BattleWarriorInfo, false);

                // если походил главный герой
                if (stepMainHero)
                {
                    // On the hero's turn the spell-book button is dimmed to half alpha while GCD
                    // runs, and unit skills are hidden.
                    mGUIBattle.Button(3).background.alpha = GCDCounter > 0 ? 0.5f : 1f;

                    mGUIBattle.Button(3).Show = true;
                    mGUIBattle.Button(1).Show = false;

                    mGUIBattle.ShowPanelSkillWarrior = false;

                    mGUIBattle.Button(2).background.width = 155;

                    mGUIBattle.UpdateGCDCounter(GCDCounter);

                    Instance.selectedPlace.transform.localScale = new Vector3(2f, 2f, 2f);
                }
                else
                {
                    mGUIBattle.Button(1).Show = true;
                    mGUIBattle.Button(3).Show = false;

                    mGUIBattle.UpdateGCDCounter(0);

                    mGUIBattle.ShowPanelSkillWarrior = true;

                    mGUIBattle.Button(2).background.width = 388;

                    Instance.selectedPlace.transform.localScale = new Vector3(1.45f, 1.45f, 1.45f);

                    // A unit's turn shows its reachable cells and loads its available active
                    // skills into the panel.
                    MathBattle.DisplayReachablePoints(currentUnit, true);


                    // Применение скилов к юниту.

                    mGUIBattle.ApplySkillsWarrior(currentUnit.availableActiveSkills);


                }

                mGUIBattle.ShowDownButtonsPanel = true;

                //  Не приходится у юнита наводить курсор на поле боя, так как уже установлен вном местоположении
                //------------------------

                UpdateDataInput(needUpdate: true);

                // Input is unblocked only after the hover state has been rebuilt for the new unit.
                isBlockActions = false;
            }
            else
            {
                // Enemy turns are played entirely by AutoStep, with the player's button panel
                // hidden.
                currentUnit.AutoStep();

                // Удаляем скиллы
                mGUIBattle.ShowDownButtonsPanel = false;
            }
        }
    }

    #region Points

    /// <summary>
    /// Немедленное действие которое будет проигрываться когда закончит ходить юнит
    /// </summary>
    public static List<int> pointsPlaceToMove = new List<int>();
    #endregion Points

    #endregion Utilites
}
