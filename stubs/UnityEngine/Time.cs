// Stand-in for the Unity engine (UnityEngine): Time, advanced by EngineLoop by a fixed step per frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static float dt = 0.02f, udt = 0.02f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float deltaTime { get { return dt; } }
        public static float smoothDeltaTime { get { return dt; } }
        public static float unscaledDeltaTime { get { return udt; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }
}
