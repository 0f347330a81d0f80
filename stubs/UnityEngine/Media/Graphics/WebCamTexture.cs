// Stand-in for Unity's UnityEngine.WebCamTexture and WebCamDevice (outside code, not rebuilt): this machine
// has no cameras, so the device list is empty and a texture shows nothing.
namespace UnityEngine
{
    /// <summary>
    /// A camera's live picture. No camera exists headless: devices is empty.
    /// </summary>
    public class WebCamTexture : Texture
    {
        readonly int m_RequestedWidth;
        readonly int m_RequestedHeight;

        public static WebCamDevice[] devices
        {
            get { return new WebCamDevice[0]; }
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            m_RequestedWidth = requestedWidth;
            m_RequestedHeight = requestedHeight;
        }

        public override int width
        {
            get { return m_RequestedWidth; }
        }

        public override int height
        {
            get { return m_RequestedHeight; }
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }
}
