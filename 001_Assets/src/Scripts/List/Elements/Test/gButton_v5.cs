/*
 * A button whose Show setter turns the collider, background, resource icon, resource label and
 * text label on or off together, so all five references must be assigned.
 */
using System;
using UnityEngine;

namespace myNGUIClasses
{
    [System.Serializable]
    public class gButton_v5 : gButton_Base
    {
        public UISprite background;
        public UISprite resourceIcon;
        public UILabel resourceLabel;
        public UILabel label;

        public override bool Show
        {
            set
            {
                this.collider.enabled = value;
                this.background.enabled = value;
                this.resourceIcon.enabled = value;
                this.resourceLabel.enabled = value;
                this.label.enabled = value;
            }
        }
    }
}
