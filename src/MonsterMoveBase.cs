using UnityEngine;

/// <summary>
/// Base of the monster prefabs that MonsterFat_1 spawns: it walks along -x, towards the hero, from
/// where it was put (MonsterFat_1 puts it back there on a revive). It kills the hero through its
/// "monster" tag.
/// </summary>
public class MonsterMoveBase : MonoBehaviour
{
    /// <summary>
    /// Units per second.
    /// </summary>
    public float speed = 1f;

    void Update()
    {
        transform.localPosition += Vector3.left * speed * Time.deltaTime;
    }
}
