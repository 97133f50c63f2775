/*
 * Runs the inventory screen. StartInit sets the singleton Instance and prepares the skill,
 * backpack and equipped-slot containers, and the static methods then act on Player data through
 * that Instance. UpdateContent refills the containers and calls UpdateParametersHeroAttack. That
 * method rebuilds the shared static heroAttack from base stats plus the influences of equipped
 * artefacts, then writes the results into labels. Click routes button ids: ids of 30 and above
 * pick a backpack artefact to equip or sell, and lower ids page the containers or unequip slots.
 * SellArtefact acts on the artefact that Click stored last.
 */
using System.Collections.Generic;
using UnityEngine;

public class mInventory : MonoBehaviour
{
    /// <summary>
    /// Question id passed to myWin.QuestionOpen when Click is asked to sell an artefact.
    /// </summary>
    public const string IDQuestion_SellArtefact = "SellArtefact";
    [SerializeField]
    private pContainerItems containerSkills;
    [SerializeField]
    public pContainerItems containerArtefacts;
    [SerializeField]
    private UILabel[] labels;
    /// <summary>
    /// Assigned in StartInit; every static method dereferences it, so StartInit must run before any
    /// of them.
    /// </summary>
    public static mInventory Instance;
    public GameObject menuArtefact;
    public GameObject tooltip;
    public GameObject tooltipSkill;
    [SerializeField]
    private UILabel[] useTooltipLabels;
    public UILabel titlePDResource;
    [SerializeField]
    private myNGUIClasses.gButton_v5 buttonSell;
    /// <summary>
    /// Set by Click for any id of 30 or above. SellArtefact reads it, so a sell only works after
    /// Click has chosen an artefact.
    /// </summary>
    private static pArtefacts.dataArtefact selectingArtefact;
    [SerializeField]
    public pContainerItems slotsUsedArtefacts;

    /// <summary>
    /// Shared result of UpdateParametersHeroAttack; mLevelNew and mPlayerInfo read it right after
    /// calling UpdateContent.
    /// </summary>
    public static EntitiesDataBattle.HeroAttack heroAttack = new EntitiesDataBattle.HeroAttack();

    /// <summary>
    /// Captured in StartInit from the background of the first equipped slot.
    /// </summary>
    public static Color defaultColorSlot = Color.white;

    /// <summary>
    /// Обновление параметров игрока
    /// </summary>
    public static void UpdateParametersHeroAttack()
    {
        // A new HeroAttack built from Player.dataAttack is created on every call, and only the
        // bonuses of the currently equipped artefacts are added to it below.
        heroAttack = new EntitiesDataBattle.HeroAttack(Player.dataAttack);

        List<pArtefacts.dataArtefact> artefactsUsed = Player.listUsedArtefacts;

        // Walks the list from the end by pre-decrementing i; because only additions follow, the
        // order does not change the totals.
        for (int i = artefactsUsed.Count; i > 0;)
        {
            pArtefacts.dataArtefact artefact = artefactsUsed[--i];

            for (int j = 0; j < artefact.influences.Length; j++)
            {
                float value = artefact.influences[j].value;

                // Damage raises both ends of the range, and MaxDamage raises only the top. For
                // example, a range of 3-5 becomes 5-7 with Damage 2 and 3-7 with MaxDamage 2.
                // Influence types not listed here add nothing.
                switch (artefact.influences[j].type)
                {
                    case pArtefacts.pInfluenceArtefact.Attack:
                        heroAttack.attack += value;
                        break;
                    case pArtefacts.pInfluenceArtefact.Defence:
                        heroAttack.Defence += value;
                        break;
                    case pArtefacts.pInfluenceArtefact.Luck:
                        heroAttack.Luck += value;
                        break;
                    case pArtefacts.pInfluenceArtefact.Willpower:
                        heroAttack.WillPower += value;
                        break;
                    case pArtefacts.pInfluenceArtefact.Damage:
                        heroAttack.MaximumDamage += value;
                        heroAttack.MinimumDamage += value;
                        break;
                    case pArtefacts.pInfluenceArtefact.MaxDamage:
                        heroAttack.MaximumDamage += value;
                        break;
                }
            }
        }

        Instance.labels[0].text = heroAttack.attack.ToString();
        Instance.labels[1].text = heroAttack.Defence.ToString();
        Instance.labels[2].text = heroAttack.WillPower.ToString();
        Instance.labels[3].text = heroAttack.Luck.ToString();

        // Shows the range as "min-max", for example "5-7".
        Instance.labels[4].text = heroAttack.MinimumDamage.ToString() + '-' + heroAttack.MaximumDamage.ToString();
    }

    public static void UpdateContent()
    {
        Instance.containerSkills.ApplyContent(Player.skills, true);
        Instance.containerArtefacts.ApplyContent(Player.Artefacts, true);

        UpdateParametersHeroAttack();
        Instance.labels[5].text = LangXML.Label(150) + " " + Player.Level;

        // Moves the tooltip and the artefact menu far off to the left, so every refresh starts
        // with both out of view.
        Instance.tooltip.transform.LocalSetX(-2000);
        Instance.menuArtefact.transform.LocalSetX(-1500);
    }



    public pContainerItems ContainerArtefacts
    {
        get
        {
            return containerArtefacts;
        }

        set
        {
            containerArtefacts = value;
        }
    }

