// Stand-in for Unity's SceneManager: loading a scene by name destroys what is not DontDestroyOnLoad,
// makes it the active scene and raises sceneLoaded, where the start program fills the scene.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public bool isLoaded => name != null;
    }

    public static class SceneManager
    {
        static Scene active = new Scene("");
        static readonly List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        /// <summary>
        /// Any name is accepted and every load acts as a Single load; Unity reports an error for a
        /// scene not in the build settings.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        internal static void ProcessPending()
        {
            var loads = pending.ToArray();
            pending.Clear();
            foreach (var load in loads)
            {
                foreach (var go in GameObject.all.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) Engine.DestroyNow(go);
                active = new Scene(load.Key);
                Time.LevelLoaded();
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
                load.Value.progress = 1f;
                load.Value.isDone = true;
            }
        }

        internal static void Reset()
        {
            pending.Clear();
            active = new Scene("");
        }
    }
}
