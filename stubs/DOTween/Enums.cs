// Stand-in for DOTween's DG.Tweening.Ease and LoopType (outside code, not rebuilt): the curves and loop kinds the game names.
namespace DG.Tweening
{
    /// <summary>
    /// The easing curves the game uses. OutQuad is DOTween's default for tweeners.
    /// </summary>
    public enum Ease
    {
        Linear,
        InOutSine,
        OutQuad,
        OutQuint
    }

    /// <summary>
    /// How a tween with more than one loop repeats: from the start again, back and forth, or onward by
    /// one whole change each loop.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }
}
