// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (outside code, not rebuilt): no scene is in this build, so loads log an error and change nothing.
namespace UnityEngine.SceneManagement
{
    /// <summary>How a scene load treats the scenes already loaded.</summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    /// <summary>
    /// Scene loading. This build holds no scenes (they are not written), so every load logs Unity's
    /// "not added to the build settings" error and leaves the running objects as they are.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Number of scenes in the build: none.</summary>
        public static int sceneCountInBuildSettings
        {
            get { return 0; }
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            ReportMissing(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            ReportMissing(sceneName);
        }

        /// <summary>Logs the error and returns an operation that is already done (nothing was loaded).</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            ReportMissing(sceneBuildIndex);
            return new AsyncOperation(true);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            ReportMissing(sceneName);
            return new AsyncOperation(true);
        }

        private static void ReportMissing(int sceneBuildIndex)
        {
            Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
        }

        private static void ReportMissing(string sceneName)
        {
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
