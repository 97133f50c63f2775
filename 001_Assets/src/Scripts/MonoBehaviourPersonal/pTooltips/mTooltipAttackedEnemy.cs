/*
 * Shows a battle preview when one unit targets another. The preview gives the damage range, the
 * range of creatures killed and whether the victim will retaliate. Everything comes from one
 * ExUnitBattle.GetDataDamage result. The panel is made visible at the end of Initiate. The
 * component reference is resolved once and reused through a static field.
 */
using UnityEngine;
public class mTooltipAttackedEnemy : mTooltip
{
    [SerializeField]
    private UILabel label_damage;
    [SerializeField]
    private UILabel label_killed;
    [SerializeField]
    private UILabel label_retaliation;
    private static mTooltipAttackedEnemy current = null;

    public static void Initiate(Unit whoattacks, Unit whovictim, bool magicAttack)
    {
        if (!current)
        {
            current = myWin.GetTransformPanel(_WindowPanel.Window.TooltipAttackedEnemy).GetComponent<mTooltipAttackedEnemy>();
        }
        EntitiesDataBattle.DataDamage dataDamage = ExUnitBattle.GetDataDamage(whoattacks, whovictim, true);
        // A range is shown only when the rounded minimum and maximum differ. Example: 12.4 and
        // 15.6 give "12-16". Example: 11.6 and 12.4 both round to 12 and give "12".
        current.label_damage.text = ( Mathf.Abs(Mathf.RoundToInt(dataDamage.minDamage) - Mathf.RoundToInt(dataDamage.maxDamage)) > 0) ? (Mathf.RoundToInt(dataDamage.minDamage) + "-" + Mathf.RoundToInt(dataDamage.maxDamage)) : (string.Empty + Mathf.RoundToInt(dataDamage.maxDamage));
        // Same rule for killed creatures: "2-3" when the two outcomes differ, otherwise the single
        // maximum count.
        current.label_killed.text = Mathf.Abs(dataDamage.afterApplyMin.countCreatures - dataDamage.afterApplyMax.countCreatures) > 0  ?( dataDamage.afterApplyMin.countCreatures + "-" + dataDamage.afterApplyMax.countCreatures) : string.Empty + dataDamage.afterApplyMax.countCreatures;
        // Retaliation and no retaliation get different localized labels, coloured red and green.
        if (dataDamage.isRetaliationVictim)
        {
            current.label_retaliation.text = LangXML.Label(128);
            current.label_retaliation.color = Color.red;
        }
        else
        {
            current.label_retaliation.text = LangXML.Label(129);
            current.label_retaliation.color = Color.green;
        }
        myWin.Panel(_WindowPanel.Window.TooltipAttackedEnemy, true);
    }
}
