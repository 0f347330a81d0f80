/// <summary>
/// Settings of the level scene's UI.
/// </summary>
public static class UISceneMgr
{
    /// <summary>
    /// Suffix of the localized sprites (Back_{language}, Time_{language}). The game ships in
    /// Chinese only.
    /// </summary>
    public static string language = "cn";
}
