/*
 * Hover handler that shows the quest progress panel for the quest item on this object. It passes
 * that item's condition list to the panel. The panel reference is static and shared by all
 * instances, while each instance caches its own item component.
 */
using UnityEngine;

public class pTooltipItemQuest : MonoBehaviour
{
    private pItemQuest item;
    private static mTooltipQuestProgress tooltip = null;

    private void OnHoverEvent(GameObject go, bool isOver)
    {
        if (isOver)
        {
            if (!tooltip)
            {
                tooltip = myWin.GetTransformPanel(_WindowPanel.Window.TooltipQuestProgress).GetComponent<mTooltipQuestProgress>();
            }
            if (!this.item)
            {
                this.item = base.gameObject.GetComponent<pItemQuest>();
            }
            tooltip.Initiate(this.item.content.conditions);
        }
        myWin.Panel(_WindowPanel.Window.TooltipQuestProgress, isOver);
    }

    private void Start()
    {
        UIEventListener.Get(base.gameObject).onHover += new UIEventListener.BoolDelegate(this.OnHoverEvent);
    }
}
