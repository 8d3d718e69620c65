/*
 * Slide panel of the accessory dictionary that shows one accessory at a chosen enchant level. Open
 * and Close replay a TweenPosition with the open or close curve. Close also deactivates the panel,
 * slides the set panel out and clears the click image on every equip slot of
 * DictionaryAccessoryInfo. CloseSetInfo hides the panel and its parent at once. CloseWindow acts
 * only after Close has set IsClose: it hides both objects and refills the info panel for grade 0.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using GDS_ClientDefine;


public partial class DictionaryAccessoryDetailInfo : MonoBehaviour
{
    public DictionaryAccessoryInfo accessoryInfo;
    public DictionaryAccessorySetInfo accessorySetInfo;
    public AccessorySlotUI itemAccessorySlot;

    /// <summary>
    /// IsOpen records whether the panel was already active when Open ran. IsClose marks that Close
    /// ran and that CloseWindow has work left to do.
    /// </summary>
    public bool IsOpen = false;
    public AnimationCurve aniCloseCurve;
    public AnimationCurve aniOpenCurve;
    private bool IsClose;

    private TweenPosition _Tw_Postion;
    public List<ItemAbilityInfoUI> AbilityInfoUis;
    public List<ItemAwakeLevelInfoUI> awakes = new List<ItemAwakeLevelInfoUI>();
    public GameObject goSubAccDetail;

    void Awake()
    {
        // Open and Close use this tween without a null check, so a TweenPosition must sit on the
        // same object.
        _Tw_Postion = GetComponent<TweenPosition>();
    }

    public void Open()
    {
        IsOpen = gameObject.activeSelf;
        IsClose = false;
        gameObject.SetActive(true);
        transform.parent.gameObject.SetActive(true);

        // The open slide plays only when the panel was inactive, so calling Open on a visible
        // panel does not restart it.
        if (false == IsOpen)
        {
            _Tw_Postion.animationCurve = aniOpenCurve;
            _Tw_Postion.ResetToBeginning();
            _Tw_Postion.enabled = true;
        }
    }

    public void Close()
    {
        IsClose = true;

        _Tw_Postion.enabled = false;
        _Tw_Postion.animationCurve = aniCloseCurve;
        _Tw_Postion.ResetToBeginning();
        _Tw_Postion.enabled = true;

        gameObject.SetActive(false);
        IsOpen = gameObject.activeSelf;

        if (null != this.accessorySetInfo)
        {
            this.accessorySetInfo.Close();
        }
        // The loop has no null checks, so accessoryInfo and every element of its equipSlot array
        // must be assigned.
        for (int i= 0, cnt = this.accessoryInfo.equipSlot.Length; i < cnt; i++)
        {
            this.accessoryInfo.equipSlot[i].SetClickImage(false);
        }
    }

    public void CloseSetInfo()
    {
        if (null != this.accessorySetInfo)
        {
            this.accessorySetInfo.CloseRuneSet();
        }

        IsOpen = false;
        IsClose = false;

        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
    }

    public void CloseWindow()
    {
        // This does nothing unless Close ran after the last Open, CloseSetInfo or CloseWindow,
        // since each of those resets IsClose.
        if (IsClose)
        {
            IsClose = false;
            IsOpen = true;
            transform.parent.gameObject.SetActive(false);
            gameObject.SetActive(false);
            if (null != this.accessoryInfo)
            {
                // The slots are refilled with the accessories whose AccGrade is 0.
                this.accessoryInfo.FindAccessoryGrade(0);
            }
        }
    }

    public void OnClickManufacture() // 제작
    {
    }

    public void AwakeItemClear()
    {
        for (int i = 0, cnt = this.awakes.Count; i < cnt; i++)
        {
            this.awakes[i].SetRock(false);
        }
    }

    /// <summary>
    /// [2022.10.20 add] 망치 클릭시 서브 악세서리 상세모달창
    /// </summary>
    public void OnClick_SubAccDetail()
    {
        UIMgr.SetActive(this.goSubAccDetail, true);
    }

    public void OnClick_AcquierInfo()
    {
        Helper_MsgBox.Show_UpdateSchedule("ui_accessory_title");
    }

    public void OnClick_Craft()
    {
        Helper_MsgBox.Show_UpdateSchedule("ui_accessory_title");
    }

    /// <summary>
    /// Shows one accessory of the set at the chosen enchant level.
    /// </summary>
    public void Init(GDS_Accessory _accessory_script, int _enchant_level)
    {
        // SetRock(false) is called on every awaken row before the slot shows the new accessory.
        this.AwakeItemClear();

        if (null != this.itemAccessorySlot)
            this.itemAccessorySlot.Init(_accessory_script, _enchant_level, 0);
    }
}
