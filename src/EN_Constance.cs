/// <summary>
/// Plain numbers that count and index code writes by name.
/// </summary>
public enum EN_Constance
{
    ZERO = 0,
    DEFALUTE_ZERO = 0,
    ONE = 1,
}
