// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster (outside code, not rebuilt): its enabled state says whether its canvas takes pointer input; whoever sends pointer events checks it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
        protected GraphicRaycaster()
        {
        }
    }
}
