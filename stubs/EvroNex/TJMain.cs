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

        public IconData GetIconData()
        {
            return null;
        }

        public InsertData GetInsertData()
        {
            return null;
        }

        public void FreshAdData(Enum adType)
        {
        }

        public void FreshInsert()
        {
        }

        public void OpenIconUrl()
        {
            Debug.Log("TJMain: no icon ad to open");
        }

        public void OpenInsertUrl()
        {
            Debug.Log("TJMain: no interstitial to open");
        }

        public void ShowIconEvent()
        {
        }

        public void ShowInsertEvent()
        {
        }
    }
}
