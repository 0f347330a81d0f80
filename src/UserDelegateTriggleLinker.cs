/// <summary>
/// The link a UserDelegateLinkerFun is handed (src/UserDelegate.cs). The game declares that
/// delegate type but links nothing, so the link carries nothing.
/// </summary>
public class UserDelegateTriggleLinker
{
}
