/*
 * Links the shop's category tabs and slider to the update events of pContainerItems; StartInitiate
 * subscribes the two handlers.
 */
using myNGUIClasses;
using UnityEngine;

public class pContainerShop : pContainerItems
{
    [SerializeField] private gSlider_v1 Slider;

    public gButton_v2_0[] Tabs = new gButton_v2_0[3];
    
    public void ExUpdateSelectingCategory()
    {
        for (int i = 0; i < 3; i++)
        {
            Tabs[i].SetBackgroundSprite("Button1_dark");
        }
        // All three tabs are darkened first, then only the current category's tab is made active.
        Tabs[currentCategory].Active = true;
    }
    
    public void ExUpdateContent()
    {
        // try update slider
        bool[] buttonsToUpdate =  UpdateContent();
        // The third flag from UpdateContent decides whether the slider shows; when it does, all
        // the flags are passed to the slider.
        if (!buttonsToUpdate[2])
        {
            Slider.Show = false;
        }
        else
        {
            Slider.ActivePointer(buttonsToUpdate);
            Slider.Active = true;
        }
    }
    
    /// <summary>
    /// ContextMenu lets this method run from the inspector.
    /// </summary>
    [ContextMenu("Start Initiate container")]
    public override void StartInitiate()
    {
        OnUpdateContents += ExUpdateContent;
        OnUpdateSelectingCategory += ExUpdateSelectingCategory;
    }
}
