// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI as used by OnGUI code (GUI.DrawTexture, Event.current).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>Stand-in only: the last texture drawn and where (GUI coordinates), and the draw count.</summary>
        public static Texture LastDrawnTexture { get; private set; }
        public static Rect LastDrawnRect { get; private set; }
        public static int DrawCount { get; private set; }
        public static void DrawTexture(Rect position, Texture image) { LastDrawnTexture = image; LastDrawnRect = position; DrawCount++; }
    }

    public class Event
    {
        static readonly Event cur = new Event();
        /// <summary>The event being handled; its mouse position is the mouse in GUI coordinates (y down from the top).</summary>
        public static Event current { get { return cur; } }
        public Vector2 mousePosition
        {
            get { Vector3 m = Input.mousePosition; return new Vector2(m.x, Screen.height - m.y); }
        }
    }
}
