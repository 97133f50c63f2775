/*
 * A button whose Active setter swaps the background between two sprite names instead of enabling
 * or disabling it; SetBackgroundSprite sets any name directly.
 */
using System;
using UnityEngine;

namespace myNGUIClasses
{
    [System.Serializable]
    public class gButton_v2_0 : gButton_v1
    {
         public string activeBackground = "Button1";
        public string disableBackground = "Button1_gray";

        public bool Active
        {
            set
            {
                background.spriteName = value ? activeBackground : disableBackground;
            }
        }

        public void SetBackgroundSprite(string nameSprite)
        {
            background.spriteName = nameSprite;
        }
    }
}
