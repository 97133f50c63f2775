/*
 * Hover handler that shows a label tooltip. A localized tooltip name looked up from the hovered
 * object's name takes priority. Otherwise the text is built from idXML plus an optional key. The
 * key "Exp" appends the player's experience and "LevelPlayer" appends the player's level. The key
 * "People" replaces the text with label 470. Any other key leaves the base text. defaultAlignment
 * chooses whether the configured offsets are passed on.
 */
using UnityEngine;

public class pTooltipGUILabel : MonoBehaviour
{
    public bool defaultAlignment = true;
    [SerializeField]
    private string key = string.Empty;
    public float offsetX;
    public float offsetY;
    private string Text
    {
        get
        {
            // Base text from idXML, with "text.." passed as the second argument.
            string text = LangXML.Label(this.idXML, "text..");
            if (!string.IsNullOrEmpty(this.key))
            {
                string key = this.key;
                if (key != null)
                {
                    if (!(key == "Exp"))
                    {
                        if (!(key == "LevelPlayer"))
                        {
                            if (key == "People")
                            {
                                text = LangXML.Label(470);
                            }
                        }
                        else
                        {
                            text += Player.Level;
                        }
                    }
                    else
                    {
                        text += Player.ExpCurrentLevel;
                    }
                }
            }
            return text;
        }
    }
    public int idXML = -1;

    private void OnHoverEvent(GameObject go, bool isOver)
    {
        if (isOver)
        {
            string tooltipName = BrameroLocalizNames.GetTooltipName(go.name);
            if (!string.IsNullOrEmpty(tooltipName))
            {
                // A non-empty lookup from the GameObject name bypasses the key logic entirely.
                mTooltipLabel.Initiate(tooltipName);
            }
            else if (this.defaultAlignment)
            {
                mTooltipLabel.Initiate(this.Text);
            }
            else
            {
                // These offsets take effect only when the game is not paused; see mTooltipLabel.
                mTooltipLabel.Initiate(this.Text, this.offsetX, this.offsetY);
            }
        }
        // Runs for both hover start and end, so the label hides on exit.
        myWin.Panel(_WindowPanel.Window.TooltipLabel, isOver);
    }

    private void Start()
    {
        UIEventListener.Get(base.gameObject).onHover += new UIEventListener.BoolDelegate(this.OnHoverEvent);
    }
}
