// Stand-in for 2D Toolkit's tk2dSpriteCollectionData and tk2dSpriteDefinition (outside code, not rebuilt): a named list of sprites.
using System;
using UnityEngine;

/// <summary>
/// A sprite collection: its sprite definitions, looked up by name; a sprite's id is its index.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    /// <summary>
    /// The id of the sprite of that name, or -1.
    /// </summary>
    internal int IndexOf(string spriteName)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
        {
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == spriteName)
            {
                return i;
            }
        }
        return -1;
    }
}

[Serializable]
public class tk2dSpriteDefinition
{
    public string name;
}
