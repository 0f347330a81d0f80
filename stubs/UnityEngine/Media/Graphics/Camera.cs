// Stand-in for Unity's UnityEngine.Camera (outside code, not rebuilt): the main camera look-up and a camera's
// settings; Render draws nothing headless.
namespace UnityEngine
{
    /// <summary>
    /// A camera. Camera.main is the first enabled camera on an active object tagged "MainCamera".
    /// </summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera", or null.</summary>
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

        /// <summary>Half the view's height in world units for an orthographic camera.</summary>
        [field: SerializeField]
        public float orthographicSize { get; set; } = 5f;

        /// <summary>Cameras draw in order of depth, lowest first.</summary>
        [field: SerializeField]
        public float depth { get; set; }

        /// <summary>Layers the camera draws, one bit per layer (all by default).</summary>
        [field: SerializeField]
        public int cullingMask { get; set; } = -1;

        /// <summary>
        /// Draws the camera's view now. Headless nothing is drawn; the target keeps its pixels.
        /// </summary>
        public void Render()
        {
        }
    }
}
