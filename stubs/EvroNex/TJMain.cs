// Stand-in for the cross-promotion ad SDK's EvroNex.TJMain (outside code, a remote ad service): no ad data ever arrives.
using System;
using TJSdk.model;
using TJSdk.Tools;
using UnityEngine;

namespace EvroNex
{
    /// <summary>
    /// The cross-promotion ads. There is no ad service here, so neither the icon nor the interstitial
    /// is ever ready, their data is null, and opening or reporting them does nothing.
    /// </summary>
    public class TJMain : TJSingleton<TJMain>
    {
        public bool isIconReady()
        {
            return false;
        }

        public bool isInsertReady()
        {
            return false;
        }

        /// <summary>
        /// The loaded icon ad; null, none is loaded.
        /// </summary>
        public IconData GetIconData()
        {
            return null;
        }

        /// <summary>
        /// The loaded interstitial; null, none is loaded.
        /// </summary>
        public InsertData GetInsertData()
        {
            return null;
        }

        /// <summary>
        /// Asks for new ad data of a kind (the game's EvroNex.ADTYPE); none comes.
        /// </summary>
        public void FreshAdData(Enum adType)
        {
        }

        /// <summary>
        /// Asks for a new interstitial; none comes.
        /// </summary>
        public void FreshInsert()
        {
        }

        /// <summary>
        /// Opens the icon ad's link; there is none.
        /// </summary>
        public void OpenIconUrl()
        {
            Debug.Log("TJMain: no icon ad to open");
        }

        /// <summary>
        /// Opens the interstitial's link; there is none.
        /// </summary>
        public void OpenInsertUrl()
        {
            Debug.Log("TJMain: no interstitial to open");
        }

        /// <summary>
        /// Reports that the icon ad was shown; nothing is reported without one.
        /// </summary>
        public void ShowIconEvent()
        {
        }

        /// <summary>
        /// Reports that the interstitial was shown; nothing is reported without one.
        /// </summary>
        public void ShowInsertEvent()
        {
        }
    }
}
