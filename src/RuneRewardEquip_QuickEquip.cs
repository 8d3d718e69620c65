/*
 * Finds a hero on the current battle team to wear the offered rune, and equips it on request.
 * RuneRewardEquip calls Process with its reward count; with exactly one rune, Process collects the
 * team's heroes and picks the first whose slot for that rune is empty. OnClick_Equip sends the
 * request. The equip event, heard only while this panel is enabled, plays an animation, waits 1.5
 * seconds, then closes the panel and keeps the rune through the parent window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public partial class RuneRewardEquip_QuickEquip : MonoBehaviour {
    #region 리스트 등록
    [SerializeField]
    public ActorSlotUI ActorSlotUI;

    [SerializeField]
    public ActorSlotUI LobbyActorSlotUI;

    [SerializeField]
    public RuneSetUI RuneSlotUI;

    [SerializeField]
    public RuneSetUI RuneEquipSlotUI;

    [SerializeField]
    public GameObject RuneBaseSubWindow;

    [SerializeField]
    public Text text_ActorName;

    [SerializeField]
    public RuneRewardEquip _parentRuneEquip;

    private ActorData ActorData_Equip;
    private RuneData RuneData_Equip;
    private RuneData RuneData_BaseEquip;
    List<ActorData> actorDataList = new List<ActorData>();
    List<ActorData> UnEquipActorData = new List<ActorData>();

    bool IsEquipComplete = false;
    bool IsOnClick = false;

    Animator _animator;
    #endregion

    private void OnEnable()
    {
        // Subscribed only while enabled, so an equip event while the panel is hidden starts no
        // confirm.
        RuneDataMgr.eventEquipRune += OnEquipRune;
    }

    private void OnDisable()
    {
        RuneDataMgr.eventEquipRune -= OnEquipRune;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        SetAnimatorTrigger("StopAni");
        IsEquipComplete = true;
        // _parentRuneEquip must be assigned before Close; only the confirm step falls back to
        // looking it up.
        _parentRuneEquip.runeEquipGetItem.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void Process_UnEquipStateActor()
    {
        // Rebuilt on each call. A hero is taken when its equipped serial for the offered rune's
        // slot is 0, meaning empty, and is added once even if it is listed twice.
        UnEquipActorData.Clear();
        if (null != actorDataList)
        {
            for (int i = actorDataList.Count, cnt = 0; cnt < i; ++cnt)
            {
                if (null == actorDataList[cnt])
                    continue;
                // Process calls this only after checking that RuneData_Equip is not null.
                ulong touchSerialId = actorDataList[cnt].RuneInven.GetEquippedSerialID(RuneData_Equip.EquipSlot);
                if (touchSerialId == 0ul)
                {
                    if (!UnEquipActorData.Contains(actorDataList[cnt]))
                        UnEquipActorData.Add(actorDataList[cnt]);
                }
            }
        }
    }

    private bool Process_UnEquipState()
    {
        //  X자리중에 첫번째
        if (null != actorDataList)
        {
            for (int i = actorDataList.Count, cnt = 0; cnt < i; ++cnt)
            {
                if (null == actorDataList[cnt])
                    continue;

                for(int j=0; j<4; j++)
                {
                    ulong touchSerialId = actorDataList[cnt].RuneInven.GetEquippedSerialID(j);
                    if (touchSerialId == 0ul)
                    {
                        ActorData_Equip = actorDataList[cnt];
                        return true;
                    }
                }
            }
        }
        return false;
    }

    IEnumerator IE_ComfirmEquip()
    {
        // Gives the equip animation 1.5 seconds of scaled time before confirming.
        yield return new WaitForSeconds(1.5f);
        OnClick_ComfirmEquip();
    }

    private void OnEquipRune(RuneData runeData, ActorData actorData)
    {
        SetAnimatorTrigger("PlayAni");
        StartCoroutine(IE_ComfirmEquip());
        // Set before the wait ends, so the confirm that follows passes its check.
        IsEquipComplete = true;
    }

    // 장착 확인.
    private void OnClick_ComfirmEquip()
    {
        // Confirms once per equip: the flag is cleared right after this check, and
        // StopAllCoroutines ends any other pending wait.
        if (!IsEquipComplete)
        {
            return;
        }
        StopAllCoroutines();
        IsEquipComplete = false;

        if (null == _parentRuneEquip)
        {
            // Falls back to the window on the parent transform when the field is unassigned.
            _parentRuneEquip = transform.parent.GetComponent<RuneRewardEquip>();
        }

        if (null != _parentRuneEquip)
        {
            // AddItem clears the parent's rune list and closes the parent window.
            Close();
            _parentRuneEquip.AddItem();
        }
    }

    private void SetAnimatorTrigger(string _trigger)
    {
        if (null == _animator)
        {
            // The animator is looked up on first use and cached; without one, triggers are
            // skipped.
            _animator = GetComponent<Animator>();
        }

        if (null != _animator)
        {
            _animator.SetTrigger(_trigger);
        }
    }
    private bool Process_RuneSetEquipData()
    {
        //  X자리중에 첫번째
        if (null != actorDataList)
        {
            int InRune_Set_ID= RuneData_Equip.runeScript.RuneSet;
            for (int i = actorDataList.Count, cnt = 0; cnt < i; ++cnt)
            {
                if (null == actorDataList[cnt])
                    continue;
                for (int j = 0, len = actorDataList[cnt].RuneInven.EquipSlots.Length; j < len; ++j)
                {
                    if (null == actorDataList[cnt].RuneInven.EquipSlots[j])
                        continue;

                    if (InRune_Set_ID== actorDataList[cnt].RuneInven.EquipSlots[j].RuneSetID)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private bool Process_orderActorRuneEquip()
    {
        //  X자리중에 첫번째
        if (null != actorDataList)
        {
            int idx = RuneData_Equip.EquipSlot;
            for (int i = actorDataList.Count, cnt = 0; cnt < i; ++cnt)
            {
                if (null == actorDataList[cnt])
                    continue;
                // Heroes follow team array order with nulls dropped, so the first listed hero with
                // this slot empty wins. For example, if slot 2 is filled on the first hero and
                // empty on the second, the second is chosen.
                ulong touchSerialId = actorDataList[cnt].RuneInven.GetEquippedSerialID(idx);
                if (touchSerialId == 0ul)
                {
                    ActorData_Equip = actorDataList[cnt];
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for a hero of the current team to wear the new rune: one with its slot empty. True
    /// when there is one (the quick equip button shows).
    /// </summary>
    public bool Process(int _reward_count)
    {
        RuneData_Equip = (null != _parentRuneEquip) ? _parentRuneEquip.runeDataEquip : null;
        ActorData_Equip = null;
        actorDataList.Clear();

        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        // Quick equip is offered only for a single rune; with none or several, or with no team, it
        // returns false and the button stays hidden.
        if (null == RuneData_Equip || 1 != _reward_count || null == team || null == team.actorArray)
            return false;

        for (int i = 0; i < team.actorArray.Length; ++i)
        {
            if (null != team.actorArray[i])
                actorDataList.Add(team.actorArray[i]);
        }

        Process_UnEquipStateActor();
        return Process_orderActorRuneEquip();
    }

    /// <summary>
    /// Puts the new rune on the hero found; the equip event plays the effect and confirms.
    /// </summary>
    public void OnClick_Equip()
    {
        // IsOnClick stops repeated taps from sending a second equip request.
        if (IsOnClick || null == RuneData_Equip || null == ActorData_Equip)
            return;

        IsOnClick = true;
        RuneDataMgr.Instance.TryEquipRune(RuneData_Equip, ActorData_Equip);

        // The name shown is that of the hero chosen by Process.
        if (null != text_ActorName)
            text_ActorName.text = LocalizeMgr.GetLocalizeString(ActorData_Equip.actorScript.InName);
    }
}
