using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class LobbyLevelupPack : MonoBehaviour
{
    public LocalizeString levelupPackage_Disc;
    public ScrollRect levelupPackageScrollRect;

    public Button btnBuy;
    public LocalizeString btnText;
    public GameObject discountObject;
    public Text discountText;
    public GameObject refundObj;

    ScrollContent_LevelupPackage _levelupPackageScrollContent;

    List<GDS_ClientDefine.GDS_ShopLevelUpPackage> _levelUpPackageList;

    GDS_ClientDefine.GDS_Shop _levelupPackage;
    bool _isAlreadyApply = false;

    private void OnEnable()
    {
        // Tied to enable and disable so a hidden pack panel gets no reward events.
        GameEventMgr.eventLevelupPackageReward += UpdateLevelupPackage;
    }

    private void OnDisable()
    {
        GameEventMgr.eventLevelupPackageReward -= UpdateLevelupPackage;
    }

    void OnScrollUpdateLevelupPackage(int _item_index, LevelupPackageItem _instance)
    {
        // Only indices from 0 to Count-1 are filled; an empty or null list leaves the items as
        // they are.
        if(null != _levelUpPackageList && 0 < _levelUpPackageList.Count && _item_index <= _levelUpPackageList.Count - 1 && 0 <= _item_index)
        {
            _instance.Init(_levelUpPackageList[_item_index]);
        }
    }

    public void UpdateLevelupPackage()
    {
        // The button state is refreshed before the list so the two never disagree after a reward.
        UpdateBtnState();

        if(null != _levelupPackageScrollContent)
        {
            _levelupPackageScrollContent.TryListUpdate();
        }
    }

    
}
