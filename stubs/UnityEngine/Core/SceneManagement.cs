// Stand-in for UnityEngine.SceneManagement: the build's scene list (scenes.txt), loads applied at the end of the frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unity also has Additive. Here the mode argument is ignored, and every load replaces the
    /// scene.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal int index;
        public int buildIndex { get { return index; } }
        /// <summary>
        /// Gives the scenes.txt line as written, so any path or extension on that line stays in the
        /// name, while Unity's Scene.name is the bare scene name.
        /// </summary>
        public string name { get { return SceneManager.NameOf(index); } }
        public override bool Equals(object o) { return o is Scene s && s.index == index; }
        public override int GetHashCode() { return index; }
    }

    public static class SceneManager
    {
        static List<string> names;
        internal static int active;
        internal static int? pending;
        internal static AsyncOperation pendingOp;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        internal static List<string> Names
        {
            get
            {
                if (names == null)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "scenes.txt");
                    names = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToList() : new List<string>();
                }
                return names;
            }
        }
        internal static string NameOf(int index) { return index >= 0 && index < Names.Count ? Names[index] : ""; }
        internal static int IndexOf(string name)
        {
            int i = Names.IndexOf(name);
            if (i < 0) i = Names.FindIndex(n => Path.GetFileNameWithoutExtension(n) == name);
            return i;
        }
        public static Scene GetActiveScene() { return new Scene { index = active }; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Request(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Request(IndexOf(sceneName), sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Request(sceneBuildIndex) ? pendingOp = new AsyncOperation() : null; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Request(IndexOf(sceneName), sceneName) ? pendingOp = new AsyncOperation() : null; }

        static bool Request(int index, string asked = null)
        {
            if (index < 0 || index >= Names.Count)
            {
                Debug.LogError("Scene '" + (asked ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            pending = index;
            pendingOp = null;
            return true;
        }

        // Applied by the frame loop at the end of a frame, or by the host.
        internal static void ApplyPending()
        {
            if (pending == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
            int index = pending.Value;
            AsyncOperation op = pendingOp;
            pending = null; pendingOp = null;
            Load(index);
            op?.Finish();
        }

        internal static void Load(int index)
        {
            Scene old = GetActiveScene();
            foreach (GameObject root in World.roots.ToArray()) if (!root.keptOnLoad) World.DestroyNow(root);
            World.ProcessDestroys();
            if (old.index >= 0) sceneUnloaded?.Invoke(old);
            active = index;
            Time.levelLoadTime = Time.time;
            Engine.BuildScene(index);
            activeSceneChanged?.Invoke(old, GetActiveScene());
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset() { active = 0; pending = null; pendingOp = null; sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }
    }
}
