// Stand-in for UnityEngine.QualitySettings: holds the quality level set on it, among Unity's default level names, kept in PlayerPrefs ("UnityGraphicsQuality") for the next start as Unity's standalone player keeps it.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int level = 5;

        internal static void StandInReset() { level = PlayerPrefs.GetInt("UnityGraphicsQuality", 5); }

        public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; PlayerPrefs.SetInt("UnityGraphicsQuality", index); }
    }
}
