// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour (outside code, not rebuilt): the base of the UI components, with the lifecycle messages as overridable methods.

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of every UI component. The host calls these messages as on any MonoBehaviour; derived
    /// classes override them.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected UIBehaviour()
        {
        }

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// True while the component is enabled and its object active in the hierarchy.
        /// </summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
