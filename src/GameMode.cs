/// <summary>
/// Two play modes, normal and score; normal is the default value zero.
/// </summary>
public enum GameMode
{
    normal,
    score
}
