/// <summary>
/// Three trigger parts: head, foot and foot top, with values zero to two.
/// </summary>
public enum HeroTriggerType
{
    head,
    foot,
    footTop
}
