// Stand-in for Unity's UnityEngine.UI.InputField (outside code, not rebuilt): a text box the code only looks up.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        protected InputField()
        {
        }
    }
}
