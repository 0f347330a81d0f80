// Stand-in for the TJ SDK's TJSdk.model types (outside code, not rebuilt): the cross-promotion ad data EvroNex.TJMain hands out.
using UnityEngine;

namespace TJSdk.model
{
    public class IconData
    {
        public Sprite iconSprite;
    }

    public class InsertData
    {
        public Sprite insertSprite_landscape;
    }
}
