/*
 * Tooltip for collecting a resource. It shows a localized title, a balance note, the first award
 * and, when present, the first cost. The cost label and icon are hidden when no cost applies.
 */
using UnityEngine;

  
public class mTooltipGetResource : mTooltip
{
    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel description;
    [SerializeField]
    private UILabel award;
    [SerializeField]
    private UILabel cost;
    [SerializeField]
    private UISprite awardIcon;
    [SerializeField]
    private UISprite costIcon;
    private static mTooltipGetResource tooltip = null;

    public static void Initiate(string _title, int _balance, cResource[] _award, cResource[] _cost)
    {
        if (!tooltip)
        {
            tooltip = myWin.GetTransformPanel(_WindowPanel.Window.TooltipGetResource).GetComponent<mTooltipGetResource>();
        }
        tooltip.title.text = BrameroLocalizNames.GetTooltipName(_title);
        // A balance of zero or less shows localized label 149 in parentheses. A positive balance
        // shows label 148 followed by the number.
        tooltip.description.text = (_balance <= 0) ? "(" + LangXML.Label(149) + ")" : ("(" + LangXML.Label(148) + " " + _balance + ")");
        // Reads only the first element, so _award must be non-null and non-empty. Its type name
        // doubles as the sprite name.
        tooltip.award.text = "+" + _award[0].count;
        tooltip.awardIcon.spriteName = _award[0].type.ToString();
        // Cost is hidden when the array is null or its first count is zero. Only element 0 is ever
        // read.
        if ((_cost != null) && (Mathf.Abs(_cost[0].count) > 0))
        {
            tooltip.cost.text = _cost[0].count.ToString();
            tooltip.costIcon.spriteName = _cost[0].type.ToString();
            tooltip.cost.enabled = true;
            tooltip.costIcon.enabled = true;
        }
        else
        {
            tooltip.cost.enabled = false;
            tooltip.costIcon.enabled = false;
        }
    }
}
