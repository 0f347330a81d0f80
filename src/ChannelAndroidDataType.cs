/*
 * Names the Android per-channel settings, grouped by name prefix into app ids, ad slot keys,
 * payment keys and similar entries. Members take implicit values from zero in declaration order,
 * so inserting one shifts every later value.
 */
using UnityEngine;



public enum ChannelAndroidDataType
{
    GdtAppId,
    GdtBannerKey,
    GdtInsertKey,
    GdtIncentInsertKey,
    GdtNativeKey,
    GdtSplashKey,
    GdtIncentSplashKey,

    MeizuAppId,
    MeizuAppKey,

    YumiId,

    M4399Key,

    AppName,
    TjAppKey,

    AwakeTime,

    OppoAppId,
    OppoBannerKey,
    OppoInsertKey,
    OppoAppKey,
    OppoAppSecret,

    LenovoBannerKey,
    LenovoInsertKey,
    LenovoIncentVideoKey,

    VivoAppId,
    VivoCpId,
    VivoAppKey,

    IapPayAppId,
    IapPayWaresId,
    IapPayPrivateKey,
    IapPayPublicKey,

    X7AppKey,
    X7RSA,

    ReyunKey,

    VungleAppId,
    VunglePlaceId,

    LanmeiAppId

}
