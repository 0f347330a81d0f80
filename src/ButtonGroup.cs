/*
 * Value type pairing a UI Button with a Text component reference.
 */
using UnityEngine.UI;

public struct ButtonGroup
{
    public Button button;
    public Text text;
}
