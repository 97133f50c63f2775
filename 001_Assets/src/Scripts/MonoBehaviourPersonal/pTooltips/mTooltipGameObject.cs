/*
 * World-object tooltip with a label and an optional progress bar whose width tracks a 0 to 1
 * value. Initiate sets the label, the bar's visibility, the value and an id string, all held in
 * static fields. Other code can keep writing valueProcess while the panel is shown. Disabling the
 * panel clears the id and turns the bar off, so later writes are ignored until the next Initiate.
 */
using UnityEngine;
public class mTooltipGameObject : mTooltip
{
    private static mTooltipGameObject current;
    public static string idProcess = string.Empty;
    [SerializeField]
    private UISprite slider;
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private UISprite backgroundSlider;
    [SerializeField]
    private UISprite background;
    private static int maxWidthSlider = 10;
    private static int minWidthSlider = 10;
    private static bool enableSlider = false;


    private void OnDisable()
    {
        idProcess = string.Empty;
        enableSlider = false;
    }

    public static float valueProcess
    {
        set
        {
            // Ignores the value while the bar is off or before any Initiate has found the panel.
            if (!(!enableSlider || !current))
            {
                // Example: a maximum width of 200 and a value of 0.37 give ceil(74) = 74. A value
                // of 0.01 gives 2, which rises to the minimum width.
                int width = Mathf.CeilToInt(maxWidthSlider * value);
                if (width < minWidthSlider)
                {
                    width = minWidthSlider;
                }
                else if (width > maxWidthSlider)
                {
                    width = maxWidthSlider;
                }
                current.slider.width = width;
            }
        }
    }

    public static void Initiate(string _label, bool _enableSlider, float _valueProcess, string _idProcess)
    {
        if (!current)
        {
            current = myWin.GetTransformPanel(_WindowPanel.Window.TooltipWorldObject).GetComponent<mTooltipGameObject>();
            // The bar's width as set on the panel becomes the full-progress width; its minWidth
            // becomes the floor.
            maxWidthSlider = current.slider.width;
            minWidthSlider = current.slider.minWidth;
        }
        // Must come before the valueProcess assignment, otherwise the setter would drop the value
        // when the bar was previously off.
        enableSlider = _enableSlider;
        current.label.text = _label;
        // An empty or null label hides the background as well.
        current.background.enabled = !string.IsNullOrEmpty(_label);
        valueProcess = _valueProcess;
        idProcess = _idProcess;
        current.slider.enabled = enableSlider;
        current.backgroundSlider.enabled = enableSlider;
    }
}
