// Stand-in for Unity's UnityEngine.WebCamTexture and WebCamDevice (outside code, not rebuilt): this machine
// has no cameras, so the device list is empty and a texture only keeps its playing flag.
namespace UnityEngine
{
    /// <summary>
    /// A camera's live picture. No camera exists headless: devices is empty.
    /// </summary>
    public class WebCamTexture : Texture
    {
        readonly int m_RequestedWidth;
        readonly int m_RequestedHeight;

        /// <summary>The cameras of this machine: none.</summary>
        public static WebCamDevice[] devices
        {
            get { return new WebCamDevice[0]; }
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            m_RequestedWidth = requestedWidth;
            m_RequestedHeight = requestedHeight;
        }

        public string deviceName { get; set; }

        public override int width
        {
            get { return m_RequestedWidth; }
        }

        public override int height
        {
            get { return m_RequestedHeight; }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// One camera of the machine.
    /// </summary>
    public struct WebCamDevice
    {
        public string name { get; internal set; }

        public bool isFrontFacing { get; internal set; }
    }
}
