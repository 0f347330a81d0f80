/// <summary>
/// Enums shared by name across the interface code.
/// </summary>
public static class EnumItems
{
    /// <summary>
    /// Panel names UIManager compares against by their text.
    /// </summary>
    public enum UiPanelName
    {
        ShopPanel,
        UILoadingPanel,
    }
}
