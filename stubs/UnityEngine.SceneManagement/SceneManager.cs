// Stand-in for UnityEngine.SceneManagement. Scenes are not files: LoadScene swaps the active scene
// at the end of the frame, drops every root object not kept by DontDestroyOnLoad, and raises
// sceneLoaded, where the host builds the scene's objects. The host lists the build's scenes in
// buildScenes, so that a build index names a scene.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene("", -1);
        static Scene? pending;

        /// <summary>The scenes of the build, in build index order (set by the host).</summary>
        public static readonly List<string> buildScenes = new List<string>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = new Scene(sceneName, buildScenes.IndexOf(sceneName));

        public static void LoadScene(int sceneBuildIndex) =>
            pending = new Scene(sceneBuildIndex < buildScenes.Count ? buildScenes[sceneBuildIndex] : "", sceneBuildIndex);

        internal static void FinishLoad()
        {
            if (pending == null) return;
            Scene next = pending.Value;
            pending = null;
            foreach (GameObject go in Engine.SceneObjects())
                if (go && go.transform.parent == null && !go.keptOnLoad) Engine.DestroyNow(go);
            active = next;
            sceneLoaded?.Invoke(next, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene("", -1);
            pending = null;
            sceneLoaded = null;
            buildScenes.Clear();
        }
    }
}
