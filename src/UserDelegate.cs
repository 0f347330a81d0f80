/// <summary>
/// Two callback signatures, each taking its trigger object plus any extra arguments.
/// </summary>
public delegate void UserDelegateFun(UserDelegateTriggle triggle,params object[] args);
public delegate void UserDelegateLinkerFun(UserDelegateTriggleLinker triggleLinker,params object[] args);
