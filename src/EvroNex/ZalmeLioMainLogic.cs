using UnityEngine;
using UnityEngine.UI;
using TJSdk.Tools;
using TJSdk.model;

namespace EvroNex
{
    /// <summary>
    /// icon is 0 and insert is 1. ZalmelioCon passes ADTYPE.icon to FreshAdData.
    /// </summary>
    public enum ADTYPE { icon, insert }
    public enum URLTYPE { app, h5 }
}
