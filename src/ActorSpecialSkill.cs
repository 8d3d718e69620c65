/*
 * Builds, per actor, an ID-ordered list of special-skill actions from the game data sheet rows
 * that match the actor's bundle, then hands them out one at a time. Init clears old state, gathers
 * the list, and sets firstSkill to the script of the first listed action the actor actually has.
 * Before a firing sequence, RemainSpecialSkill_Listup refills a queue from the full list;
 * PopRemainSpecialSkillAction takes actions front to back, and FinishedSkillFire drops whatever is
 * left. CheckSpecialSkillState polls ActorSkillState and raises an owner event only when the
 * usable flag flips.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GDS_ClientDefine;

public partial class ActorSpecialSkill
{
    private Actor _owner = null;
    public GDS_SpecialSkill cur_special_action;
    public List<GDS_SpecialSkill> special_action_list; // 발사체 및 AOE 발생할 액션들 목록 (선, 후 딜레이 포함)
    /// <summary>
    /// Consumed from the front, so actions come out in the same ID order as special_action_list.
    /// </summary>
    private List<GDS_SpecialSkill> remain_special_action_list = new List<GDS_SpecialSkill>(); // 남은 액션들 (공격카운트 증가 때마다 pop해서 세팅)

    public bool isActivatedSpecialSkill { get; private set; }
    public GDS_Skill firstSkill { get; private set; }

    public ActorSpecialSkill()
    {
    }

    public void Init(Actor owner, ActorHasSkill hasSkill)
    {
        // Release runs first, so a reused instance keeps nothing from its previous owner even when
        // the checks below return early.
        Release();

        _owner = owner;
        isActivatedSpecialSkill = false;

        if (null == owner)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("ActorSpecialSkill::Init() invalid Actor");
            }
            return;
        }

        if (hasSkill == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("ActorSpecialSkill::Init() invalid ActorHasSkill");
            }
            return;
        }

        // Must run before SetFirstSkill, which reads the list this call builds.
        FindSpecialActionList(hasSkill, owner);
        SetFirstSkill(hasSkill);
    }

    public void Release()
    {
        _owner = null;
        isActivatedSpecialSkill = false;
        firstSkill = null;
        cur_special_action = null;
        special_action_list = null;

        remain_special_action_list.Clear();
    }

    /// <summary> 파일을 읽지 못했으나 스킬 리스트에 default special action 추가하기 위한 코드 </summary>
    private void MakeForceSpecialAction(ActorHasSkill hasSkill, int bundleID, ANIM_STATE animState)
    {
        // Adds nothing when no sheet rows were found (list is null) or the actor has no skill info
        // for animState; the added action uses a power ratio and play speed of 1.
        if (special_action_list != null)
        {
            SkillInfo cur_skill_info = hasSkill.FindSpecialSkillInfo(animState);
            if (cur_skill_info != null)
            {
                GDS_SpecialSkill insert_action = new GDS_SpecialSkill();
                insert_action.BundleID = bundleID;
                insert_action.ActionType = Helper_Animation.ConvertAnimState(animState);
                insert_action.RatioPower = 1f;
                insert_action.PlaySpeed = 1f;
                special_action_list.Add(insert_action);
            }
        }
    }

    private void SetFirstSkill(ActorHasSkill hasSkill)
    {
        firstSkill = null;

        if (special_action_list == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("invalid special_action_list");
            }
            return;
        }

        if (special_action_list.Count <= 0)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("empty special_action_list");
            }
            return;
        }

        // Scans in ID order and stops at the first action whose animation state resolves to a
        // skill the actor has; if none does, firstSkill stays null.
        int nCount = special_action_list.Count;
        for (int i = 0; i < nCount; ++i)
        {
            ANIM_STATE anim_state = Helper_Animation.ConvertAnimState(special_action_list[i].ActionType);
            SkillInfo skill_info = hasSkill.FindSpecialSkillInfo(anim_state);
            if (skill_info != null)
            {
                firstSkill = skill_info.Script;
                break;
            }
        }
    }

    public void RemainSpecialSkill_Listup()
    {
        // Refills the queue with the same action references, so each call restarts the sequence
        // from the first action.
        remain_special_action_list.Clear();

        if (special_action_list != null)
        {
            int nCount = special_action_list.Count;
            for (int i = 0; i < nCount; ++i)
            {
                remain_special_action_list.Add(special_action_list[i]);
            }
        }
    }
    public void FinishedSkillFire()
    {
        cur_special_action = null;
        remain_special_action_list.Clear();
    }

    public GDS_SpecialSkill PopRemainSpecialSkillAction()
    {
        // Cleared up front, so an empty queue leaves cur_special_action null as well as returning
        // null.
        cur_special_action = null;
        if (remain_special_action_list.Count > 0)
        {
            cur_special_action = remain_special_action_list[0];
            remain_special_action_list.RemoveAt(0);
        }

        return cur_special_action;
    }

    public void CheckSpecialSkillState()
    {
        // Needs a successful Init, because _owner is dereferenced when the flag changes.
        bool now = ActorSkillState.CheckSpecialSkillState(_owner);
        // The event fires only on a change, e.g. once for false to true; later polls that still
        // return true stay silent.
        if (isActivatedSpecialSkill != now)
        {
            isActivatedSpecialSkill = now;
            _owner.eventHandle.OnChangedCanuseSpecialSkill(now);
        }
    }

    /// <summary>
    /// 특수 스킬 표에서 이 캐릭터 번들의 액션들을 ID 순서로 모은다. 없으면 목록은 null 이다.
    /// </summary>
    private void FindSpecialActionList(ActorHasSkill hasSkill, Actor owner)
    {
        // Stays null when the reader or its data is missing or no row has this bundle, which
        // SetFirstSkill then reports.
        special_action_list = null;

        GDS_ClientReader.GDS_SpecialSkillMgr reader = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_SpecialSkillMgr>();
        if (null == reader || null == reader.DataList)
            return;

        int bundleID = owner.bundleID;
        List<GDS_SpecialSkill> found = new List<GDS_SpecialSkill>();
        foreach (GDS_SpecialSkill row in reader.DataList.Values)
        {
            if (null != row && row.BundleID == bundleID)
                found.Add(row);
        }

        if (found.Count > 0)
        {
            // Sorting by ID fixes the order whatever the dictionary enumeration order is; rows
            // with IDs 12 and 10 become [10, 12].
            found.Sort((a, b) => a.ID.CompareTo(b.ID));
            special_action_list = found;
        }
    }
}
