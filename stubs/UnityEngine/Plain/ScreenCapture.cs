// Stand-in for UnityEngine.ScreenCapture: no image is written; each requested file name is recorded in `screenshots`.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static readonly List<string> screenshots = new List<string>();

        internal static void StandInReset() { screenshots.Clear(); }

        public static void CaptureScreenshot(string filename, int superSize) { screenshots.Add(filename); }
    }
}
