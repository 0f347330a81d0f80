/*
 * Names the channel build fields: identity, version data, icon, splash, symbols, libraries and
 * metadata.
 */
using UnityEngine;



public enum ChannelBaseInfoType
{
    ChannelId,
    ChannelCN,
    Platform,
    ProductName,
    BundleId,
    BundleVersion,
    ShortBundleVersion,
    BundleVersionCode,
    Icon,
    Splash,
    DefineSymbol,
    AndroidLib,
    MetaDataX
}
