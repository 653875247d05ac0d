// Stand-in for the Unity engine (not Unity's code): scene loading by name or build index. The build list and the
// building of each scene's objects are the host's; a load happens at the start of the next frame.
using System;
using UnityEngine;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int index;

        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.BuildList.Length)
            {
                Debug.LogError("Cannot load scene: Invalid scene build index " + sceneBuildIndex);
                return;
            }
            Engine.loads.Add(new AsyncOperation { index = sceneBuildIndex });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { index = Array.IndexOf(Engine.BuildList, sceneName) };
            if (operation.index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
            else
            {
                Engine.loads.Add(operation);
            }
            return operation;
        }
    }
}
