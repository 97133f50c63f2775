/*
 * Manages the player's army. Its warrior slots (itemsWarriors) are backed by a static list of
 * AvailableSquad records, and a shop works out how many of each warrior type can be bought.
 * StartInit must run first: it sets Instance, loads warrior definitions from XML and caches the
 * slot items. LoadArmy then rebuilds squads from per-profile saved strings and calls
 * UpdateContent, which recomputes caps from buildings and skills and refreshes the shop and the
 * slots. Input arrives through Click (numeric button codes) and ClickUp (drag and drop), which
 * buy, split, move, swap or merge squads and persist through SaveArmy. After battles,
 * ApplyBattleLosses or DeleteWarrior subtract losses, GetPowerSquad and chanceToWin compare side
 * strengths, and RandomSquadOfEnemies builds an enemy group scaled to the player level.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// Контролирует все что связано с армией и обучением и боевыми подразделениями
/// Не связан с анимацией и графикой
/// </summary>
public class mArmy : MonoBehaviour
{
    /// <summary>
    /// Story-line stage identifiers for pStoryLine.isFinishedEventEtap; Click uses the buy and
    /// split stages to block slot presses and splitting while training is on.
    /// </summary>
    const int Training_BuyWarriors = 301;
    const int Training_SplitWarriors = 302;
    const int Training_ToReserveWarriors = 303;
    const int Training_ToActiveWarriors = 304;

    /// <summary>
    /// Size of the starter squad created when nothing is loaded or every active squad is wiped out;
    /// CountPurchasedWarrior also subtracts it for the default type, so starter warriors do not
    /// count as purchased.
    /// </summary>
    const int minimumCountWarriors = 4;
    /// <summary>
    /// Index into listWarriors of the type used for the starter squad.
    /// </summary>
    const int defaultIndexWarrior = 0;

    /// <summary>
    /// Активная армия для боя.
    /// </summary>
    [SerializeField]
    pContainerItems activeArmy;

    /// <summary>
    /// Резервная армия
    /// </summary>
    [SerializeField]
    pContainerItems reserveArmy;

    /// <summary>
    /// Looked up by position in GetSquadOfEnemies.
    /// </summary>
    public SquadOfEnemies[] listDetachmentEnemies;

    /// <summary>
    /// Магазин для покупки воинов
    /// </summary>
    public pContainerItems shopItems;

    /// <summary>
    /// список возможных воинов
    /// </summary>
    public EntitiesDataBattle.Warrior[] listWarriors;

    /// <summary>
    /// Element 0 shows how many stay in the source squad during a split, element 1 how many move to
    /// the new squad; the Value setter writes both.
    /// </summary>
    [SerializeField]
    UILabel[] useLabels;

    /// <summary>
    /// Its 0..1 position maps to the split count in SliderClick, and InitiateSplitSliders and the
    /// plus/minus buttons write it back from the count.
    /// </summary>
    [SerializeField]
    UISlider sliderSplit;

    /// <summary>
    /// Assigned in StartInit; every static member that reaches Instance fails until that has run.
    /// </summary>
    public static mArmy Instance;
    
    /// <summary>
    /// Read through draggedItemWarrior; ClickUp hides it when a drag ends.
    /// </summary>
    [SerializeField]
    pItemWarrior _draggedItemWarrior;

    /// <summary>
    /// While true, Click refuses slot presses and splits until the matching story stages are
    /// finished; the flag is static, so it is shared by all instances.
    /// </summary>
    static bool training = false;

    /// <summary>
    /// Clears the training flag and closes the Story panel when this component is disabled, and
    /// only if training was on.
    /// </summary>
    void OnDisable()
    {
        if (training)
        {
            training = false;
            myWin.Panel(_WindowPanel.Window.Story, false);
        }
    }

    /// <summary>
    /// Strength multiplier per warrior level, indexed directly by Warrior.level (0 to 5), so ten
    /// level-3 warriors weigh 33; a level above 5 would index past the array.
    /// </summary>
    public static float[] powerLevel = new float[]
    {
        1,
        1,
        2,
        3.3f,
        10,
        15
    };

    /// <summary>
    /// Recomputes each shop type's cap, owned count and affordable count, then pushes them to the
    /// shop and refreshes every slot; it runs on load, after purchases, and on building or resource
    /// change events while the Army window is open.
    /// </summary>
    public static void UpdateContent()
    {
        pSkills.dataSkill skill = Player.GetSkill(pSkills.pID.Leader);

        // Leader skill value becomes the price factor read by priceWarrior; without the skill,
        // prices are unchanged.
        priceKef = skill != null ? skill.value : 1;

        EntitiesDataBattle.Warrior warrior = null;

        // Only the first shopItems.countItems entries of listWarriors are reset and recomputed
        // here, so that count must not exceed listWarriors.Length.
        int countItems = Instance.shopItems.countItems;

        for (int i = 0; i < countItems; i++)
        {
            warrior = Instance.listWarriors[i];

            // Reset first because every count below is accumulated with +=.
            warrior.countAll = 0;
            warrior.countAvailable = 0;
            warrior.countMaxPossible = 0;

            //подсчет доступного количества 
            List<Build> builds = gDataLocations.GetObjectsNames<Build>(warrior.buy.idRequiredBuilding);

            foreach (Build current in builds)
            {
                // Each building named by buy.idRequiredBuilding adds capacity by level through
                // AddWarrior; two level-1 Barracks give 6 + 6 = 12.
                warrior.countMaxPossible += AddWarrior(current.Level, current.prefabName);
            }

            // Keeps the building-only cap, before the skill bonuses below are added to
            // countMaxPossible.
            warrior.countRequiredBuilding = warrior.countMaxPossible;
        }

        warrior = Instance.listWarriors[0];

        skill = Player.GetSkill(pSkills.pID.HunterBonus);

        if (skill != null)
        {
            // Hunter and Jagular bonuses add the rounded skill value to those types' caps; the
            // enum value is used as the array index, so listWarriors must be ordered like
            // WarriorTag.
            warrior = Instance.listWarriors[(int)EntitiesDataBattle.WarriorTag.Hunter];
            warrior.countMaxPossible += Mathf.RoundToInt(skill.value);
        }

        skill = Player.GetSkill(pSkills.pID.JaguarBonus);

        if (skill != null)
        {
            warrior = Instance.listWarriors[(int)EntitiesDataBattle.WarriorTag.Jagular];
            warrior.countMaxPossible += Mathf.RoundToInt(skill.value);
        }

        // считаем кол-во воинов в армии
        foreach (AvailableSquad current in ListAvailableWarriors)
        {
            // Owned count sums squads in every slot, active and reserve alike.
            warrior = Instance.listWarriors[current.IndexWarrior];

            warrior.countAll += current.count;
        }

        //заполнение контента в магазине
        for (int i = 0; i < countItems; i++)
        {
            warrior = Instance.listWarriors[i];

            // Affordable count is the resource amount divided by the discounted price, floored: 95
            // of the resource at price 10 gives 9.
            int countCanPurchase = Mathf.FloorToInt((Player.Get(warrior.buy.price.type) / priceWarrior(warrior.buy.price.count)));

            // Free room under the cap, clamped at zero: cap 12 with 10 owned leaves 2.
            int possiblePurchase = warrior.countMaxPossible - warrior.countAll;

            if (possiblePurchase < 0) possiblePurchase = 0;

            warrior.maxCountCanBuy = countCanPurchase;

            warrior.maxCountCanAdd = possiblePurchase;

            // The shop offer is the smaller of room and affordability, but only when both are
            // positive; otherwise countAvailable stays at the 0 set above. Room 2 with 9
            // affordable offers 2.
            if (possiblePurchase > 0 && countCanPurchase > 0)
            {
                if (possiblePurchase > countCanPurchase) possiblePurchase = countCanPurchase;

                warrior.countAvailable = possiblePurchase;
            }

            // Funds are judged independently of capacity, so a type at its cap can still show
            // enough funds.
            warrior.enoughFunds = countCanPurchase > 0;
        }

        Instance.shopItems.ApplyContent<EntitiesDataBattle.Warrior>
            (new List<EntitiesDataBattle.Warrior>
                 (Instance.listWarriors), true);

        // Slot labels show count against countMaxPossible, so they are refreshed after the caps
        // change.
        UpdateItemsActivedArmy();
    }

    /// <summary>
    /// Опускание предмета (драг-н-дроп)
    /// </summary>
    public static void ClickUp(Collider upInfo)
    {
        // Runs before any check so that every outcome ends the drag.
        draggedItemWarrior.gameObject.SetActive(false);
        myInput.isObjectDragged = false;

        if (upInfo != null)
        {
            // The target slot number is parsed from the collider name; only 0 to 12 are accepted,
            // and numbers below 6 count as the active zone.
            myInput.guiHit upWar = new myInput.guiHit(upInfo.name);

            if (upWar.num > -1 && upWar.num < 13)
            {
                bool activeToZone = upWar.num < 6;

                int selectedItemIndex = pItemWarrior.Selected.AvailableWarrior.IndexItem;

                // Moving a squad from the active zone to reserve is refused with Label(100) when
                // no other active slot (0 to 5) holds warriors, so the active army never empties
                // this way. With only slot 2 filled, dragging it to slot 8 is refused.
                bool hasOtherActiveWarriors = true;

                if (activeToZone == false && selectedItemIndex < 6)
                {
                    hasOtherActiveWarriors = false;

                    for (int i = 0; i < 6; i++)
                    {
                        if (itemsWarriors[i].countWarriors > 0 && i != selectedItemIndex)
                        {
                            hasOtherActiveWarriors = true;
                            break;
                        }
                    }
                }

                if (hasOtherActiveWarriors == false)
                {
                    BrameroSpeak.ShowMessage(LangXML.Label(100));
                }
                else
                {
                    // Counted for every drop that passes the guard, including same-slot drops that
                    // end in the fallback at the bottom.
                    mQuest.UpdateConditions(activeToZone ? "ToActiveWarriors" : "ToReserveWarriors", 1);

                    //если свободно то переносим
                    if (itemsWarriors[upWar.num].isFree)
                    {
                        // Empty target: the squad takes the new slot, its IndexItem is updated,
                        // and the source slot is cleared.
                        itemsWarriors[upWar.num].ApplyContent<AvailableSquad>(pItemWarrior.Selected.AvailableWarrior);
                        itemsWarriors[upWar.num].AvailableWarrior.IndexItem = upWar.num;

                        itemsWarriors[selectedItemIndex].AvailableWarrior = null;

                        pItemWarrior.Selected = null;

                        SaveArmy();

                        return;
                    }
                    else
                    {
                        //если меняем местами
                        if (pItemWarrior.Selected.AvailableWarrior.IndexWarrior !=
                            itemsWarriors[upWar.num].AvailableWarrior.IndexWarrior)
                        {
                            AvailableSquad dropItem =
                                itemsWarriors[upWar.num].AvailableWarrior;

                            AvailableSquad dragItem =
                                itemsWarriors[selectedItemIndex].AvailableWarrior;

                            itemsWarriors[upWar.num].ApplyContent<AvailableSquad>(dragItem);
                            itemsWarriors[upWar.num].AvailableWarrior.IndexItem = upWar.num;

                            itemsWarriors[selectedItemIndex].ApplyContent<AvailableSquad>(dropItem);
                            itemsWarriors[selectedItemIndex].AvailableWarrior.IndexItem = selectedItemIndex;

                            pItemWarrior.Selected = null;

                            SaveArmy();

                            return;
                        }
                        else
                        {
                            // объединяем ячейки при одном ID
                            if ((pItemWarrior.Selected.AvailableWarrior.IndexWarrior == itemsWarriors[upWar.num].AvailableWarrior.IndexWarrior) && selectedItemIndex != upWar.num)
                            {
                                int maxCountWarriors =
                                    Instance.listWarriors[itemsWarriors[upWar.num].AvailableWarrior.IndexWarrior].
                                             countMaxPossible;

                                if (itemsWarriors[upWar.num].AvailableWarrior.count
                                  + pItemWarrior.Selected.AvailableWarrior.count <= maxCountWarriors)
                                {
                                    // Everything fits: the source count becomes 0 and the squad is
                                    // removed from the list below.
                                    itemsWarriors[upWar.num].AvailableWarrior.count
                                        += pItemWarrior.Selected.AvailableWarrior.count;
                                    pItemWarrior.Selected.AvailableWarrior.count = 0;
                                }
                                else
                                {
                                    itemsWarriors[selectedItemIndex].AvailableWarrior.count
                                        -= maxCountWarriors - itemsWarriors[upWar.num].AvailableWarrior.count;

                                    itemsWarriors[upWar.num].AvailableWarrior.count =
                                        maxCountWarriors;

                                    itemsWarriors[selectedItemIndex].label.text
                                    = itemsWarriors[selectedItemIndex].AvailableWarrior.count + "/" + maxCountWarriors;

                                    pItemWarrior.Selected.Show = true;
                                }

                                itemsWarriors[upWar.num].label.text
                                = itemsWarriors[upWar.num].AvailableWarrior.count + "/" + maxCountWarriors;

                                // Empty squads are removed from the list without saving here;
                                // SaveArmy below runs once and nulls slots with count under 1.
                                if (itemsWarriors[upWar.num].AvailableWarrior.count < 1)
                                    AddWar(itemsWarriors[upWar.num].AvailableWarrior, false, false);

                                if (pItemWarrior.Selected.AvailableWarrior.count < 1)
                                    AddWar(pItemWarrior.Selected.AvailableWarrior, false);

                                pItemWarrior.Selected = null;

                                SaveArmy();

                                return;
                            }
                        }
                    }
                }
            }
        }

        // Fallback for drops outside a slot, on an invalid number, refused by the guard, or onto
        // the same slot: the dragged item is shown again and the selection is cleared.
        pItemWarrior.Selected.Show = true;

        pItemWarrior.Selected = null;
    }

    /// <summary>
    /// Текущий состав активной армии.
    /// </summary>
    public static List<AvailableSquad> currentSquad
    {
        // Builds the squads sent into battle: one new AvailableSquad per listed squad whose
        // IndexItem is below activeArmy.countItems.
        get
        {
            List<AvailableSquad> tmpSquad = new List<AvailableSquad>();

            int activeZoneRange = Instance.activeArmy.countItems;

            foreach (AvailableSquad current in ListAvailableWarriors)
            {
                //обрабатывает только активные воины, резервные не трогать
                if (current.IndexItem < activeZoneRange)
                {
                    tmpSquad.Add(new AvailableSquad(current));
                }
            }

            return tmpSquad;
        }
    }

    /// <summary>
    /// уменьшает количество юнитов после боя
    /// </summary>
    public static void ApplyBattleLosses
        (List<EntitiesDataBattle.Statistic.StataWarrior> losses)
    {
        //проверяем что был хоть 1 урон
        if (losses.Count > 0)
        {
            // Logs each reported loss before processing.
            foreach (EntitiesDataBattle.Statistic.StataWarrior current in losses)
            {
                Debug.LogError("type " + current.tag + " count " + current.count);
            }

            // Stays true only while no matched squad survived; together with needSave this decides
            // whether the starter squad is restored.
            bool all = true;

            int activeZoneRange = Instance.activeArmy.countItems;

            bool needSave = false;

            // перепроверка на лоссы получить тип+кол-во юнитов
            foreach (EntitiesDataBattle.Statistic.StataWarrior current in losses)
            {
                int count = current.count;

                // Walks the list from the end so that removing the current entry via AddWar does
                // not shift entries not yet visited.
                int index = ListAvailableWarriors.Count;

                while (index > 0)
                {
                    AvailableSquad availableWarrior = ListAvailableWarriors[index -= 1];

                    // Reserve squads never take losses.
                    if (availableWarrior.IndexItem >= activeZoneRange) continue;

                    if (GetWarrior(availableWarrior.IndexWarrior).tag.Equals(current.tag))
                    {
                        // Overflow carries on: a loss of 7 against a squad of 5 leaves -5 + 7 =
                        // -2, so count becomes 2 for the next squad with the same tag.
                        availableWarrior.count -= count;

                        needSave = true;

                        if (availableWarrior.count <= 0)
                        {
                            count = Mathf.Abs(availableWarrior.count);

                            // The emptied slot is hidden and marked free, and the squad is removed
                            // from the list and saved.
                            itemsWarriors[availableWarrior.IndexItem].Show = false;

                            itemsWarriors[availableWarrior.IndexItem].isFree
                                = true;

                            AddWar(ListAvailableWarriors[index], false);
                        }
                        else
                        {
                            // A surviving squad absorbs the rest of the loss, so the carry ends
                            // and the starter squad is not needed.
                            itemsWarriors[availableWarrior.IndexItem].UpdateContent();

                            count = 0;

                            all = false;
                        }
                            
                        if (count < 1) break;
                    }
                }
            }

            if (all && needSave)
            {
                // Starter top-up is the minimum minus default-type warriors still listed in any
                // slot, but never below 1; with 3 left in reserve, 1 is added.
                int defWarrior = minimumCountWarriors;

                foreach (AvailableSquad current in ListAvailableWarriors)
                {
                    if (current.IndexWarrior == defaultIndexWarrior)
                        defWarrior -= current.count;
                }

                if (defWarrior < 1) defWarrior = 1;

                AvailableSquad newWar
                    = new AvailableSquad(defaultIndexWarrior, 0, defWarrior);

                // Cap for the default type is reset to the minimum, matching LoadArmy's starter
                // squad.
                GetWarrior(defaultIndexWarrior).countMaxPossible = minimumCountWarriors;

                AddWar(newWar, true);

                itemsWarriors[newWar.IndexItem].ApplyContent<AvailableSquad>(newWar);
            }

            // Saved whenever any loss was reported, even if none matched.
            SaveArmy();
        }
    }

    /// <summary>
    /// Обновление список армии.
    /// </summary>
    public static void UpdateItemsActivedArmy()
    {
        // Lets every slot rebuild its own display from its current squad.
        int countItems = itemsWarriors.Length;

        for (int i = 0; i < countItems; i++)
        {
            itemsWarriors[i].UpdateContent();
        }
    }

    /// <summary>
    /// Количество воинов по ID в армии
    /// </summary>
    public static int CountPurchasedWarrior(int indexWarrior)
    {
        // Totals warriors of one type across all slots; for the default type, the starter minimum
        // is subtracted, so 3 default warriors give -1.
        int countPurchase = 0;

        for (int i = 0; i < itemsWarriors.Length; i++)
        {
            if (itemsWarriors[i].AvailableWarrior != null)
            {
                if (itemsWarriors[i].AvailableWarrior.IndexWarrior == indexWarrior)
                    countPurchase += itemsWarriors[i].AvailableWarrior.count;
            }
        }


        if (indexWarrior == defaultIndexWarrior)
            countPurchase -= minimumCountWarriors;

        return countPurchase;
    }

    /// <summary>
    /// покупка воинов.
    /// </summary>
    void Buy(int count)
    {
        // Zero or negative counts are ignored, and so is a purchase with no free slot and no
        // existing squad of the selected type.
        if (count < 1) return;

        if (indexFreeItemWarrior() < 0 && !ListAvailableWarriors.Exists(x => x.IndexWarrior == currentSelectingWarriors)) return;

        // Full cost is charged up front with the discounted price: 5 warriors at price 10 with
        // factor 0.8 cost 5 × 8 = 40. currentSelectingWarriors here is the warrior type index set
        // by Click.
        Player.Add(listWarriors[currentSelectingWarriors].buy.price.type,
            -count * priceWarrior(listWarriors[currentSelectingWarriors].buy.price.count), false);

        mQuest.UpdateConditions(count, "BuyWarriors", "BuyWarriors" + currentSelectingWarriors);

        int countAvailableWarriors = ListAvailableWarriors.Count;

        // Existing squads of the type are topped up to the cap one by one, updating labels, shop
        // data and saves after each, and the method returns once nothing remains. With cap 12 and
        // a squad of 9, buying 5 fills it to 12 and carries 2 on.
        for (int i = 0; i < countAvailableWarriors; i++)
        {
            if (ListAvailableWarriors[i].IndexWarrior == currentSelectingWarriors)
            {
                int maxCountWarriors =
                    Instance.listWarriors[ListAvailableWarriors[i].IndexWarrior].
                             countMaxPossible;

                if (ListAvailableWarriors[i].count + count <= maxCountWarriors)
                {
                    ListAvailableWarriors[i].count += count;
                    count = 0;
                }
                else
                {
                    count -= maxCountWarriors - ListAvailableWarriors[i].count;

                    ListAvailableWarriors[i].count = maxCountWarriors;
                }

                itemsWarriors[ListAvailableWarriors[i].IndexItem].label.text
                    = ListAvailableWarriors[i].count + "/" +
                    listWarriors[ListAvailableWarriors[i].IndexWarrior].
                    countMaxPossible;

                UpdateContent();

                SaveArmy();

                if (count == 0) return;
            }
        }

        // создаем свежую ячейку и закидываем все в нее
        AvailableSquad updatedWar = new AvailableSquad();

        updatedWar.count = count;
        updatedWar.IndexWarrior = currentSelectingWarriors;
        updatedWar.IndexItem = indexFreeItemWarrior();

        itemsWarriors[updatedWar.IndexItem].ApplyContent<AvailableSquad>(updatedWar);

        AddWar(updatedWar, true);

        UpdateContent();
    }

    /// <summary>
    /// Adds or removes a squad in the static list and saves unless needSave is false; callers that
    /// save later pass false.
    /// </summary>
    static void AddWar(AvailableSquad w, bool add, bool needSave = true)
    {
        if (add)
        {
            ListAvailableWarriors.Add(w);
        }
        else
        {
            ListAvailableWarriors.Remove(w);
        }

        if (needSave)
            SaveArmy();
    }

    /// <summary>
    /// Persists the first six slots under keys of profile name, the Warrior save key and the slot
    /// number; LoadArmy reads the same six keys. A slot whose squad count fell under 1 is nulled
    /// first and stored as an empty string.
    /// </summary>
    public static void SaveArmy()
    {
        if (BrameroPlayerPrefs.Instance != null)
        {
            for (int i = 0; i < 6; i++)
            {
                //обнуляем почищенные ячейки
                if (itemsWarriors[i].AvailableWarrior != null
                    && itemsWarriors[i].AvailableWarrior.count < 1)
                {
                    itemsWarriors[i].AvailableWarrior = null;
                }

                if (itemsWarriors[i].AvailableWarrior != null)
                {
                    BrameroPlayerPrefs.Instance.SetString(Player.ProfileName
                          + BrameroPlayerPrefs.SaveKey.Warrior + i,
                          itemsWarriors[i].AvailableWarrior.SaveData(), true);
                }
                else
                {
                    BrameroPlayerPrefs.Instance.SetString(Player.ProfileName
                          + BrameroPlayerPrefs.SaveKey.Warrior + i, string.Empty, true);
                }
            }
        }
    }

    /// <summary>
    /// Moves currentSplitCount warriors from the squad in slot currentSelectingWarriors into a new
    /// squad in the first free slot. It acts only when both parts stay non-empty: splitting 3 from
    /// 10 leaves 7, labelled 7 over the type cap.
    /// </summary>
    void SplitWarriors()
    {
        if (currentSplitCount > 0 && currentSplitCount < maximumSplitCount)
        {

            int indexFree = indexFreeItemWarrior();

            if (indexFree > -1)
            {
                AvailableSquad newWar = new AvailableSquad();

                newWar.IndexWarrior = itemsWarriors[currentSelectingWarriors]
                    .AvailableWarrior.IndexWarrior;

                newWar.IndexItem = indexFree;

                newWar.count = currentSplitCount;

                itemsWarriors[newWar.IndexItem].ApplyContent<AvailableSquad>(newWar);

                AddWar(newWar, true);

                itemsWarriors[currentSelectingWarriors].AvailableWarrior.count =
                    maximumSplitCount - currentSplitCount;

                itemsWarriors[currentSelectingWarriors].label.text
                    = (maximumSplitCount - currentSplitCount) + "/"
                    + Instance.listWarriors[itemsWarriors[currentSelectingWarriors].AvailableWarrior.IndexWarrior].countMaxPossible;

                mQuest.UpdateConditions("SplitWarriors", currentSplitCount);
            }
            else
            {
                // Without a free slot, nothing changes apart from this log.
                Debug.LogError("not free item");
            }
        }


        // Saved in every case, including when no split happened.
        SaveArmy();
    }

    /// <summary>
    ///Высчитывает общую силу в числах
    /// </summary>
    ///<param name="squad">Отряд</param>
    public static float GetPowerSquad(List<EntitiesDataBattle.Statistic.StataWarrior> squad)
    {
        float power = 0;

        for (int i = squad.Count, j = 0; j < i; j++)
        {
            power += powerLevel[
                GetWarrior(squad[j].tag).level]
                         *
                         squad[j].count;
                
        }

        return power;
    }

    /// <summary>
    ///Высчитывает общую силу в числах
    /// </summary>
    ///<param name="squad">Отряд</param>
    public static float GetPowerSquad(List<SquadOfEnemies.Content> squad)
    {
        // A null list counts as zero strength.
        if (squad == null)
        {
            return 0;
        }

        float power = 0;

        for (int i = squad.Count, j = 0; j < i; j++)
        {
            // Any entry whose lookup fails is logged and left out of the sum instead of stopping
            // the loop.
            try
            {
                power += powerLevel[
                    GetWarrior(squad[j].tag).level]
                             *
                             squad[j].count;
            }
            catch
            {
                Debug.LogError(squad[j].tag);
                Debug.LogError(GetWarrior(squad[j].tag).level);
            }
           
        }

        return power;
    }

    /// <summary>
    ///Высчитывает общую силу в числах
    /// </summary>
    ///<param name="squad">Отряд</param>
    public static float GetPowerSquad(List<AvailableSquad> squad)
    {
        float power = 0;

        for (int i = squad.Count, j = 0; j < i; j++)
        {
            // Same sum, with squads resolved by warrior index instead of tag.
            power += powerLevel[
                GetWarrior(squad[j].IndexWarrior).level]
                         *
                         squad[j].count;
        }

        return power;
    }

    /// <summary>
    /// Функция для показа процента шанса на победу
    /// </summary>
    /// <param name="enemySquad">Вражеский отряд</param>
    /// <param name="alliesSquad">Отряд союзников</param>
    /// <returns>Возвращает текстовую сторну в зависимости от шанса</returns>
    public static string chanceToWin(List<SquadOfEnemies.Content> enemySquad, List<AvailableSquad> alliesSquad)
    {
        // Compares allied strength to enemy strength and returns Label(118) followed by a rating
        // label.
        float enemyPower = GetPowerSquad(enemySquad);

        float alliesPower = GetPowerSquad(alliesSquad);

        // Float division: zero enemy strength gives infinity when allies have strength, which
        // picks the best rating, and NaN when both are zero, which falls through to Label(123).
        float chance = alliesPower/enemyPower; // Шанс победы

        // Сторка вывода данных
        string message = LangXML.Label(118) + " ";

        // Ratios above 2, 1.5, 1 and 0.5 pick labels 119 to 122, and anything lower picks 123;
        // allies 30 against enemies 20 give exactly 1.5, which is not above 1.5, so Label(121).
        if (chance > 2)
        {
            message += LangXML.Label(119);
        }
        else if (chance > 1.5f)
        {
            message += LangXML.Label(120);
        }
        else if (chance > 1f)
        {
            message += LangXML.Label(121);
        }
        else if (chance > 0.5f)
        {
            message += LangXML.Label(122);
        }
        else
        {
            message += LangXML.Label(123);
        }

        return message;
    }

    /// <summary>
    /// Generates an enemy group whose warrior types and counts scale with the player level, then
    /// splits entries until it holds up to six.
    /// </summary>
    public List<SquadOfEnemies.Content> RandomSquadOfEnemies
    {
        get
        {
            List<SquadOfEnemies.Content> random
                = new List<SquadOfEnemies.Content>();

            float playerLevel = Player.Level;

            float levelSquad = playerLevel;

            if (playerLevel > 10)
            {
                // Unity's integer Random.Range excludes its maximum, so the offset runs from -4 to
                // 3, and only above level 10.
                levelSquad += Random.Range(-4, 4);
            }

            if (levelSquad < 1) levelSquad = 1;

            int maxValuesInSquad = 8 ;

            // Half the time a single type; otherwise 2 to 7 types, since the maximum 8 is
            // excluded.
            int countValues = Random.Range(0.0f, 1.0f) < 0.5f ? 1 : Random.Range(2, maxValuesInSquad);

            List<EntitiesDataBattle.Warrior> availableWarriors 
                = new List<EntitiesDataBattle.Warrior>();

            int countAvailableWarriors = 0;

            for (int i = 0; i < listWarriors.Length; i++)
            {
                // A type qualifies if it is level 1, or if both the player level and levelSquad
                // exceed its power + 0.01; it must also be marked enemy or any. At player level 5,
                // a level-2 type (1.01) qualifies and a level-4 type (10.01) does not.
                float warriorPower = powerLevel[listWarriors[i].level] + 0.01f;

                if (listWarriors[i].level == 1 ||
                    (playerLevel > warriorPower && warriorPower < levelSquad))
                {
                    if (listWarriors[i].settlement == 
                        EntitiesDataBattle.WarriorSettlement.enemy || listWarriors[i].settlement==EntitiesDataBattle.WarriorSettlement.any)
                    {
                        availableWarriors.Add(listWarriors[i]);
                        countAvailableWarriors += 1;
                    }
                }
            }

            int countValuesInSquad = 0;

            int totalCountValuesInSquad = 6;

            countAvailableWarriors = availableWarriors.Count;

            for (int i = 0; i < countValues; i++)
            {
                // Types are drawn without replacement, and the loop stops early once the pool is
                // empty.
                int indexWarrior = Random.Range(0, countAvailableWarriors);

                EntitiesDataBattle.Warrior currentWarrior = availableWarriors[indexWarrior];

                availableWarriors.RemoveAt(indexWarrior);

                countAvailableWarriors -= 1;

                // Base count is round(levelSquad × r / (level × power)) + 1 with r 3 or 4; at
                // levelSquad 5, r 4, and a level-2 type, that is 20 / 2 = 10, plus 1 = 11.
                int count = Mathf.RoundToInt(levelSquad * Random.Range(3, 5) /
                                (currentWarrior.level * powerLevel[currentWarrior.level])) + 1;

                // Lower levels get a larger bonus from the player level: the level-2 example above
                // at player level 5 adds 25, giving 36; levels other than 1 to 4 get none.
                switch (currentWarrior.level)
                {
                    case 1:
                        count += (Player.Level) * 10;
                        break;
                    case 2:
                        count += (Player.Level) * 5;
                        break;
                    case 3:
                        count += (Player.Level);
                        break;
                    case 4:
                        count += (int)(Player.Level * 0.5f);
                        break;


                }

                var part = new SquadOfEnemies.Content(currentWarrior.tag, count);

                // Stored strength weight of one warrior of this type.
                part.powerKef = currentWarrior.level * powerLevel[currentWarrior.level];

                random.Add(part);

                countValuesInSquad += 1;

                if (countAvailableWarriors < 1) break;
            }

            // If fewer than six entries exist, 1 to (6 − entries) extra splits are made; the +1
            // makes the integer range's upper end reachable.
            if (countValuesInSquad < totalCountValuesInSquad)
            {
                int free = Random.Range(1, totalCountValuesInSquad - countValuesInSquad + 1);

                if (free > 0)
                {
                    while (free > 0)
                    {
                        free -= 1;

                        if (random.Count > 1)
                        {
                            // Each pass sorts with Content.Compare and halves the first entry,
                            // keeping the larger half: 9 becomes 5 and a new entry of 4.
                            random.Sort(SquadOfEnemies.Content.Compare);
                        }

                        SquadOfEnemies.Content smallest = random[0];

                        int value = smallest.count;

                        // An entry of 0 or 1 cannot be halved, so the splitting stops.
                        if (value < 2) break;

                        int other = value - value / 2;

                        smallest.count = other;

                        random.Add(new SquadOfEnemies.Content(smallest.tag, value / 2));
                    }
                }
            }

            return random;
        }
    }

    public static SquadOfEnemies GetSquadOfEnemies(int index)
    {
        // The index must lie within listDetachmentEnemies.
        return Instance.listDetachmentEnemies[index];
    }

    /// <summary>
    /// Обновление содержимого армии.
    /// </summary>
    public static void WindowContentUpdate()
    {
        // Event handler for finished buildings and resource changes; it recomputes only when
        // myWin.isLoading is set and the Army window is open.
        if (myWin.isLoading && myWin.isOpened(_WindowPanel.Window.Army))
        {
            UpdateContent();
        }
    }
    
    /// <summary>
    /// Price factor from the Leader skill, set in UpdateContent.
    /// </summary>
    static float priceKef = 1.0f;
    /// <summary>
    /// Коэффициент цены с учетом скила.
    /// </summary>
    public static int priceWarrior(int price)
    {
        // Floored: price 25 with factor 0.9 gives 22.5, which becomes 22.
        return Mathf.FloorToInt(price * priceKef);
    }

    /// <summary>
    /// Tags of all warrior types not restricted to the colony, as strings.
    /// </summary>
    public string[] listIdEnemy
    {
        get
        {
            List<string> tags = new List<string>();

            for (int i = 0; i < listWarriors.Length; i++)
            {
                if (listWarriors[i].settlement != EntitiesDataBattle.WarriorSettlement.colony)
                {
                    tags.Add(listWarriors[i].tag.ToString());
                }
            }

            return tags.ToArray();
        }
    }

    /// <summary>
    /// Воин по тегу.
    /// </summary>
    public static EntitiesDataBattle.Warrior GetWarrior(EntitiesDataBattle.WarriorTag tag)
    {
        // Static access to the instance lookup below.
        return Instance._GetWarrior(tag);
    }

    public EntitiesDataBattle.Warrior _GetWarrior(EntitiesDataBattle.WarriorTag tag)
    {
        // Linear search by tag; returns null when no type matches or listWarriors is null.
        for (int i = listWarriors != null ? listWarriors.Length : 0, j = 0; j < i; j++)
        {
            if (tag == listWarriors[j].tag)
                return listWarriors[j];
        }

        return null;
    }

    /// <summary>
    /// Удаление потерянных воинов из армии
    /// </summary>
    public static void DeleteWarrior(List<EntitiesDataBattle.Statistic.StataWarrior> stataLossesAllies)
    {
        for (int i = 0; i < stataLossesAllies.Count; i++)
        {
            EntitiesDataBattle.Statistic.StataWarrior loss = stataLossesAllies[i];

            if (loss != null)
            {
                int count = loss.count;

                for (int j = 0; j < itemsWarriors.Length && count > 0; j++)
                {
                    if (itemsWarriors[j] == null
                        || itemsWarriors[j].AvailableWarrior == null)
                    {
                        continue;
                    }

                    if (itemsWarriors[j].AvailableWarrior.IndexWarrior
                        == (int)loss.tag)
                    {
                        // Carry works like ApplyBattleLosses: a loss of 7 on a slot of 5 leaves
                        // -2, so 2 move on; a slot of 10 keeps 3, and the carry becomes -3, which
                        // ends the inner loop.
                        itemsWarriors[j].AvailableWarrior.count -= count;

                        count = -itemsWarriors[j].AvailableWarrior.count;

                        if (itemsWarriors[j].AvailableWarrior.count < 1)
                        {
                            // Only the slot is cleared here; the squad list is brought back in
                            // line by SaveArmy and LoadArmy below.
                            itemsWarriors[j].AvailableWarrior = null;
                        }
                    }
                }
            }
        }

        SaveArmy();

        LoadArmy();
    }

    /// <summary>
    /// Resolves named UI targets to a slot button transform; unknown ids return null.
    /// </summary>
    public static Transform GetTransformItem(string id)
    {
        switch (id)
        {
            //кнопка на случайной ячейке среди активной армии
            case "RandomActiveItem":
                // Integer Random.Range excludes its maximum, so this picks slots 0 to 4 and the
                // next case picks slots 5 to 9.
                return itemsWarriors[Random.Range(0, 5)].button.collider.transform;

            case "RandomReserveItem":
                return itemsWarriors[Random.Range(5, 10)].button.collider.transform;

            // Picks the slot holding the most warriors, the first one on ties, or null when every
            // slot is empty.
            case "SplitWarriors":
                Transform transform = null;

                int countWarriors = 0;

                for (int i = 0, j = itemsWarriors.Length; i < j; i++)
                {
                    int counter = itemsWarriors[i].countWarriors;

                    if (counter > countWarriors)
                    {
                        transform = itemsWarriors[i].button.collider.transform;

                        countWarriors = counter;
                    }
                }

                return transform;
        }

        return null;
    }

    /// <summary>
    /// В данный момент перетаскиваемый элемент воина.
    /// </summary>
    public static pItemWarrior draggedItemWarrior
    {
        // The drag visual owned by the instance.
        get { return Instance._draggedItemWarrior; }
    }

    int indexFreeItemWarrior()
    {
        // Scans every slot, reserve included, and returns the first free one, or -1 when all are
        // taken.
        for (int i = itemsWarriors.Length, j = 0; j < i; j++)
        {
            if (itemsWarriors[j].isFree)
            {
                return j;
            }
        }

        return -1;
    }

    /// <summary>
    /// Slot items taken from activeArmy in StartInit; their positions are the IndexItem values
    /// stored in squads.
    /// </summary>
    static pItemWarrior[] itemsWarriors = null;

    /// <summary>
    /// Every squad currently in a slot; it must mirror slot contents, and LoadArmy replaces it
    /// entirely.
    /// </summary>
    static List<AvailableSquad> ListAvailableWarriors = new List<AvailableSquad>();

    /// <summary>
    /// Сплит
    /// </summary>
    static int maximumSplitCount = 0;

    /// <summary>
    /// Number of warriors that a split moves into the new squad.
    /// </summary>
    static int currentSplitCount = 0;

    /// <summary>
    /// Holds a warrior type index after a shop click (codes 50 and up) and a slot index after a
    /// split click (codes 30 to 42); Buy and SplitWarriors each read their own meaning.
    /// </summary>
    static int currentSelectingWarriors = -1;

    /// <summary>
    /// SliderClick ignores slider events until this real time; InitiateSplitSliders and the
    /// plus/minus buttons push it 0.25 s and 0.15 s ahead just before setting sliderSplit.value
    /// themselves.
    /// </summary>
    static float timeLastChangeSlider = 0;

    /// <summary>
    /// Rebuilds the squad list from the six saved keys; each squad is placed in its saved IndexItem
    /// slot, and an empty key hides slot i.
    /// </summary>
    internal static void LoadArmy()
    {
        ListAvailableWarriors = new List<AvailableSquad>();

        bool anyLoaded = false;

        for (int i = 0; i < 6; i++)
        {
            string dataWar = BrameroPlayerPrefs.Instance.GetString(Player.ProfileName
                 + BrameroPlayerPrefs.SaveKey.Warrior + i, string.Empty, true);

            if (dataWar != string.Empty)
            {
                AvailableSquad war = AvailableSquad.Load(dataWar);

                if (war != null)
                {
                    itemsWarriors[war.IndexItem].ApplyContent<AvailableSquad>(war);
                    AddWar(war, true, false);

                    anyLoaded = true;
                }
            }
            else
            {
                itemsWarriors[i].Show = false;
            }
        }

        // With nothing loaded, a starter squad of the minimum size is created, its type cap reset,
        // and the squad saved through AddWar.
        if (!anyLoaded)
        {
            AvailableSquad defaultSquad = new AvailableSquad
                (defaultIndexWarrior, 0, minimumCountWarriors);

            GetWarrior(defaultIndexWarrior).countMaxPossible =
                minimumCountWarriors;

            itemsWarriors[defaultSquad.IndexItem].ApplyContent<AvailableSquad>(defaultSquad);

            AddWar(defaultSquad, true);
        }

        UpdateContent();
        
        // Unsubscribing before subscribing keeps a single subscription per event across repeated
        // calls, including the reload from DeleteWarrior.
        GameWorld.OnFinishedBuilding -= WindowContentUpdate;
        Player.OnChangedResources -= WindowContentUpdate;
        GameWorld.OnFinishedBuilding += WindowContentUpdate;
        Player.OnChangedResources += WindowContentUpdate;
    }

    /// <summary>
    /// Maps the slider to a split count: below 0.01 gives 0, above 0.99 gives the full count,
    /// otherwise floor(value × max); 0.55 of 10 gives 5.
    /// </summary>
    public void SliderClick()
    {
        if (Time.realtimeSinceStartup > timeLastChangeSlider)
        {
            float value = sliderSplit.value;

            if (value < 0.01f)
            {
                Value = 0;
            }
            else if (value > 0.99f)
            {
                Value = maximumSplitCount;
            }
            else
            {
                Value = Mathf.FloorToInt(value * maximumSplitCount);
            }
        }
    }

    /// <summary>
    /// Setting the split count also refreshes both labels: with 10 warriors and 3 to split, they
    /// show 7 and 3.
    /// </summary>
    int Value
    {
        get
        {
            return currentSplitCount;
        }
        set
        {
            currentSplitCount = value;

            Instance.useLabels[0].text =
                LangXML.Label(65)
                     + (maximumSplitCount - currentSplitCount).ToString();

            Instance.useLabels[1].text =
                LangXML.Label(66)
                     + (currentSplitCount).ToString();
        }
    }

    /// <summary>
    /// Opens the split panel for a squad of max warriors, starting at half, with the slider at the
    /// matching fraction; 10 gives 5 and 0.5.
    /// </summary>
    void InitiateSplitSliders(int max)
    {
        // Delays SliderClick so that the slider assignment below is not read back as input.
        timeLastChangeSlider = Time.realtimeSinceStartup + 0.25f;

        maximumSplitCount = max;

        int value = Mathf.RoundToInt(max * 0.5f);

        Instance.Value = value;

        Instance.sliderSplit.value = max > 0 ? (value * 1.0f / max) : 0;

        myWin.Panel(_WindowPanel.Window.SubSplitSlider, true);
    }

    /// <summary>
    /// Must run before any static member: it sets Instance, loads warrior definitions from the
    /// Data/BattleWarriors XML, and caches and hides every slot.
    /// </summary>
    public void StartInit()
    {
        Instance = this;

        listWarriors = XMLLoad.Deserialize<EntitiesDataBattle.ListWarrior>
            ("Data", "BattleWarriors").list;

        itemsWarriors = new pItemWarrior[activeArmy.countItems];

        for (int i = 0; i < activeArmy.countItems; i++)
        {
            // A container item that is not a pItemWarrior becomes null here.
            itemsWarriors[i] = activeArmy[i] as pItemWarrior;
        }

        for (int i = 0; i < itemsWarriors.Length; i++)
        {
            itemsWarriors[i].Show = false;
        }

        GameWorld.OnFinishedBuilding += WindowContentUpdate;

        Player.OnChangedResources += WindowContentUpdate;
    }


    /// <summary>
    /// Dispatches army button codes: 50 and up open the purchase slider for type value − 50; 0 to
    /// 12 press a slot; 30 to 42 open the split panel for slot value − 30; 43 splits; 44 and 45
    /// step the count; 46 closes. Other codes do nothing.
    /// </summary>
    public static void Click(int value, int id)
    {
        // Ignored while the game is paused by a zero time scale, and also for id 1.
        if (Time.timeScale == 0) return;

        if (id == 1)
        {
            return;
        }

        if (value >= 50)
        {
            value -= 50;

            currentSelectingWarriors = value;

            int maxPrice = priceWarrior(Instance.listWarriors[value].buy.price.count);

            // Same affordability and room calculation as UpdateContent; with 50 of the resource,
            // price 10, cap 12 and 9 owned, the slider offers min(5, 3) = 3.
            int maxCountWarriors = Mathf.FloorToInt((
                Player.Get(Instance.listWarriors[value].buy.price.type) / maxPrice));

            int possiblePurchase = Instance.listWarriors[value].countMaxPossible
                                 - Instance.listWarriors[value].countAll;

            if (possiblePurchase > 0 && maxCountWarriors > 0)
            {
                if (possiblePurchase > maxCountWarriors) possiblePurchase = maxCountWarriors;

                SellSlider.Initiate(Instance.gameObject, possiblePurchase, maxPrice, "Buy");
            }
        }
        else
        {
            // Slot and split buttons are ignored while a slot is already selected.
            if (pItemWarrior.Selected != null)
            {
                return;
            }

            if (value >= 0 && value < 13)
            {
                // During training, a slot press is refused with Label(101) unless pStoryLine
                // reports the buy and split stages finished.
                if (training && !pStoryLine.isFinishedEventEtap(Training_BuyWarriors, Training_SplitWarriors))
                {
                    BrameroSpeak.ShowMessage(LangXML.Label(101));
                    return;
                }

                itemsWarriors[value].Press(true);
            }
            else
            {
                // Сплит юнитов
                if (value >= 30 && value < 43)
                {
                    // During training, splitting needs only the buy stage finished.
                    if (training && !pStoryLine.isFinishedEventEtap(Training_BuyWarriors))
                    {
                        BrameroSpeak.ShowMessage(LangXML.Label(101));
                    }
                    else
                    {
                        value -= 30;

                        currentSelectingWarriors = value;

                        Instance.InitiateSplitSliders(itemsWarriors[value].AvailableWarrior.count);
                    }

                    return;
                }

                switch (value)
                {
                    case 43:
                        // сплит
                        Instance.SplitWarriors();

                        myWin.Panel(_WindowPanel.Window.SubSplitSlider, false);
                        break;

                    // Minus one stops at 0 and plus one stops at the squad size; each resyncs the
                    // slider to count / max, so 4 of 10 gives 0.4.
                    case 44:
                        // минус один
                        if (currentSplitCount < 1) return;
                        Instance.Value -= 1;
                        timeLastChangeSlider = Time.realtimeSinceStartup + 0.15f;
                        Instance.sliderSplit.value = maximumSplitCount > 0 ?
                                (1.0f / maximumSplitCount * currentSplitCount) : 0;
                        break;

                    case 45:
                        // плюс один
                        if (currentSplitCount >= maximumSplitCount) return;
                        Instance.Value += 1;
                        timeLastChangeSlider = Time.realtimeSinceStartup + 0.15f;
                        Instance.sliderSplit.value = maximumSplitCount > 0 ?
                                (1.0f / maximumSplitCount * currentSplitCount) : 0;
                        break;

                    case 46:
                        // закрытие сплита
                        myWin.Panel(_WindowPanel.Window.SubSplitSlider, false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Capacity from one building by level: Barrack gives 3 × (level + 1), Barrack2 2 × (level +
    /// 1), and Elders_tent and Hut 1 × (level + 1). Any other name is logged and adds 0; a level-0
    /// Barrack gives 3.
    /// </summary>
    static int AddWarrior(int level, string buildName)
    {
        int count = 0;

        switch (buildName)
        {
            case "Barrack":
                count += (level+1) * 3;
                break;

            case "Barrack2":
                count += (level + 1) * 2;
                break;

            case "Elders_tent":
                count += (level+1) * 1;
                break;

            case "Hut":
                count += (level+1) * 1;
                break;

            default:
                ExDebug.Log(ExDebug.Color.pink, "Нет определения для: "+buildName);
                break;
        }

        return count;
    }

    /// <summary>
    /// Direct array lookup; the index must be in range.
    /// </summary>
    public static EntitiesDataBattle.Warrior GetWarrior(int index)
    {
        return  Instance.listWarriors[index];
    }

    /// <summary>
    /// Returns the position of the first type with this tag, or 0 when none matches, which cannot
    /// be told apart from the first type.
    /// </summary>
    public static int indexWarrior(EntitiesDataBattle.WarriorTag tag)
    {
        for (int i = 0; i < Instance.listWarriors.Length; i++)
        {
            if (Instance.listWarriors[i].tag.Equals(tag))
            {
                return i;
            }
        }
        return 0;
    }
}
