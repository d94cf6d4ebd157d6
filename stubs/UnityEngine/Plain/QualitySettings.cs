// Stand-in for UnityEngine.QualitySettings: holds the quality level set on it, among Unity's default level names.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int level = 5;

        internal static void StandInReset() { level = 5; }

        public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }
}
