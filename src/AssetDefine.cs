/*
 * Shared path prefixes for locating asset data under the Assets folder.
 */
using UnityEngine;

public class AssetDefine
{
    public static string AssetDataLoadPrefix = "Assets/";
    public static string AssetDataPath = "Assets/Resources/";
    public static string AssetDataPrefix = "AssetData/";

}
