using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class subWindow_BuyRunePack : SubWindow
{
    public ActorGradeUI GradeUI;
    public Text BuyButtonText;
    public Text runeSetOption1Text;
    public Text runeSetOption2Text;
    public Text runeSetTitle;
    public Text runeSetDesc;
    private enum RunePackType
    {
        Defense = 0,
        Attack,
        Magic,
        End
    }

    private GDS_ClientDefine.GDS_Shop _select_runePackScript;
    private List<GDS_ClientDefine.GDS_Shop> _shop_RunePackList = new List<GDS_ClientDefine.GDS_Shop>();
    private List<GDS_ClientDefine.GDS_RewardPackage> _rewardPackageList = new List<GDS_ClientDefine.GDS_RewardPackage>();

    public List<EquipSlotUI> RuneList;
    public List<ShopPackageRewardItem> RewardList;

    private List<GDS_ClientDefine.GDS_RewardPackage> _runeList = new List<GDS_ClientDefine.GDS_RewardPackage>();
    private List<GDS_ClientDefine.GDS_RewardPackage> _rewardList = new List<GDS_ClientDefine.GDS_RewardPackage>();
    protected override void InitWindow()
    {
    }

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.buyRunePack;
    }

    protected override IEnumerator OnProcess_Open()
    {
        ShopMgr.eventRecvShopBuy += OnRecvShopBuy;

        ToggleGroupUI.eventClickToggle += OnClickToggle;

        //  UI 보여줄 데이터 삽입
        Init();

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ShopMgr.eventRecvShopBuy -= OnRecvShopBuy;
        ToggleGroupUI.eventClickToggle -= OnClickToggle;

        yield return null;
    }

    /// <summary>
    /// Escape clears the product info, the same as the close button.
    /// </summary>
    protected override void OnEscapeProcess()
    {
        ClearProductInfo();
    }

    private void OnClickToggle(int _prevIndex, int _curIndexp, ToggleGroupUI _groupUI)
    {
        // Only indices 0 to 2 map to a rune pack; any other index is ignored.
        if (_curIndexp >= 0 && (int)RunePackType.End > _curIndexp)
        {
            SetData(_curIndexp);
        }
    }

    private void SetRewardData()
    {
        // Every slot is reset and hidden before being filled, so slots from a previous pack never
        // remain.
        if (null == RewardList || RewardList.Count <= 0)
            return;

        for (int i = 0; i < RewardList.Count; ++i)
        {
            RewardList[i].Clear();
            UIMgr.SetActive(RewardList[i].gameObject, false);
        }

        UIMgr.SetActive(RewardList[0].gameObject, true);
        // Slot 0 always shows the first rune, so _runeList must not be empty here.
        RewardList[0].Init(_runeList[0]);

        int rewardCount = _rewardList.Count;

        for (int i = 0; i < rewardCount; ++i)
        {
            // Rewards beyond the available slots are dropped. For example, 4 slots show at most 3
            // rewards.
            if (i + 1 < RewardList.Count)
            {
                UIMgr.SetActive(RewardList[i + 1].gameObject, true);
                RewardList[i + 1].Init(_rewardList[i]);
            }
        }
    }

    public void OnClickClose()
    {
        ClearProductInfo();
        base.CloseWindow();
    }

    private void OnRecvShopBuy(int _id)
    {
    }
}
