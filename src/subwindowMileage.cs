using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mileage sub window that links the gauge view, the rewarded entry and the current reward; open
/// and close do no work of their own and each wait one frame.
/// </summary>
public class subwindowMileage : SubWindow, IMileageHandler
{
    #region Inspecter

    public MileageControll_View MileageControllView;
    public MileageRewarded MileageRewarded;
    public MileageRewardCurrent MileageRewardCurrent;

    #endregion

    #region Member Variable

    private int _itemidx;
    private eMileageType _mileType;

    /// <summary>
    /// Write-only; the type is stored here for the window to use later.
    /// </summary>
    public eMileageType SetMileType
    {
        set { _mileType = value; }
    }

    #endregion

    #region Functions

    

    protected override void InitWindow()
    {
    }
    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
    }

    #endregion

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    protected override SubWindowType GetWindowType()
    {
        // The window manager identifies this sub window by this type.
        return SubWindowType.gachaMileage;
    }
}
