/*
 * Sub-window showing the rune packages sold in the shop, one per toggle. Opening subscribes to
 * purchase and toggle events, loads the package list and shows package 0. Each toggle click
 * rebuilds the view for its index. A rebuild clears the previous lists, collects the package's
 * reward rows, splits them into runes and other rewards, then fills the rune slots, set texts,
 * price label and reward slots. Buying hands the selected package to ShopMgr, and closing or
 * escape clears the shown product.
 */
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
    /// <summary>
    /// Toggle indexes run from 0 to 2, and End bounds that range.
    /// </summary>
    private enum RunePackType
    {
        Defense = 0,
        Attack,
        Magic,
        End
    }

    /// <summary>
    /// The package shown now; it is null after clearing or after an out-of-range index.
    /// </summary>
    private GDS_ClientDefine.GDS_Shop _select_runePackScript;
    private List<GDS_ClientDefine.GDS_Shop> _shop_RunePackList = new List<GDS_ClientDefine.GDS_Shop>();
    private List<GDS_ClientDefine.GDS_RewardPackage> _rewardPackageList = new List<GDS_ClientDefine.GDS_RewardPackage>();

    public List<EquipSlotUI> RuneList;
    public List<ShopPackageRewardItem> RewardList;

    /// <summary>
    /// Reward rows that are runes, kept in id order.
    /// </summary>
    private List<GDS_ClientDefine.GDS_RewardPackage> _runeList = new List<GDS_ClientDefine.GDS_RewardPackage>();
    /// <summary>
    /// All other reward rows, kept in id order.
    /// </summary>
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

        // This is a static event, so clicks from any toggle group reach OnClickToggle, which
        // checks only the index range.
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

    protected override void OnEscapeProcess()
    {
        ClearProductInfo();
    }

    private void OnClickToggle(int _prevIndex, int _curIndexp, ToggleGroupUI _groupUI)
    {
        // An index below 0 or at 3 or above is ignored. An index in range but past the package
        // list leaves the view cleared.
        if (_curIndexp >= 0 && (int)RunePackType.End > _curIndexp)
        {
            SetData(_curIndexp);
        }
    }

    private void SetRewardData()
    {
        if (null == RewardList || RewardList.Count <= 0)
            return;

        for (int i = 0; i < RewardList.Count; ++i)
        {
            RewardList[i].Clear();
            UIMgr.SetActive(RewardList[i].gameObject, false);
        }

        // The first reward slot always shows the first rune, so SetRewardData is called only when
        // a rune exists.
        UIMgr.SetActive(RewardList[0].gameObject, true);
        RewardList[0].Init(_runeList[0]);

        int rewardCount = _rewardList.Count;

        for (int i = 0; i < rewardCount; ++i)
        {
            // Other rewards shift by one slot. With 4 slots, at most 3 fit and any extra rewards
            // are not shown.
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

    /// <summary>
    /// The rune packs of the shop sheet, one per toggle; the first is shown.
    /// </summary>
    private void Init()
    {
        // The list comes from ShopMgr in its own order, and toggle i maps to entry i.
        _shop_RunePackList = ShopMgr.GetGoodsTypeList(GDE_ShopGoodsType.RunePackage);
        SetData(0);
    }

    /// <summary>
    /// A pack's reward package: its runes fill the rune slots (the first also the first reward
    /// slot), its other rewards the reward slots.
    /// </summary>
    private void SetData(int _index)
    {
        // Clearing first empties the lists, because the loops below append to them.
        ClearProductInfo();

        // An out-of-range index leaves no package selected.
        if (_index < 0 || _shop_RunePackList.Count <= _index)
            return;

        _select_runePackScript = _shop_RunePackList[_index];
        foreach (GDS_ClientDefine.GDS_RewardPackage script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RewardPackageMgr>().DataList.Values)
        {
            // A row belongs to the package when its PackageID equals the package's GoodsID.
            if (script.PackageID == _select_runePackScript.GoodsID)
                _rewardPackageList.Add(script);
        }
        // Sorting by id keeps the slot order the same whatever order the sheet's dictionary
        // returns.
        _rewardPackageList.Sort((GDS_ClientDefine.GDS_RewardPackage _left, GDS_ClientDefine.GDS_RewardPackage _right) => _left.ID.CompareTo(_right.ID));

        for (int i = 0; i < _rewardPackageList.Count; ++i)
        {
            if (Helper_Rune.IsRewardRune(_rewardPackageList[i].RewardType))
                _runeList.Add(_rewardPackageList[i]);
            else
                _rewardList.Add(_rewardPackageList[i]);
        }

        for (int i = 0; null != RuneList && i < RuneList.Count; ++i)
        {
            // Slot i shows rune row i. Slots past the runes, or whose rune row is missing, are
            // hidden.
            GDS_ClientDefine.GDS_Rune runeScript = (i < _runeList.Count) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_runeList[i].RewardID) : null;
            UIMgr.SetActive(RuneList[i].gameObject, null != runeScript);
            if (null != runeScript)
                RuneList[i].EquipItem(runeScript);
        }

        // The grade and set shown come from the first rune only.
        GDS_ClientDefine.GDS_Rune firstRune = (0 < _runeList.Count) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_runeList[0].RewardID) : null;
        if (null != firstRune)
        {
            if (null != GradeUI)
                GradeUI.SetGrade(firstRune.RuneGrade);

            GDS_ClientDefine.GDS_RuneSet setScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RuneSet>(firstRune.RuneSet);
            if (null != runeSetTitle)
                runeSetTitle.text = LocalizeMgr.GetLocalizeString("rune_set_" + firstRune.RuneSet);
            if (null != setScript && null != runeSetOption1Text)
                runeSetOption1Text.text = LocalizeMgr.GetLocalizeString("skill_" + setScript.Set2PassiveSkill);
            if (null != setScript && null != runeSetOption2Text)
                runeSetOption2Text.text = LocalizeMgr.GetLocalizeString("skill_" + setScript.Set4PassiveSkill);
        }

        if (null != runeSetDesc)
            runeSetDesc.text = LocalizeMgr.GetLocalizeString(_select_runePackScript.InName + "_desc");

        if (null != BuyButtonText)
            BuyButtonText.text = GDE_PriceType.RealCash == _select_runePackScript.PriceType
                ? HiveSDKMgr.Instance.GetAmount(_select_runePackScript.BillingCode, _select_runePackScript.Price.ToString())
                : Helper_Account.ConvertGoodsNumber(_select_runePackScript.Price);

        if (0 < _runeList.Count)
            SetRewardData();
    }

    public void OnClickBuy()
    {
        // Passes the selected package, which is null after clearing.
        ShopMgr.Instance.TryBuy(_select_runePackScript);
    }

    private void ClearProductInfo()
    {
        _select_runePackScript = null;
        _rewardPackageList.Clear();
        _runeList.Clear();
        _rewardList.Clear();

        // Clears and hides every reward slot, leaving the rune slots as they are.
        for (int i = 0; null != RewardList && i < RewardList.Count; ++i)
        {
            RewardList[i].Clear();
            UIMgr.SetActive(RewardList[i].gameObject, false);
        }
    }
}
