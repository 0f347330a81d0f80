/*
 * Names the base channel settings: analytics and share keys, secrets, channel id and share path.
 */
using UnityEngine;


    public enum ChannelBaseDataType
    {
        UMENG_APPKEY,
        TalkingDataKey,
        ChannelId,
        ApplovinKey,
        VungleKey,
        WeixinKey,
        WeixinSecret,
        QqKey,
        QqSecret,
        SinaKey,
        SinaSecret,
        SharePath
    }
