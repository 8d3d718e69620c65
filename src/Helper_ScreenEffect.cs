/// <summary>
/// Screen Effect 관리 처리 클래스
/// </summary>
public class Helper_ScreenEffect
{
    /// <summary>
    /// Holds members only.
    /// </summary>
    public static bool BackGroundEffect_Enable;
    private static int BackGroundEffect_Counter = 3;
}
