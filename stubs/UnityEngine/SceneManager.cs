// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (outside code, not rebuilt): no scene is in this build, so loads log an error and change nothing.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    /// <summary>
    /// Scene loading. This build holds no scenes (they are not written), so every load logs Unity's
    /// "not added to the build settings" error and leaves the running objects as they are.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            ReportMissing(sceneBuildIndex);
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

        private static void ReportMissing(int sceneBuildIndex)
        {
            Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