    /// <summary>
    /// value is the button id. Ids of 30 and above encode a backpack index as value - 30, so 33
    /// picks containerArtefacts[3]. With idButton 0 the artefact is equipped, and any other
    /// idButton opens the sell question. NumSlot forces the target slot; -1 uses the first free
    /// one.
    /// </summary>
    public static void Click(int value, int idButton, int NumSlot = -1)
    {
        if (value >= 30)
        {
            value -= 30;
            pItemArtefact item = Instance.containerArtefacts[value] as pItemArtefact;
            selectingArtefact = (pArtefacts.dataArtefact)item.content;

            if (idButton == 0)//one-click
            {
                int freeSlot = Player.freeSlotUsedArtefacts;

                if (NumSlot != -1)
                    freeSlot = NumSlot;

                // A negative free-slot result means every slot is taken, so the last slot is
                // replaced.
                if (freeSlot < 0)
                    freeSlot = Player.usedArtefacts.Length - 1;
                // An artefact already in the target slot goes back to Player.Artefacts before it
                // is overwritten, so equipping into a full slot swaps the two.
                if (Player.usedArtefacts[freeSlot] != null)
                {
                    Player.Artefacts.Add(Player.usedArtefacts[freeSlot]);
                }//Снимаем с надетого артефакта бонус и кладем в рюкзак
                Instance.slotsUsedArtefacts[freeSlot].ApplyContent(item.content);
                Player.RemoveArtefact(selectingArtefact, false);//убираем из инвентаря
                // The slot UI, the backpack list and usedArtefacts are all updated before the
                // stats are recomputed, so the recomputation sees the new state.
                Player.usedArtefacts[freeSlot] = selectingArtefact;
                // Saves the artefact's enum value under profile name + slot key + slot index;
                // unequipping writes -1 under the same key.
                BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.SlotArtefact + freeSlot, (int)selectingArtefact.artefact);
                UpdateParametersHeroAttack();
                Instance.containerArtefacts.ApplyContent(Player.Artefacts, true);
                myWin.Panel(_WindowPanel.Window.TooltipArtefact, false);

                // Reports a quest event whose id is "Artefact" + the artefact enum name + "Use",
                // with a count of 1.
                mQuest.UpdateConditions(GameQuest.EventReaction.ID, "Artefact" + selectingArtefact.artefact.ToString() + "Use", 1, WorkerBehavior.ProcessState.End);

            }
            else
            {   //sell
                // Returns early and leaves selectingArtefact set, so SellArtefact can act on it
                // once the question is answered.
                myWin.QuestionOpen(LangXML.Label(156) + " ", IDQuestion_SellArtefact);
                return;
            }
        }
        else switch (value)
            {
                case 4:
                    Instance.containerArtefacts.Offset--;
                    break;
                case 5:
                    Instance.containerArtefacts.Offset++;
                    break;
                case 6:
                    Instance.containerSkills.Offset--;
                    break;
                case 7:
                    Instance.containerSkills.Offset++;
                    break;
                case 8:
                    Instance.menuArtefact.SetActive(false);
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    // For example, id 12 clears slot 2. An empty slot is left alone, with no save
                    // and no refresh.
                    int slot = value - 10;
                    if (Player.usedArtefacts[slot] != null)
                    {
                        // The backpack gets the artefact back through its enum id, not through the
                        // stored object.
                        Player.AddArtefact(Player.usedArtefacts[slot].artefact);
                        Player.usedArtefacts[slot] = null;
                        BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.SlotArtefact + slot, -1);
                        Instance.slotsUsedArtefacts[slot].Reset();
                        Instance.containerArtefacts.ApplyContent(Player.Artefacts, true);
                        UpdateParametersHeroAttack();
                        myWin.Panel(_WindowPanel.Window.TooltipArtefact, false);
                    }
                    break;
            }
    }

    public void StartInit()
    {
        // The containers are initialised before Instance is published, and the default slot colour
        // needs slotsUsedArtefacts[0] to be a pItemArtefactUsed.
        containerArtefacts.StartInitiate();
        containerSkills.StartInitiate();

        Instance = this;
        defaultColorSlot = (slotsUsedArtefacts[0] as pItemArtefactUsed).background.color;
    }

    /// <summary>
    /// Получить трансформ ячейки объекта
    /// </summary>
    /// <param name="itemID">Айди объекта</param>
    /// <returns>Трансформ ячейки объекта</returns>
    public static Transform GetTransformItem(string itemID, bool selectCategory = true)
    {
        // Looks up the cell by id in the backpack container only.
        return Instance.containerArtefacts.GetTransformItem(itemID);
    }

    /// <summary>
    /// Обновляет данные для подсказки артефактов
    /// </summary>
    /// <param name="title">Заголовок подсказки</param>
    /// <param name="description">Описание подсказки</param>
    public static void InitiateTooltip(string title, string description)
    {
        // Indexes 5 and 6 of useTooltipLabels hold the artefact tooltip's title and description.
        Instance.useTooltipLabels[5].text = title;
        Instance.useTooltipLabels[6].text = description;
    }

    /// <summary>
    /// Продать артефакт
    /// </summary>
    public static void SellArtefact()
    {
        // The price is credited before the artefact is removed. Afterwards only the backpack
        // container is refreshed.
        Player.Add(EntitiesDataPlayer.pResources.Money, selectingArtefact.price, false);
        Player.RemoveArtefact(selectingArtefact, true);

        Instance.containerArtefacts.ApplyContent(Player.Artefacts, true);
    }
}
