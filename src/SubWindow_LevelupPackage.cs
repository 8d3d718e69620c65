using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SubWindow_LevelupPackage : SubWindow
{
    public LocalizeString levelupPackage_Disc;
    public ScrollRect levelupPackageScrollRect;
    public Button btnBuy;
    public LocalizeString btnText;

    public GameObject discountObject;
    public Text discountText;
    public GameObject refundObj = null;

    private ScrollContent_LevelupPackage _levelupPackageScrollContent = null;

    private List<GDS_ClientDefine.GDS_ShopLevelUpPackage> _levelUpPackageList;
    private GDS_ClientDefine.GDS_Shop _levelupPackage;

    private bool _isAlreadyApply = false;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.levelupPack;
    }

    protected override void InitWindow()
    {
        if (null != levelupPackageScrollRect && null == _levelupPackageScrollContent)
        {
            _levelupPackageScrollContent = levelupPackageScrollRect.content.GetComponent<ScrollContent_LevelupPackage>();
            if (null != _levelupPackageScrollContent)
            {
                _levelupPackageScrollContent.eventItemUpdate = OnScrollUpdateLevelupPackage;
            }
        }
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes, then shows the packages.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        GameEventMgr.eventLevelupPackageReward += UpdateLevelupPackage;
        UpdateLevelupPackage();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // Removes the reward handler so a closed window is no longer refreshed.
        GameEventMgr.eventLevelupPackageReward -= UpdateLevelupPackage;
        yield return null;

    }

    private void OnScrollUpdateLevelupPackage(int _item_index, LevelupPackageItem _instance)
    {
        // An index outside the list leaves the recycled item showing whatever it held before.
        if(_levelUpPackageList != null 
            && _levelUpPackageList.Count > 0 
            && _item_index <= _levelUpPackageList.Count -1
            && 0 <= _item_index)
            _instance.Init(_levelUpPackageList[_item_index]);
    }

    public void OnClickRefund()
    {
        Application.OpenURL("http://terms.withhive.com/terms/policy/view/M31");
    }

    public void UpdateLevelupPackage()
    {
        // The buy button state is updated before the list is redrawn.
        UpdateBtnState();

        if (null != _levelupPackageScrollContent)
            _levelupPackageScrollContent.TryListUpdate();
    }
}
