using UnityEngine;

/// <summary>
/// Holds no members.
/// </summary>
public class Helper_MsgBox
{
    public Helper_MsgBox()
    {
    }
}
