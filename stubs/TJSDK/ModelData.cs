// Stand-in for the TJ SDK's TJSdk.model types (outside code, not rebuilt): the cross-promotion ad data EvroNex.TJMain hands out.
using UnityEngine;

namespace TJSdk.model
{
    /// <summary>
    /// A loaded cross-promotion icon ad.
    /// </summary>
    public class IconData
    {
        public Sprite iconSprite;
    }

    /// <summary>
    /// A loaded cross-promotion interstitial ad.
    /// </summary>
    public class InsertData
    {
        public Sprite insertSprite_landscape;
    }
}
