using UnityEngine;

/// <summary>
/// Leaderboard of level times. No game-centre service is rebuilt here, so it logs the rank it
/// would upload.
/// </summary>
public class GameCenterMgr : MonoSingleton<GameCenterMgr>
{
    public void UploadLevelRanks(int level, float time)
    {
        Debug.Log(string.Format("GameCenter: level {0} time {1:0.00} s (no game centre, not uploaded)", level, time));
    }
}
