// Stand-in for the loop scroll rect library's cell sources (outside code, not rebuilt): what a LoopScrollRect takes its cell objects and their data from.

namespace UnityEngine.UI
{
    /// <summary>
    /// Gives a LoopScrollRect its cell objects and takes them back (usually a pool).
    /// </summary>
    public interface LoopScrollPrefabSource
    {
        /// <summary>
        /// A cell object (with a RectTransform) for the cell at index.
        /// </summary>
        GameObject GetObject(int index);

        /// <summary>
        /// Takes back the cell object that showed the cell at index; it is still under the
        /// content, so the source decides where it goes.
        /// </summary>
        void ReturnObject(Transform trans, int index);
    }

    public interface LoopScrollDataSource
    {
        void ProvideData(Transform transform, int idx);
    }
}
