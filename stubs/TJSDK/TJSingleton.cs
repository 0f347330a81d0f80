// Stand-in for the TJ SDK's TJSdk.Tools.TJSingleton<T> (outside code, not rebuilt): a MonoBehaviour singleton.
using UnityEngine;

namespace TJSdk.Tools
{
    /// <summary>
    /// One T in the game: Instance is the existing T, or a new object named after T (kept across scene
    /// loads) carrying a new T.
    /// </summary>
    public class TJSingleton<T> : MonoBehaviour where T : TJSingleton<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
