/// <summary>
/// Tells whether a callback's target may still be called once an asynchronous load finishes.
/// </summary>
public static class AsyncTrigger
{
    /// <summary>
    /// False for a UnityEngine.Object that has been destroyed; true for anything else, including
    /// a null target (a static method).
    /// </summary>
    public static bool IsTargetValid(object target)
    {
        if (target is UnityEngine.Object unityObject)
        {
            return unityObject != null;
        }
        return true;
    }
}
