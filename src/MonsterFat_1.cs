using UnityEngine;

/// <summary>
/// Spawns three monsters, 1.4 units apart under birthPos, the first time the player enters this
/// trigger.
/// </summary>
public class MonsterFat_1 : MonoBehaviour
{
    const int num = 3;

    public MonsterMoveBase monsterPre;
    public Transform birthPos;
    bool hasCreate = false;
    float durationTime = 2f;
    /// <summary>
    /// The offsets along local x must have at least num entries. The same values are used again by
    /// Revive.
    /// </summary>
    float[] pos = new float[3] { 0, 1.4f, 2.8f };
    GameObject[] monsterTmps = new GameObject[3];

    void OnEnable()
    {
        Singleton<GameEvent>.Instance.Revive += Revive;
    }

    void OnDisable()
    {
        Singleton<GameEvent>.Instance.Revive -= Revive;
    }

    /// <summary>
    /// On revive, surviving monsters return to their spawn offsets. Destroyed ones are skipped
    /// rather than respawned.
    /// </summary>
    void Revive()
    {
        for (int i = 0; i < num; i++)
        {
            if (monsterTmps[i] != null)
            {
                monsterTmps[i].transform.localPosition = Vector3.right * pos[i];
            }
        }
    }

    //产生怪物
    void CreateMonster()
    {
        for (int i = 0; i < num; i++)
        {
            monsterTmps[i] = GameObject.Instantiate(monsterPre.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Debug.Log(monsterTmps[i]);
            Debug.Log(birthPos);
            monsterTmps[i].transform.parent = birthPos;
            monsterTmps[i].transform.localPosition = Vector3.right * pos[i];
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // hasCreate makes the spawn happen only once, even if the player re-enters after
            // reviving.
            if (!hasCreate)
            {
                hasCreate = true;
                CreateMonster();
            }
        }
    }
}
