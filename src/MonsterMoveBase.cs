using UnityEngine;

/// <summary>
/// Base of the monster prefabs that MonsterFat_1 spawns; a monster kills the hero through its
/// "monster" tag.
/// </summary>
public class MonsterMoveBase : MonoBehaviour
{
}
