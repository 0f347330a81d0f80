    /// <summary>
    /// Sorting layers with values spaced by two; None is -1, and Loading is highest at 22.
    /// </summary>
    public enum UILayer
    {
        None=-1,
        Bottom=0,
        Normal=2,
        NormalUp=4,//以前
        Setting=6,//设置
        Top=8,
        Guide = 14,
        SystemLockJoy=16,
        SystemTip=18,
        System=20,
        Loading=22,
    }
