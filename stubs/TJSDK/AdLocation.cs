// Stand-in for the TJ SDK's TJSdk.Ads.AdLocation (outside code, not rebuilt): the state of an ad location.
namespace TJSdk.Ads
{
    public sealed class AdLocation
    {
        public enum AdLocState
        {
            Close,
            Open
        }
    }
}
