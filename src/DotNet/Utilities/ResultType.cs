/*
 * Selects whether a result comes back as a string or a byte array.
 */
using System;

namespace DotNet.Utilities
{
    public enum ResultType
    {
        String,//字符串
        Byte//Byte[]
    }
}
