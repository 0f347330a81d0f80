using System.Collections.Generic;

/// <summary>
/// Objects kept for the whole run, such as the loaded tables: holding a reference keeps an asset
/// from being unloaded while nothing else points at it.
/// </summary>
public static class CacheObjects
{
    static readonly Dictionary<string, object> foreverCache = new Dictionary<string, object>();

    /// <summary>
    /// Keeps obj under key for good; a second object under the same key replaces the first.
    /// </summary>
    public static void PushForeverCache(string key, object obj)
    {
        foreverCache[key] = obj;
    }
}
