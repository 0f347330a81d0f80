/// <summary>
/// State handed from the menus to the level scene: the mode, the level and the revives left.
/// </summary>
public static class GlobalData
{
    public static GameModel gameMode = GameModel.LEVEL;

    /// <summary>
    /// The level the level scene loads (GameMap/Level/Level_{curLevel}); set from SongInfo.Level.
    /// </summary>
    public static int curLevel;

    /// <summary>
    /// Revives left in level mode. GamePanelMgr counts 900 or more as unlimited and never spends
    /// them, and nothing in the game adds revives, so the start value is unlimited.
    /// </summary>
    public static int reviveTimes = 999;
}
