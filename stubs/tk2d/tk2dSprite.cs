// Stand-in for 2D Toolkit's tk2dSprite (outside code, not rebuilt): looks a sprite up in its collection by name; nothing is drawn.
using UnityEngine;

/// <summary>
/// SetSprite(name) logs an error for a name the collection lacks (or when there is no collection).
/// </summary>
[AddComponentMenu("2D Toolkit/Sprite/tk2dSprite")]
public class tk2dSprite : MonoBehaviour
{
    [SerializeField]
    tk2dSpriteCollectionData collection;

    public void SetSprite(string spriteName)
    {
        int id = collection != null ? collection.IndexOf(spriteName) : -1;
        if (id < 0)
        {
            Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
        }
    }
}
