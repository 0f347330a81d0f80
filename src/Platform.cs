/// <summary>
/// Implicit values 0 to 4. SINA is 0 and so the value of an unset Platform.
/// </summary>
public enum Platform
    {
        /// <summary>
        /// 新浪 
        /// </summary>
        SINA, 	
        /// <summary>
        /// 微信
        /// </summary>
        WEIXIN, 
        /// <summary>
        /// 微信朋友圈
        /// </summary>
        WEIXIN_CIRCLE, 	
        /// <summary>
        /// QQ
        /// </summary>
        QQ, 		
        /// <summary>
        ///Q空间
        /// </summary>
        QZONE 
    }
