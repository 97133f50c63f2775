// Stand-in for the Unity engine (UnityEngine): Screen, Resolution, Cursor, QualitySettings, SystemInfo (values kept, Host sets the resolution).
using System;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        static int w = 1280, h = 720;
        static Resolution current = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        static Resolution[] all = {
            new Resolution { width = 800, height = 600, refreshRate = 60 }, new Resolution { width = 1024, height = 768, refreshRate = 60 },
            new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1366, height = 768, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };

        /// <summary>Width/height of the game view in pixels.</summary>
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        /// <summary>The monitor's resolution.</summary>
        public static Resolution currentResolution { get { return current; } }
        public static Resolution[] resolutions { get { return (Resolution[])all.Clone(); } }
        public static bool fullScreen { get; set; }

        /// <summary>
        /// Width and height change at once in this stub, while Unity applies a new resolution only
        /// after the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; fullScreen = fullscreen; }

        /// <summary>Stand-in only: Host sets the monitor resolution and the game view size to (width, height).</summary>
        public static void SetCurrentResolution(int width, int height)
        {
            current = new Resolution { width = width, height = height, refreshRate = 60 };
            w = width; h = height;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static int maximumLODLevel { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// These three are fixed numbers here, not figures read from the machine as Unity gives.
        /// </summary>
        public static int graphicsPixelFillrate { get { return -1; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static int systemMemorySize { get { return 8192; } }
    }
}
