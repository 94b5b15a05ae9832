// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), not the real one: a build list
// of scenes, each with the code that creates its objects, loaded at the end of the current frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // Host side: the scenes in build order.
        public static readonly List<(string name, Action build)> buildList = new List<(string name, Action build)>();
        private static int activeIndex = -1;
        private static int pendingIndex = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= buildList.Count)
            {
                Console.Error.WriteLine("Error: scene " + sceneBuildIndex + " is not in the build list");
                return;
            }
            pendingIndex = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = buildList.FindIndex(s => s.name == sceneName);
            if (index < 0)
            {
                Console.Error.WriteLine("Error: scene '" + sceneName + "' is not in the build list");
                return;
            }
            LoadScene(index);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex, name = activeIndex < 0 ? null : buildList[activeIndex].name };
        }

        internal static void LoadPending()
        {
            if (pendingIndex >= 0)
            {
                activeIndex = pendingIndex;
                pendingIndex = -1;
                PlayerLoop.Replace(buildList[activeIndex].build);
            }
        }
    }
}
