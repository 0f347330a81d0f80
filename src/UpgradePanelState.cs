/// <summary>
/// Panel states: opened, moving or closed, with values zero to two.
/// </summary>
public enum UpgradePanelState
    {
        Opened,
        Moving,
        Closed
    }
