/*
 * Single-label tooltip shared through one static instance. The overload with offsets changes text
 * and offsets only while the game's time scale is nonzero.
 */
using UnityEngine;
public class mTooltipLabel : mTooltip
{
    private static mTooltipLabel tooltip;
    [SerializeField]
    private UILabel label;

    /// <summary>
    /// Leaves offsetX and offsetY at whatever the last call set.
    /// </summary>
    public static void Initiate(string text)
    {
        if (!tooltip)
        {
            tooltip = myWin.GetTransformPanel(_WindowPanel.Window.TooltipLabel).GetComponent<mTooltipLabel>();
        }
        tooltip.label.text = text;
    }

    public static void Initiate(string text, float _offsetX, float _offsetY)
    {
        // When paused, the label keeps its previous text and offsets.
        if (UnityEngine.Time.timeScale != 0f)
        {
            if (!tooltip)
            {
                tooltip = myWin.GetTransformPanel(_WindowPanel.Window.TooltipLabel).GetComponent<mTooltipLabel>();
            }
            tooltip.label.text = text;
            tooltip.offsetX = _offsetX;
            tooltip.offsetY = _offsetY;
        }
    }
}
