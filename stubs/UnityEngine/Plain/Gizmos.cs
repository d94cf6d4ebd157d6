// Stand-in for UnityEngine.Gizmos: editor drawing; holds its colour and draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        internal static void StandInReset() { color = Color.white; }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
