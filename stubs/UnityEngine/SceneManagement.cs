// Stand-in for UnityEngine.SceneManagement: scenes registered by the host with a build index,
// a name and a builder; loading destroys what is not kept with DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static Scene active;
        static readonly List<(int index, AsyncOperation op, int frame)> pending = new List<(int, AsyncOperation, int)>();

        public static void Register(int buildIndex, string name, Action build) { scenes[buildIndex] = (name, build); }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex)
        {
            // The old objects go and the new scene is built at once, while Unity's LoadScene only
            // finishes in the next frame.
            foreach (GameObject g in Engine.SceneObjects())
                if (g.transform.parent == null && !g.dontDestroyOnLoad) Engine.DestroyNow(g);
            active = new Scene { name = scenes[sceneBuildIndex].name };
            Engine.Build(scenes[sceneBuildIndex].build);
        }

        /// <summary>The scene loads at the start of a later frame.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            pending.Add((sceneBuildIndex, op, Engine.frameCount));
            return op;
        }

        internal static void Tick()
        {
            foreach (var load in pending.Where(p => p.frame < Engine.frameCount).ToList())
            {
                pending.Remove(load);
                LoadScene(load.index);
                load.op.isDone = true;
            }
        }

        internal static void Reset()
        {
            pending.Clear();
            active = default(Scene);
        }
    }
}
