using UnityEngine;

/// <summary>
/// The level scene's camera: it follows the hero forwards along x, jumps back with a revive, and
/// leaves the scene for the menu or a restart.
/// </summary>
public class CameraMove_zh : MonoSingleton<CameraMove_zh>
{
    [SerializeField]
    Camera cam;

    float offsetX;

    /// <summary>
    /// The camera on this object; the main camera if this object has none.
    /// </summary>
    public Camera mainCamera
    {
        get
        {
            if (cam == null)
            {
                cam = GetComponent<Camera>();
            }
            if (cam == null)
            {
                cam = Camera.main;
            }
            return cam;
        }
    }

    void Start()
    {
        Transform hero = TimeCtrl.Hero();
        if (hero != null)
        {
            offsetX = transform.position.x - hero.position.x;
        }
    }

    /// <summary>
    /// Moves only forwards, so the view holds still while the hero falls back or stands.
    /// </summary>
    void LateUpdate()
    {
        Transform hero = TimeCtrl.Hero();
        if (hero == null)
        {
            return;
        }
        Vector3 pos = transform.position;
        float x = hero.position.x + offsetX;
        if (x > pos.x)
        {
            pos.x = x;
            transform.position = pos;
        }
    }

    /// <summary>
    /// Puts the view on the revived hero, which may be behind the camera.
    /// </summary>
    public void CheckReviveMgr(Vector3 heroPos)
    {
        Vector3 pos = transform.position;
        pos.x = heroPos.x + offsetX;
        transform.position = pos;
    }

    /// <summary>
    /// Back to the menu scene (scene 0).
    /// </summary>
    public void BackToUI()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Plays the current level again by reloading its scene.
    /// </summary>
    public void BackToReStart()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

}
