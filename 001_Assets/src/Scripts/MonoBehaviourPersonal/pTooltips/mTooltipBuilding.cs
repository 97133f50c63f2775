/*
 * Sets the text of a label found on the SubSplitSlider panel, resolving and caching that component
 * on first use.
 */
using UnityEngine;

public class mTooltipBuilding : mTooltip
{
    private static mTooltipBuilding tooltip;
    [SerializeField]
    private UILabel label;

    public static void Initiate(string text)
    {
        if (!tooltip)
        {
            tooltip = myWin.GetTransformPanel(_WindowPanel.Window.SubSplitSlider).GetComponent<mTooltipBuilding>();
        }
        tooltip.label.text = text;
    }
}
