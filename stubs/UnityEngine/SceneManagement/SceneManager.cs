// Stand-in for Unity's SceneManager, written from how src/ calls it: scenes by build index or
// name from the host's scene table, Single loads destroy all but DontDestroyOnLoad objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public int buildIndex;
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> pending = new List<(int, LoadSceneMode, AsyncOperation)>();
        static Scene active;

        internal static void Reset() { pending.Clear(); active = default; }

        public static Scene GetActiveScene() => active;

        static int IndexOf(string name)
        {
            int i = Engine.Scenes.FindIndex(s => s.Key == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it is not in the build");
            return i;
        }

        public static void LoadScene(int index) => LoadScene(index, LoadSceneMode.Single);
        public static void LoadScene(string name) => LoadScene(IndexOf(name), LoadSceneMode.Single);
        public static void LoadScene(string name, LoadSceneMode mode) => LoadScene(IndexOf(name), mode);
        public static void LoadScene(int index, LoadSceneMode mode) => pending.Add((index, mode, null));

        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add((IndexOf(name), mode, op));
            return op;
        }

        /// <summary>Loads a scene now (the host's first load).</summary>
        public static void LoadNow(int index, LoadSceneMode mode)
        {
            var scene = Engine.Scenes[index];
            Engine.Log("[Scene] " + (mode == LoadSceneMode.Single ? "load " : "load additive ") + scene.Key);
            if (mode == LoadSceneMode.Single)
            {
                Engine.DestroyForSingleLoad();
                active = new Scene { name = scene.Key, buildIndex = index };
            }
            Engine.Build(scene.Value);
        }

        // Called once a frame: plain loads happen now; an async load reaches 0.9 over a few
        // frames and activates once allowSceneActivation is true.
        internal static void ProcessLoads()
        {
            foreach (var load in pending.ToArray())
            {
                AsyncOperation op = load.op;
                if (op != null)
                {
                    op.framesLoaded++;
                    op.progress = Math.Min(0.9f, op.framesLoaded * 0.05f);
                    if (op.progress < 0.9f || !op.allowSceneActivation) continue;
                }
                pending.Remove(load);
                LoadNow(load.index, load.mode);
                if (op != null) { op.progress = 1f; op.isDone = true; }
            }
        }
    }
}
