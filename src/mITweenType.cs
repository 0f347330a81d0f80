/// <summary>
/// Tween kinds: move to or by, scale to, rotate to or by.
/// </summary>
public enum mITweenType
{

    MoveTo,
    MoveAdd,

    ScaleTo,

    RotateTo,
    RotateAdd,

}
