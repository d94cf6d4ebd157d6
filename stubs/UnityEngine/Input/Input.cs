// Stand-in for UnityEngine.Input (the legacy input manager) and KeyCode: keys, axes and the mouse position come from the host (StandIn.Devices).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        K = 107,
    }

    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> keyDownFrame = new Dictionary<KeyCode, int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 mousePositionValue;

        public static bool GetKeyDown(KeyCode key) { return keyDownFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
        public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static Vector3 mousePosition { get { return mousePositionValue; } }
    }
}
