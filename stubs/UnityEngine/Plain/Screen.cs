// Stand-in for UnityEngine.Screen, Resolution and FullScreenMode: a fixed list of resolutions; the size and mode set on it are held,
// and kept in PlayerPrefs for the next start as Unity's standalone player keeps them ("Screenmanager ..." keys).
namespace UnityEngine
{
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, Windowed = 3 }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        private static int w, h;
        private static FullScreenMode mode;

        static Screen() { StandInReset(); }

        internal static void StandInReset()
        {
            w = PlayerPrefs.GetInt("Screenmanager Resolution Width", 1920);
            h = PlayerPrefs.GetInt("Screenmanager Resolution Height", 1080);
            mode = (FullScreenMode)PlayerPrefs.GetInt("Screenmanager Fullscreen mode", (int)FullScreenMode.FullScreenWindow);
        }

        public static int width { get { return w; } }
        public static int height { get { return h; } }

        public static FullScreenMode fullScreenMode { get { return mode; } set { mode = value; PlayerPrefs.SetInt("Screenmanager Fullscreen mode", (int)value); } }

        public static bool fullScreen
        {
            get { return mode != FullScreenMode.Windowed; }
            set { fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed; }
        }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = w, height = h, refreshRate = 60 }; }
        }

        public static Resolution[] resolutions
        {
            get
            {
                return new[]
                {
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1600, height = 900, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 },
                    new Resolution { width = 2560, height = 1440, refreshRate = 60 },
                };
            }
        }

        /// <summary>
        /// Size, prefs and mode change at once here; in Unity's player the switch happens when the
        /// current frame finishes, so width and height keep the old size until then.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            w = width;
            h = height;
            PlayerPrefs.SetInt("Screenmanager Resolution Width", w);
            PlayerPrefs.SetInt("Screenmanager Resolution Height", h);
            if (fullscreen != fullScreen) fullScreen = fullscreen;
        }
    }
}
