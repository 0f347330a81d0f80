using UnityEngine;

/// <summary>
/// The start object of scene 0: builds the scene's objects from their root prefab, starts the sound,
/// the player's data and the UI, loads the tables and opens the start screen once they are in.
/// </summary>
public class GameLaunch : MonoBehaviour
{
    void Awake()
    {
        // Player.main must exist before the scene's scripts run their Start.
        Player.Init();
        GameObject scene = Instantiate(Resources.Load<GameObject>("Scene0"));
        scene.name = "Scene0";
        scene.GetComponentInChildren<SoundControl>().Init();
        UIManager.Init();
        TemplateManager.Init(delegate
        {
            UIManager.CreatePanel<StartPanel>();
        });
    }
}
