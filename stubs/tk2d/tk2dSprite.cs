// Stand-in for 2D Toolkit's tk2dSprite (outside code, not rebuilt): keeps its collection, sprite id and colour; nothing is drawn.
using UnityEngine;

/// <summary>
/// A sprite from a tk2dSpriteCollectionData. SetSprite(name) selects the collection's sprite of that
/// name; a name the collection lacks (or no collection) logs an error and keeps the current sprite.
/// </summary>
[AddComponentMenu("2D Toolkit/Sprite/tk2dSprite")]
public class tk2dSprite : MonoBehaviour
{
    [SerializeField]
    tk2dSpriteCollectionData collection;

    [SerializeField]
    int _spriteId;

    [SerializeField]
    Color _color = Color.white;

    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
        set { collection = value; }
    }

    public int spriteId
    {
        get { return _spriteId; }
        set { _spriteId = value; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public void SetSprite(string spriteName)
    {
        int id = collection != null ? collection.IndexOf(spriteName) : -1;
        if (id < 0)
        {
            Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
            return;
        }
        _spriteId = id;
    }
}
