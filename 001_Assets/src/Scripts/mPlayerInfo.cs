/*
 * Fills the player information window through the static reference use, which StartInit sets and
 * which is also used to cache the localised label texts. OpenedWindow writes the name, level and
 * experience lines and calls mInventory.UpdateContent, so heroAttack includes artefact bonuses
 * before its stats are shown. The Click setter pages the skill list.
 */
using UnityEngine;
using myNGUIClasses;

public class mPlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Set by StartInit to its argument, which is not necessarily this component.
    /// </summary>
    private static mPlayerInfo use;

    [SerializeField]
    private pContainerItems containerSkills;

    [SerializeField]
    private UILabel[] labels = new UILabel[0];

    [SerializeField]
    private int[] indexesXML = new int[9] { -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    private static string[] localizeLabels = new string[0];
    private void Localize()
    {
        localizeLabels = new string[indexesXML.Length];
        localizeLabels[0] = LangXML.Label(00);
        localizeLabels[1] = LangXML.Label(01);
        localizeLabels[2] = LangXML.Label(02);
        localizeLabels[3] = LangXML.Label(03);
        localizeLabels[4] = LangXML.Label(04);
        localizeLabels[5] = LangXML.Label(05);
        localizeLabels[6] = LangXML.Label(06);
        localizeLabels[7] = LangXML.Label(07);
        localizeLabels[8] = LangXML.Label(08);
    }
    /// <summary>
    /// Write-only: 0 pages the skill list back, 1 pages it forward, and any other value is ignored.
    /// </summary>
    public static int Click {
        set
        {
            switch (value)
            {
                case 0:
                    use.containerSkills.Offset--;
                    break;
                case 1:
                    use.containerSkills.Offset++;
                    break;
            }
        }
    }

    public static void OpenedWindow(string nameplayer, int level, int exp, int exptonextlevel, int getcountaward, int getcountskills, string rank)
    {
        use.containerSkills.ApplyContent(Player.skills, true);

        // Only labels 1 to 4 change inside the loop. Labels 5 to 7 keep their text here and are
        // overwritten after UpdateContent.
        for (int i = 1; i < 8; i++)
        {
            string text = use.labels[i].text;
            switch (i)
            {
                case 1:
                    text = localizeLabels[i] + " " + nameplayer;
                    break;
                case 2:
                    text = localizeLabels[i] + level;
                    break;
                case 3:
                    // The target comes from LevelTable[Level + 1], so the table needs an entry
                    // beyond the current level. For example, 120 experience with a table value of
                    // 200 shows "… 120/200".
                    text = LangXML.Label(471) + " " + exp + "/" + Player.LevelTable[Player.Level + 1];
                    break;
                case 4:
                    text = localizeLabels[i] + exptonextlevel;
                    break;
                default:
                    break;
            }
            use.labels[i].text = text;
        }

        // Must run before heroAttack is read below, since it rebuilds that shared value.
        mInventory.UpdateContent();

        use.labels[5].text = mInventory.heroAttack.attack.ToString();
        use.labels[6].text = mInventory.heroAttack.Defence.ToString();
        use.labels[7].text = mInventory.heroAttack.WillPower.ToString();
        use.labels[8].text = mInventory.heroAttack.Luck.ToString();

        use.labels[9].text = mInventory.heroAttack.MinimumDamage + "-" + mInventory.heroAttack.MaximumDamage;

        use.labels[10].text = LangXML.Label(9);
        use.labels[11].text = LangXML.Label(10);
    }

    public void StartInit(mPlayerInfo _use)
    {
        use = _use;
        Localize();
        use.containerSkills.StartInitiate();
    }
}
