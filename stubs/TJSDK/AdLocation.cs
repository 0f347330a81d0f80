// Stand-in for the TJ SDK's TJSdk.Ads.AdLocation (outside code, not rebuilt): the state of an ad location.
namespace TJSdk.Ads
{
    /// <summary>
    /// An ad location of the ad service.
    /// </summary>
    public sealed class AdLocation
    {
        /// <summary>
        /// Whether the ad service has the location open for ads.
        /// </summary>
        public enum AdLocState
        {
            Close,
            Open
        }
    }
}
