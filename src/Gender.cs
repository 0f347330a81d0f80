/// <summary>
/// UNKNOW is 0, so an unset Gender reads as undisclosed.
/// </summary>
public enum Gender
{
    UNKNOW,//保密
    MALE,//男
    FEMALE//女
}
