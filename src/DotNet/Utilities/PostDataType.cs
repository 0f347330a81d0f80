/*
 * Selects how post data is given: string, byte array or file path.
 */
namespace DotNet.Utilities
{
    public enum PostDataType
    {
        String,//包括字符串和文件路径
        Byte,//Byte[]
        FilePath
    }
}
