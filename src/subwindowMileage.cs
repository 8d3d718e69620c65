/*
 * Subwindow for a gacha mileage. The mileage type is read from the static openMileType when the
 * window opens. TempleMgr is then asked to push that type's values into UpdateMilage, and asked
 * again whenever it reports a change for the same type. UpdateMilage passes the gauge to
 * MileageControll_View and the reached reward step to MileageRewardCurrent. It also remembers the
 * step's item id, so OnClickReward can show that item as received.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class subwindowMileage : SubWindow, IMileageHandler
{
    #region Inspecter

    public MileageControll_View MileageControllView;
    public MileageRewarded MileageRewarded;
    public MileageRewardCurrent MileageRewardCurrent;

    #endregion

    #region Member Variable

    /// <summary>
    /// The mileage type the window shows; set before it opens.
    /// </summary>
    public static eMileageType openMileType = eMileageType.MILT_ACTOR;

    /// <summary>
    /// Item of the reward step from the last UpdateMilage; 0 when no step is reached.
    /// </summary>
    private int _itemidx;
    private eMileageType _mileType;

    /// <summary>
    /// Write-only, and OnProcess_Open overwrites it with openMileType.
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
        _mileType = openMileType;
        // Paired with the removal in OnProcess_Close.
        TempleMgr.eventUpdateMileage += OnUpdateMileage;
        TempleMgr.Instance.UpdateMileageHandler(this, _mileType);
        yield return null;
    }

    void OnUpdateMileage(eMileageType _type)
    {
        // Updates for other mileage types are ignored.
        if (_type == _mileType)
            TempleMgr.Instance.UpdateMileageHandler(this, _mileType);
    }

    /// <summary>
    /// The gauge, the reward the mileage reached (claimable) and the one given last.
    /// </summary>
    public void UpdateMilage(int mileage, int minmileage, int maxmileage, eMileageType _mileType)
    {
        if (null != MileageControllView)
            MileageControllView.UpdateMilage(mileage, minmileage, maxmileage, _mileType);

        // The parameter shadows the field of the same name, so the step is looked up for the type
        // passed in.
        GDS_ClientDefine.GDS_GachaMile step = TempleMgr.Instance.GetRewardStep(_mileType);
        _itemidx = (null != step) ? step.GachaItem : 0;
        if (null != MileageRewardCurrent)
            MileageRewardCurrent.UpdateMileageReward(_itemidx, null != step);
    }

    /// <summary>
    /// The reward button takes the reward of the step reached.
    /// </summary>
    public void OnClickReward()
    {
        // The received item is shown only when TempleMgr accepts the request. The checks after it
        // stop at the first missing UI part.
        if (TempleMgr.Instance.TryMileageReward(_mileType) && null != MileageRewarded && null != MileageRewarded.MileageRewardItems && null != MileageRewarded.MileageRewardItems.RewardItem)
            MileageRewarded.MileageRewardItems.RewardItem.SetRewardItem(_itemidx);
    }

    #endregion

    protected override IEnumerator OnProcess_Close()
    {
        TempleMgr.eventUpdateMileage -= OnUpdateMileage;
        yield return null;
    }

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.gachaMileage;
    }
}
