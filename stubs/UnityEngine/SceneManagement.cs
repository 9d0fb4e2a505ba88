// Stand-in for Unity's scene loading. A load takes effect at the end of the frame: the objects not
// kept by DontDestroyOnLoad are destroyed, the new scene becomes the active one, and sceneLoaded is
// raised, where the host puts in the objects that scene holds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// A scene loading in the background; it switches only once allowSceneActivation is true.
    /// </summary>
    public class AsyncOperation
    {
        internal string sceneName;

        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static Scene activeScene;
        static string nextScene;
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            nextScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { sceneName = sceneName };
            loading.Add(operation);
            return operation;
        }

        internal static string TakeNextScene()
        {
            AsyncOperation ready = loading.FirstOrDefault(operation => operation.allowSceneActivation);
            if (nextScene == null && ready != null)
            {
                loading.Remove(ready);
                nextScene = ready.sceneName;
            }
            string next = nextScene;
            nextScene = null;
            return next;
        }

        internal static void Open(string sceneName)
        {
            activeScene = new Scene { name = sceneName };
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }

        internal static void Reset(string sceneName)
        {
            sceneLoaded = null;
            activeScene = new Scene { name = sceneName };
            nextScene = null;
            loading.Clear();
        }
    }
}
