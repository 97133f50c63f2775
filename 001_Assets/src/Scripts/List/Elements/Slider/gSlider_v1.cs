/*
 * A serializable set of NGUI slider widgets whose setters turn their parts on and off. Show sets
 * both pointers and every other part to the same state.
 */
using System;
using UnityEngine;

namespace myNGUIClasses
{
    [System.Serializable]
    public class gSlider_v1
    {
        public UISprite[] pointers;

        public Collider[] colliderPointers;

        public UISlider component;

        public Collider colliderForeground;

        public UISprite[] backgrounds;

        public UISprite thumb;

        public bool Show
        {
            set
            {
                ActivePointer(new bool[]{value, value});
                Active = value;
            }
        }

        /// <summary>
        /// Toggles the foreground collider, thumb, backgrounds and slider component, but not the
        /// pointers.
        /// </summary>
        public bool Active
        {
            set
            {

                colliderForeground.enabled = value;
                thumb.enabled = value;

                for (int index = 0; index < backgrounds.Length; index++)
                {
                    backgrounds[index].enabled = value;
                }
                component.enabled = value;

            }
        }

        /// <summary>
        /// Needs at least two values; containers pass UpdateContent's flags, so pointer 0 follows
        /// earlier entries and pointer 1 follows later entries.
        /// </summary>
        public void ActivePointer(bool[] values)
        {
            pointers[0].enabled = values[0];
            colliderPointers[0].enabled = values[0];
            pointers[1].enabled = values[1];
            colliderPointers[1].enabled = values[1];
        }
    }
}
