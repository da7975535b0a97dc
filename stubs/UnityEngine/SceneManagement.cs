// Stand-in for UnityEngine.SceneManagement: the stand-in has one scene, so loading only logs.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Application.LoadLevelAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) =>
            mode == LoadSceneMode.Additive ? Application.LoadLevelAdditiveAsync(sceneName) : Application.LoadLevelAsync(sceneName);
    }
}
