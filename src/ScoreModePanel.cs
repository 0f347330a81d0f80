using System.Collections.Generic;

/// <summary>
/// The partner score mode's panel: the five songs drawn for this round and the ones of them that
/// are free. Player reads them through instance while the panel is open.
/// </summary>
public class ScoreModePanel : PanelLogic
{
    public static ScoreModePanel instance;

    /// <summary>
    /// Songs of this round the player may play without spending a challenge.
    /// </summary>
    public List<int> freeSongs = new List<int>();

    /// <summary>
    /// The songs offered this round, as Player.GetRandomScoreSong draws them.
    /// </summary>
    public int[] songs = new int[0];

    public ScoreModePanel() : base("ScoreModePanel")
    {
    }

    protected override void OnInit()
    {
        base.OnInit();
        instance = this;
    }

    /// <summary>
    /// Draws the round's songs the first time the panel opens.
    /// </summary>
    protected override void OnOpen(params object[] showParams)
    {
        base.OnOpen(showParams);
        instance = this;
        if (songs.Length == 0)
        {
            songs = Player.main.GetRandomScoreSong();
        }
    }

    protected override void OnClose(bool pushSelf)
    {
        base.OnClose(pushSelf);
        if (instance == this)
        {
            instance = null;
        }
    }
}
