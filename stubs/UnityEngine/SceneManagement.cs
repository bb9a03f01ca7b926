// Stand-in for the Unity engine (not Unity's code): scenes by build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.roots.ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }

        /// <summary>
        /// At the end of the frame every object not kept by DontDestroyOnLoad goes and that scene
        /// is built.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadAtEndOfFrame(sceneBuildIndex);
        }
    }
}
