/*
 * Names the iOS channel settings; its single member has value zero.
 */
using UnityEngine;



public enum ChannelIOSDataType
{
    AppStoreId
}
