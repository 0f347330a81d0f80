using UnityEngine;

/// <summary>
/// Carries the spring-festival switch from the menus into the festival scene. The first one
/// stays across scene loads; a later copy (scene 0 loaded again) removes its own object, as
/// ScreenRec does, so it must sit on a root object of its own.
/// </summary>
public class SpringModeCon : MonoBehaviour
{
    public static SpringModeCon main;

    public bool isSpringMode;

    void Awake()
    {
        if (main != null && main != this)
        {
            Destroy(gameObject);
            return;
        }
        main = this;
        DontDestroyOnLoad(gameObject);
    }
}
