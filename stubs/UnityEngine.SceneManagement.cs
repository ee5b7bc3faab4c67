// Stand-in for UnityEngine.SceneManagement. Scene files are not shipped: loading a build index drops the
// current scene's objects and runs what the host registered in builders for that index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int current = -1;
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        public static Scene GetActiveScene() => new Scene { buildIndex = current };

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject g in GameObject.all)
            {
                g.destroyed = true;
            }
            GameObject.all.Clear();
            PlayerLoop.invokes.Clear();
            current = sceneBuildIndex;
            builders[sceneBuildIndex]();
        }
    }
}
