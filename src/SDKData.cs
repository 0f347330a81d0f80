/// <summary>
/// Holds compile-time string constants for channel, analytics, ad, share and payment settings,
/// grouped by the inline comments. It also holds a GameModel enum whose LEVEL and ENDLESS members
/// are zero and one. Because the members are const, their values are copied into each calling
/// assembly at build time, so a changed value needs those callers rebuilt. AwakeTime stores a
/// number as text, so readers must parse it. Many names match members of ChannelAndroidDataType and
/// ChannelBaseDataType, but no code shown links the two.
/// </summary>
public static class SDKData
    {
        //基础
        public const string ChannelId = "wandoujia";
        public const string TjAppKey = "YOUR_TJ_APP_KEY";
        public const string UMENG_APPKEY = "YOUR_UMENG_APPKEY";
        public const string TalkingDataKey = "YOUR_TALKINGDATA_KEY";
        public const string ReyunKey = "YOUR_REYUN_KEY";
        //广告GDT
        public const string GdtAppId = "YOUR_GDT_APP_ID";
        public const string GdtBannerKey = "YOUR_GDT_BANNER_KEY";
        public const string GdtInsertKey = "YOUR_GDT_INSERT_KEY";
        public const string GdtIncentInsertKey = "YOUR_GDT_INSERT_KEY";
        public const string GdtNativeKey = "";
        public const string GdtSplashKey = "YOUR_GDT_SPLASH_KEY";
        public const string GdtIncentSplashKey = "YOUR_GDT_SPLASH_KEY";
        public const string AwakeTime = "10";
        //微网
        public const string WeixinKey = "YOUR_WEIXIN_KEY";
        public const string WeixinSecret = "YOUR_WEIXIN_SECRET";
        public const string QqKey = "YOUR_QQ_KEY";
        public const string QqSecret = "YOUR_QQ_SECRET";
        public const string SinaKey = "YOUR_SINA_KEY";
        public const string SinaSecret = "YOUR_SINA_SECRET";
        public const string SharePath = "http://www.9game.cn/dbzqy/";
    public const string DtseaAppKey = "YOUR_DTSEA_APP_KEY";
    public const string AliAppId = "YOUR_ALI_APP_ID";
    public const string AliBannerKey = "YOUR_ALI_BANNER_KEY";
    public const string AliInsertKey = "YOUR_ALI_INSERT_KEY";
    public const string AliIncentKey = "YOUR_ALI_INCENT_KEY";
    public const string AliSplashKey = "YOUR_ALI_SPLASH_KEY";
    public const string AliPayGameId = "YOUR_ALIPAY_GAME_ID";

}

public enum GameModel
{
        /// <summary>
        /// 关卡
        /// </summary>
        LEVEL,
        /// <summary>
        ///无尽
        /// </summary>
        ENDLESS

 }
