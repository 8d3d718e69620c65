/*
 * Popup that shows one crafted rune in a slot. Open subscribes to both sell events and Close
 * removes them. If a sale removes the shown rune from RuneDataMgr, the popup closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RuneMakeWindow : MonoBehaviour
{
    public RuneSetUI runeItemSlot;
    private RuneData RuneDataInfo = null;

    public void Open(RuneData _rune)
    {
        gameObject.SetActive(true);

        RuneDataMgr.eventSellRune += OnChangeRuneSell;
        RuneDataMgr.eventSellRuneList += OnChangeRuneSell;
        SetRuneData(_rune);
    }

    public void Close()
    {
        // Any exception from unsubscribing or deactivating is caught and dropped, so Close never
        // throws.
        try
        {
            RuneDataMgr.eventSellRune -= OnChangeRuneSell;
            RuneDataMgr.eventSellRuneList -= OnChangeRuneSell;
            gameObject.SetActive(false);
        }
        catch (System.Exception)
        {

        }
    }

    void SetRuneData(RuneData _rune)
    {
        RuneDataInfo = _rune;

        if (null != RuneDataInfo)
            SetRuneDataInfo(RuneDataInfo);
    }


    public void SetRuneDataInfo(RuneData runeData)
    {
        if (null != runeData)
        {
            // The slot is filled from the stored RuneDataInfo; the argument only decides whether
            // the call happens.
            runeItemSlot.Init(RuneDataInfo, false);
        }
    }

    public void OnClick_AddItem()
    {
        Close();
    }

    /// <summary>
    /// The shown rune was sold: the popup closes.
    /// </summary>
    void OnChangeRuneSell(int _rune_set_id)
    {
        // The set id is ignored. The check is by serial id, because any sale may have been the
        // shown rune.
        if (null != RuneDataInfo && null == RuneDataMgr.Instance.FindRune(RuneDataInfo.runeSerialID))
            Close();
    }
}
