using UnityEngine;


/// <summary>
/// ANONYMOUS to ND91 take 0 to 5 implicitly. TYPE1 to TYPE10 are fixed at 11 to 20, leaving 6 to 10
/// unused. Inserting before ND91 shifts the implicit values.
/// </summary>
public enum AccountType
    {
        /// <summary>
        /// 匿名
        /// </summary>
        ANONYMOUS = 0,
        /// <summary>
        /// 普通用户
        /// </summary>
        REGISTERED,
        /// <summary>
        /// 新浪微博用户
        /// </summary>
        SINA_WEIBO,
        /// <summary>
        /// QQ
        /// </summary>
        QQ,
        /// <summary>
        /// QQ微博
        /// </summary>
        QQ_WEIBO,
        /// <summary>
        /// 91用戶
        /// </summary>
        ND91, 					
        /// <summary>
        /// 其他账户类型
        /// </summary> 	
        TYPE1 = 11,
        TYPE2 = 12,
        TYPE3 = 13,
        TYPE4 = 14,
        TYPE5 = 15,
        TYPE6 = 16,
        TYPE7 = 17,
        TYPE8 = 18,
        TYPE9 = 19,
        TYPE10 = 20
    }
