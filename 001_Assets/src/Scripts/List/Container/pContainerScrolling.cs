/*
 * A container that also shows its two scroll buttons only when there are earlier or later entries;
 * StartInitiate must run so that refreshes go through ExUpdateContent.
 */
using myNGUIClasses;
using UnityEngine;


public class pContainerScrolling : pContainerItems
{

    [SerializeField]
    private gButton_v3[] scrollButtons;


    //Update List Of Items
    public void ExUpdateContent()
    {
        bool[] control = UpdateContent();

        // Button 0 follows the earlier-entries flag and button 1 the later-entries flag.
        scrollButtons[0].Show = control[0];
        scrollButtons[1].Show = control[1];
    }

    [ContextMenu("Start Initiate container")]
    public override void StartInitiate()
    {
        OnUpdateContents += ExUpdateContent;
    }
}
