/*
 * Runs the level-up window through a singleton that StartInit sets. UpdateData refreshes the
 * inventory stats, copies attack, defence, willpower and luck into valuesParametr, and gathers the
 * skills that can be learned. Click then handles three steps: ids of 20 and above choose the
 * parameter to raise and show the skill choices, ids 0 to 3 pick a skill, and id 9 applies both
 * choices to Player.dataAttack, saves them and closes the window. The static idSelectSkill and
 * indexSelectedParametr carry the choices from one click to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class mLevelNew : MonoBehaviour
{
    [SerializeField]
    private pContainerItems itemsAvailableSkills;
    /// <summary>
    /// -1 means no skill is chosen; _UpdateData resets it on every level-up.
    /// </summary>
    private static int idSelectSkill = -1;
    /// <summary>
    /// Values 0 to 3 select attack, defence, willpower or luck in the id-9 switch.
    /// </summary>
    private static int indexSelectedParametr = 0;
    [SerializeField]
    private myNGUIClasses.gButton_v2_0 buttonNext;
    public GameObject NewSkills;
    [SerializeField]
    private UILabel[] labels;

    /// <summary>
    /// Only indexes 1 to 4 are written and read, matching labels 1 to 4.
    /// </summary>
    private static float[] valuesParametr = new float[5];
    private static mLevelNew Instance;

    [SerializeField]
    private UISprite[] sprites;

    private static List<pSkills.dataSkill> skillsAvailable = new List<pSkills.dataSkill>();

    public delegate void Message(int level);

    public static void UpdateData()
    {
        Instance.NewSkills.SetActive(false);
        Instance._UpdateData();
        SoundManager.StartSound(34);

        // Saves the new level under the profile's level key.
        BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Level, Player.Level);
    }

    void _UpdateData()
    {
        UIPanelHintsInfo.Show(3);

        labels[0].text = LangXML.Label(117) + " " + Player.Level.ToString() + "!";
        idSelectSkill = -1;
        // UpdateContent recomputes mInventory.heroAttack, so the values copied below include
        // equipment bonuses.
        mInventory.UpdateContent();

        valuesParametr[1] = mInventory.heroAttack.attack;
        valuesParametr[2] = mInventory.heroAttack.Defence;
        valuesParametr[3] = mInventory.heroAttack.WillPower;
        valuesParametr[4] = mInventory.heroAttack.Luck;

        labels[1].text = valuesParametr[1].ToString();
        labels[2].text = valuesParametr[2].ToString();
        labels[3].text = valuesParametr[3].ToString();
        labels[4].text = valuesParametr[4].ToString();

        labels[9].enabled = false;

        itemsAvailableSkills.Hide();

        buttonNext.Show = false;

        // Label 9 stays visible until a parameter is picked, because Click hides it.
        Instance.labels[9].enabled = true;
        Instance.labels[10].enabled = false;
        skillsAvailable = new List<pSkills.dataSkill>();
        // Replaces the list that Click checks; an empty result lets the player continue without
        // picking a skill.
        skillsAvailable = pDataSkills.GetAvailables(4, Player.skills, Player.Level);
        Instance.sprites[6].enabled = false;
    }

    public static void Click(int value)
    {
        // Ids 20 to 23 map to parameter indexes 0 to 3. For example, 22 selects willpower, moves
        // the highlight sprite 5 onto sprite 3 and adds " +1" to label 3.
        if (value >= 20)
        {
            PinPong.StopAllPingPong();

            Instance.NewSkills.SetActive(true);
            value -= 20;
            indexSelectedParametr = value;
            Instance.sprites[5].cachedTransform.localPosition = Instance.sprites[indexSelectedParametr + 1].cachedTransform.localPosition;
            Instance.sprites[5].enabled = true;
            // All four labels are reset first, so only the newly chosen parameter shows " +1" when
            // the choice changes.
            for (int i = 1; i < 5; i++)
            {
                Instance.labels[i].text = valuesParametr[i].ToString();
            }
            Instance.labels[value + 1].text = valuesParametr[value + 1].ToString() + " +1";
            Instance.labels[9].enabled = false;
            // With no skills on offer the Next button appears at once. Otherwise it appears only
            // after a skill is picked with ids 0 to 3.
            if (skillsAvailable.Count < 1)
            {
                Instance.buttonNext.Show = true;
            }
            else
            {
                Instance.itemsAvailableSkills.ApplyContent(skillsAvailable, true);
                Instance.labels[10].enabled = true;
            }

        }
        else
        if (value < 4)
        {
            // The id indexes both itemsAvailableSkills and skillsAvailable, so the two must stay
            // in the same order.
            idSelectSkill = value;
            Instance.sprites[6].enabled = true;
            Instance.sprites[6].cachedTransform.position = Instance.itemsAvailableSkills[idSelectSkill].GetTransform.position;
            Instance.labels[10].enabled = false;
            Instance.buttonNext.Show = true;

        }
        else if (value == 9)
        {
            // No skill is added if none was picked.
            if (idSelectSkill > -1)
                Player.AddSkill(skillsAvailable[idSelectSkill].id);

            // Raising attack also adds the ConfigBattle damage increments and the
            // minimum-damage-attack increment.
            switch (indexSelectedParametr)//Увеличиваем выбраный параметр
            {
                case 0:
                    Player.dataAttack.attack++;
                    Player.dataAttack.MinimumDamage += ConfigBattle.HeroAttackMinDamage;
                    Player.dataAttack.MaximumDamage += ConfigBattle.HeroAttackMaxDamage;
                    Player.dataAttack.minimumDamageAttack += ConfigBattle.HeroMinDamageAttackK;
                    break;
                case 1:
                    Player.dataAttack.Defence++;
                    break;
                case 2:
                    Player.dataAttack.WillPower++;
                    break;
                case 3:
                    Player.dataAttack.Luck++;
                    break;
            }
            // Every level-up adds the base damage increments, whichever parameter was chosen.
            Player.dataAttack.MinimumDamage += ConfigBattle.HeroMinDamage;
            Player.dataAttack.MaximumDamage += ConfigBattle.HeroMaxDamage;

            // Writes the updated attack values under the profile's keys, then closes the level
            // window.
            BrameroPlayerPrefs.Instance.SetFloat(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Attack, Player.dataAttack.attack);
            BrameroPlayerPrefs.Instance.SetFloat(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Defense, Player.dataAttack.defence);
            BrameroPlayerPrefs.Instance.SetFloat(Player.ProfileName + BrameroPlayerPrefs.SaveKey.WillPower, Player.dataAttack.willPower);
            BrameroPlayerPrefs.Instance.SetFloat(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Luck, Player.dataAttack.luck);

            BrameroPlayerPrefs.Instance.SetFloat(Player.ProfileName + BrameroPlayerPrefs.SaveKey.MinimumDamage, Player.dataAttack.minimumDamage);
            BrameroPlayerPrefs.Instance.SetFloat(Player.ProfileName + BrameroPlayerPrefs.SaveKey.MaximumDamage, Player.dataAttack.maximumDamage);

            BrameroPlayerPrefs.Instance.SetFloat(Player.ProfileName + BrameroPlayerPrefs.SaveKey.MinimumDamageAttack, Player.dataAttack.minimumDamageAttack);

            myWin.Panel(_WindowPanel.Window.GetLevel, false);
        }
    }

    public void StartInit()
    {
        Instance = this;
    }
}
