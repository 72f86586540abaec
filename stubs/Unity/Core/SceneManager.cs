// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): the build list is
// Resources/Scenes/BuildSettings.json, a scene is Resources/Scenes/<name>.json. LoadScene swaps the
// scene at the end of the frame; LoadSceneAsync loads over a few frames and, while
// allowSceneActivation is false, waits at progress 0.9.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static List<string> buildScenes;
        private static string pending;
        private static readonly List<KeyValuePair<AsyncOperation, string>> loads = new List<KeyValuePair<AsyncOperation, string>>();

        private static List<string> BuildScenes
        {
            get
            {
                if (buildScenes == null)
                {
                    string file = Path.Combine(Resources.Root, "Scenes", "BuildSettings.json");
                    buildScenes = File.Exists(file) ? JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(file)) : new List<string>();
                }
                return buildScenes;
            }
        }

        internal static void Reset()
        {
            buildScenes = null;
            pending = null;
            loads.Clear();
        }

        internal static string SceneName(int index)
        {
            if (index < 0 || index >= BuildScenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it is not in the build settings");
                return null;
            }
            return BuildScenes[index];
        }

        private static bool InBuild(string name)
        {
            if (name != null && BuildScenes.Contains(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(SceneName(sceneBuildIndex));

        public static void LoadScene(string sceneName)
        {
            if (InBuild(sceneName)) pending = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(SceneName(sceneBuildIndex));

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!InBuild(sceneName)) return null;
            var op = new AsyncOperation();
            loads.Add(new KeyValuePair<AsyncOperation, string>(op, sceneName));
            return op;
        }

        /// <summary>Each frame: async loads move 0.3 nearer to 0.9, then activate when allowed.</summary>
        internal static void Tick()
        {
            foreach (KeyValuePair<AsyncOperation, string> load in loads.ToArray())
            {
                AsyncOperation op = load.Key;
                if (op.progress < 0.9f)
                {
                    // Progress rises by a fixed 0.3 per tick, not with the real loading work as in
                    // Unity. From zero it reaches 0.9 after three ticks, so activation comes on
                    // the fourth tick at the earliest.
                    op.progress = System.Math.Min(0.9f, op.progress + 0.3f);
                    continue;
                }
                if (!op.allowSceneActivation) continue;
                loads.Remove(load);
                LoadNow(load.Value);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            LoadNow(name);
        }

        /// <summary>Destroys the roots not kept by DontDestroyOnLoad, then builds and wakes the scene's roots.</summary>
        internal static void LoadNow(string name)
        {
            string file = Path.Combine(Resources.Root, "Scenes", name + ".json");
            if (!File.Exists(file)) throw new FileNotFoundException("No scene file " + file);
            foreach (GameObject root in Engine.Roots())
                if (!root.dontDestroyOnLoad) Engine.DestroyNow(root);
            JObject scene = JObject.Parse(File.ReadAllText(file));
            List<GameObject> roots = ViewLoader.BuildScene(((JArray)scene["roots"]).Cast<JObject>(), "Scenes/" + name);
            foreach (GameObject go in roots)
            {
                Engine.SetInScene(go, true);
                Engine.AddRoot(go);
            }
            foreach (GameObject go in roots)
                Engine.Refresh(go);
        }
    }
}
