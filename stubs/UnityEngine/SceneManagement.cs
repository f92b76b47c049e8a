// Stand-in for Unity's UnityEngine.SceneManagement: scenes are builders that the host registers
// by build index and name; a load happens at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly SortedDictionary<int, (string name, Action build)> scenes = new SortedDictionary<int, (string, Action)>();
        static int? pending;
        static AsyncOperation loading, loaded;
        static int loadingIndex;

        public static void Register(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => pending = scenes.First(s => s.Value.name == sceneName).Key;

        /// <summary>Progress climbs to 0.9 over a few frames; then the scene loads and the
        /// operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            loadingIndex = sceneBuildIndex;
            return loading = new AsyncOperation();
        }

        internal static void Tick()
        {
            if (loading == null) return;
            if (loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
                return;
            }
            pending = loadingIndex;
            loaded = loading;
            loading = null;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            var index = pending.Value;
            pending = null;
            foreach (var go in Engine.objects.Where(o => o.inScene && o.transform.parent == null && !o.kept).ToList()) Engine.Kill(go);
            scenes[index].build();
            if (loaded == null) return;
            loaded.progress = 1;
            loaded.isDone = true;
            loaded = null;
        }

        internal static void Reset()
        {
            pending = null;
            loading = loaded = null;
        }
    }
}
