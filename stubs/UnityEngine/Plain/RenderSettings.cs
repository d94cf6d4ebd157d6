// Stand-in for UnityEngine.RenderSettings: holds the scene's ambient light set on it.
namespace UnityEngine
{
    public static class RenderSettings
    {
        private static Color ambient;

        static RenderSettings() { StandInReset(); }

        internal static void StandInReset() { ambient = new Color(0.212f, 0.227f, 0.259f, 1f); }

        public static Color ambientLight { get { return ambient; } set { ambient = value; } }
    }
}
