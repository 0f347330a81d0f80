// Stand-in for DOTween's callback and accessor delegates (outside code, not rebuilt).
namespace DG.Tweening
{
    /// <summary>
    /// A tween callback with no arguments (OnComplete, OnUpdate).
    /// </summary>
    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// Reads the tweened value (DOTween.To's getter).
    /// </summary>
    public delegate T DOGetter<out T>();

    /// <summary>
    /// Writes the tweened value (DOTween.To's setter).
    /// </summary>
    public delegate void DOSetter<in T>(T pNewValue);
}
