using UnityEngine;

/// <summary>
/// Scene singleton. It is found or created lazily, and a newer instance replaces an older one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : Component
{
    private static T instance;

    /// <summary>
    /// Make sure none other singleton exist, because while scene loaded, Awake maybe invoked before previous object OnDestroy.
    /// Or you can invoke Destroy(gameObject) directly
    /// </summary>
    protected void Awake()
    {
        // A new object replaces the existing instance and destroys the old object, since Awake can
        // run before the previous scene's OnDestroy.
        if (instance != null && instance.gameObject != gameObject)
        {
            Destroy(instance.gameObject);
            instance = GetComponent<T>();
        }
        else if (instance == null)
        {
            instance = GetComponent<T>();
        }
    }

    public static void DestroyInstance()
    {
        if (instance != null)
            Destroy(instance.gameObject);
        instance = null;
    }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    // A component created here is not assigned to instance. It is picked up when
                    // its own Awake runs during AddComponent, and it survives scene loads.
                    var obj = new GameObject(typeof(T).Name);
                    obj.AddComponent<T>();
                    DontDestroyOnLoad(obj);
                }
            }

            return instance;
        }
    }

    public void Setup()
    {

    }

    public static bool IsValidate
    {
        get
        {
            return instance != null;
        }
    }

    /// <summary>
    /// Clear the instance if it belongs to this object.
    /// </summary>
    public void OnDestroy()
    {
        // Clears the reference only if it points at this object, so destroying a replaced
        // duplicate keeps the current instance.
        if (instance != null && instance.gameObject == gameObject)
            instance = null;
    }
}
