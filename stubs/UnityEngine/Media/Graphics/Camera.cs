// Stand-in for Unity's UnityEngine.Camera (outside code, not rebuilt): the main camera look-up and a camera's
// settings; Render draws nothing headless.
namespace UnityEngine
{
    /// <summary>
    /// A camera. Camera.main is the first enabled camera on an active object tagged "MainCamera".
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera")) return camera;
                }
                return null;
            }
        }

        /// <summary>Where Render draws; null is the screen.</summary>
        [field: SerializeField]
        public RenderTexture targetTexture { get; set; }

        [field: SerializeField]
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// Draws the camera's view now. Headless nothing is drawn; the target keeps its pixels.
        /// </summary>
        public void Render()
        {
        }
    }
}
