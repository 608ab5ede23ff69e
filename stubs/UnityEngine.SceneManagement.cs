// Stand-in for Unity's scene management (UnityEngine.SceneManagement): scenes are names, the active one is remembered.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            // Active at once; Unity switches next frame.
            active.name = sceneName;
            Debug.Log("Scene: " + sceneName);
        }

        // Stands at progress 0.9 until allowSceneActivation turns true.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation(sceneName);
        }
    }
}
