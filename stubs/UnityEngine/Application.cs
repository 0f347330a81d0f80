// Stand-in for Unity's UnityEngine.Application (outside code, not rebuilt): a desktop player with no scenes in the build; paths from settings.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Run-time data of the application. The platform is the desktop player of the machine; the persistent
    /// data folder is the environment variable UNITY_PERSISTENT_DATA_PATH, or by default
    /// "unity3d/DefaultCompany/Game" under the user's local application data.
    /// </summary>
    public static class Application
    {
        public const string PersistentDataPathVariable = "UNITY_PERSISTENT_DATA_PATH";

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>The desktop player of this machine.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows())
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>False: this is a player, not the editor.</summary>
        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>
        /// A folder for data kept between runs, with forward slashes as Unity gives it; created when missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
                if (string.IsNullOrEmpty(path))
                {
                    string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                    if (string.IsNullOrEmpty(root))
                    {
                        root = Path.GetTempPath();
                    }
                    path = Path.Combine(root, "unity3d", "DefaultCompany", "Game");
                }
                path = Path.GetFullPath(path);
                Directory.CreateDirectory(path);
                return path.Replace('\\', '/').TrimEnd('/');
            }
        }

        /// <summary>Build index of the loaded scene: the start scene, 0.</summary>
        [Obsolete("Use SceneManager.GetActiveScene().buildIndex")]
        public static int loadedLevel
        {
            get { return 0; }
        }

        /// <summary>Headless: logs "OpenURL: url" instead of opening a browser.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>Loads a scene by build index; no scene is in this build, so it logs an error and changes nothing.</summary>
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        /// <summary>
        /// Saves a screenshot as a PNG at filename (relative paths from the working folder, as a desktop player
        /// does), superSize times the screen size. Headless, the screen is blank.
        /// </summary>
        [Obsolete("Use ScreenCapture.CaptureScreenshot")]
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = superSize < 1 ? 1 : superSize;
            Texture2D shot = new Texture2D(Screen.width * scale, Screen.height * scale, TextureFormat.RGB24, false);
            File.WriteAllBytes(filename, shot.EncodeToPNG());
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }
    }
}
