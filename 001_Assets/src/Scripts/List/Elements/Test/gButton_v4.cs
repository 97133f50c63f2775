/*
 * A button whose Show setter turns the collider, background, texture icon and default icon on or
 * off together, so all four must be assigned.
 */
using System;
using UnityEngine;

namespace myNGUIClasses
{
    [System.Serializable]
    public class gButton_v4 : gButton_Base
    {
        public UISprite background;
	    public UITexture icon;

	    public UISprite defaultIcon;

        public override bool Show
        {
            set
            {
                collider.enabled = value;
                background.enabled = value;
                icon.enabled = value;
                defaultIcon.enabled = value;
            }
        }

    }
}
