// Stand-in for UnityEngine.Time: a simulated clock advanced by the stand-in's frame loop.
namespace UnityEngine
{
    public static class Time
    {
        internal static float frameDelta = 1f / 60f;
        internal static bool inFixedStep;
        static float scale = 1f;
        /// <summary>
        /// frameDelta is a set simulated frame length, not real time measured each frame as in
        /// Unity.
        /// </summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta * scale; } }
        public static float unscaledDeltaTime { get { return frameDelta; } }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        internal static float levelLoadTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale
        {
            get { return scale; }
            set { if (value < 0f) Debug.LogError("Time.timeScale is out of range."); else scale = value; }
        }
        internal static void Reset()
        {
            time = unscaledTime = fixedTime = levelLoadTime = 0f; frameCount = 0; scale = 1f; fixedDeltaTime = 0.02f; inFixedStep = false;
        }
    }
}
