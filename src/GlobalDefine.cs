/// <summary>
/// 全局设置
/// </summary>
public static class GlobalDefine
{
    /// <summary>
    /// Timer intervals in seconds; these are static fields, not constants, so they can be changed
    /// at run time.
    /// </summary>
    public static float TIMER_INTERVAL_1S = 1;
    public static float TIMER_INTERVAL_5S = 5;

    public static GameMode mode = GameMode.RELEASE;
    public static GameVersion version = GameVersion.Standard_IAP;
}
