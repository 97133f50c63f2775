/*
 * A container driven by a slider: StartInitiate routes refreshes through ExUpdateContent, which
 * sets the slider's steps and position, and Scrolling turns slider moves into offsets.
 */
using UnityEngine;
using System.Collections.Generic;
using myNGUIClasses;

public class pContainerSlider : pContainerItems
{
    #region //--- Scrolling Slider

    [SerializeField]
    private gSlider_v1 slider;

    public void Scrolling()
    {
        if (isBlocked)
        {
            return;
        }

        // With 3 steps, a slider value of 0.5 gives ceil(0.5*2) = 1.
        int value = Mathf.CeilToInt(slider.component.value * (slider.component.numberOfSteps - 1));

        if (value != offsetCounter)
        {
            offsetCounter = value;
            ExUpdateContent();
        }
    }

    #endregion

    //Update List Of Items
    public void ExUpdateContent()
    {
        // Writing the slider value below can call Scrolling; the flag makes Scrolling return early
        // during the refresh.
        isBlocked = true;

        bool[] control = UpdateContent();

        slider.component.numberOfSteps = countPages;

        
        // Page 1 of 3 maps to 0.5; a single page maps to 0.
        slider.component.value = countPages > 1 ? offsetCounter * 1f / (countPages - 1) : 0;
        if (!control[2])
        {
            slider.Show = false;
        }
        else
        {
            slider.Show = true;
            slider.ActivePointer(control);
        }
        
        isBlocked = false;
    }

    public override void StartInitiate()
    {
        OnUpdateContents += ExUpdateContent;
    }

    bool isBlocked =false;
}
