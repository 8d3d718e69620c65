/*
 * Keeps the list of heroes that can be fed to the selected hero for growing and draws them as
 * cards in a scroll view. Awake sets up the list and hooks the scroll's item callback, and
 * OnEnable subscribes to the manager, slot and window events. When the list changes or a new hero
 * is selected, heroes refused by the material rules are taken out of the list. Some are dropped
 * for good, while others are held aside so a later selection can put them back. The sort dropdown
 * sets the list's align type, the direction and exp toggles change how cards are read and drawn,
 * and touching a card toggles it as an ingredient.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 경험치 주입
/// </summary>

public partial class ActorGrowupWindow_SelectList : MonoBehaviour, IActorDataHandler
{
    public DropDownMenuUI sortDropdownUI;
    public RotationArrowUpDown rotationArrow;
    /// <summary>
    /// Draws the cards; Awake assigns its eventItemUpdate, and every redraw here goes through
    /// TryListUpdate.
    /// </summary>
    public ScrollContent_ActorCardSlotUI scrollContent;

    /// <summary>
    /// When true, OnScrollUpdateActorCard works out the element bonus and awake chance for each
    /// card; OnClickExpView flips it.
    /// </summary>
    private bool _isExpView = false;

    /// <summary>
    /// When true, GetActorData reads the list from its end, so the order reverses without sorting
    /// again.
    /// </summary>
    private bool _isSortUp = false;

    /// <summary>
    /// Holds the heroes shown; Awake initialises it and registers this window as its handler.
    /// </summary>
    private ActorDataList _actorDataList = new ActorDataList();

    /// <summary>
    /// Heroes that CheckRemoveData refused for the current selection. AddTempRemoveList reinserts
    /// them, so a hero refused for one selection can come back for another; AvatarMaxLevel heroes
    /// are never kept here.
    /// </summary>
    private List<ActorData> _tempRemoveActorList = new List<ActorData>();

    // 상태 이상/스킬 체크를 위함.
    private struct CheckActorData
    {
        /// <summary>
        /// Material type of the candidate hero, stored as int and cast back in the check methods.
        /// </summary>
        public int meterialType;
        public int awakeLevel;
        /// <summary>
        /// This and the next two flags describe the selected hero, not the candidate: awake max
        /// level, a leader skill ID above zero on its script, and its isLeaderSkill flag.
        /// </summary>
        public bool isAwakeMaxLevel;
        public bool isLeaderSkillID;
        public bool isLeaderSkill;
        /// <summary>
        /// Bundle IDs of the selected hero and the candidate; the None-material rules compare them.
        /// </summary>
        public int selectBundleID;
        public int bundleID;
    }

    private bool _isGrowupData = false;

    // 초기화
    public void Init()
    {
        // OnChangedActorData also calls this when a Growup info change arrives.
        if (_actorDataList != null)
        {
            _actorDataList.BeginProcess();
        }
    }

    public void OnClickExpView()
    {
        // Only redraws without a new count; without scrollContent the flag does not flip either.
        if (null != scrollContent)
        {
            _isExpView = !_isExpView;
            scrollContent.TryListUpdate();
        }
    }

    public void OnClickSortUpDown()
    {
        // Flag and arrow flip together so they stay in step; without rotationArrow the flag stays
        // as it is but the list still redraws.
        if (null != rotationArrow)
        {
            _isSortUp = !_isSortUp;
            rotationArrow.SetRotationArrow();
        }

        if (null != scrollContent)
        {
            scrollContent.TryListUpdate();
        }
    }

    /// <summary>
    /// The index is cast straight to GrowupListSortType, so the dropdown order must match the enum
    /// order. An index outside the four cases leaves the align type unchanged, and no redraw
    /// happens here.
    /// </summary>
    private void OnChangedSortType(int _index)
    {
        if (_actorDataList == null)
            return;

        GrowupListSortType type = (GrowupListSortType)_index;

        switch (type)
        {
            case GrowupListSortType.level:  _actorDataList.curAlignType = ActorDataAlignType.Level;  break;
            case GrowupListSortType.exp:    _actorDataList.curAlignType = ActorDataAlignType.Exp;    break;
            case GrowupListSortType.combat: _actorDataList.curAlignType = ActorDataAlignType.Combat; break;
            case GrowupListSortType.get:    _actorDataList.curAlignType = ActorDataAlignType.Time;   break;
        }
    }

    /// <summary>
    /// Reinserts each held hero once with InsertActor(…, false) and then empties the hold list, so
    /// nothing is restored twice.
    /// </summary>
    private void AddTempRemoveList()
    {
        if (null != _tempRemoveActorList && 0 < _tempRemoveActorList.Count)
        {
            int nCount = _tempRemoveActorList.Count;

            for (int nIndex = 0; nIndex < nCount; nIndex++)
            {
                _actorDataList.InsertActor(_tempRemoveActorList[nIndex], false);
            }

            _tempRemoveActorList.Clear();
        }
    }

    /// <summary>
    /// Walks the list by index while removing from it. Removal shifts later entries down, so i--
    /// re-checks the same index: for [A,B,C] with B refused at i=1, i drops to 0 and the loop moves
    /// to 1, which now holds C. Entries with a null hero or script are kept.
    /// </summary>
    private void RemoveActorDataList()
    {
        if (_actorDataList == null || _actorDataList.Count <= 0)
            return;

        // Anything still held is dropped here, so a caller that wants held heroes back must call
        // AddTempRemoveList first, as the selection path does.
        _tempRemoveActorList.Clear();

        ActorData actorData = null;

        for (int i = 0; i < _actorDataList.Count; i++)
        {
            actorData = _actorDataList.actorList[i];

            // 넣을 수 없는 영웅 리스트
            if (actorData == null || actorData.actorScript == null )
                continue;

            // 초월 불가영웅 
            if (actorData.actorScript.ActorMaterialType == GDE_ActorMaterialType.AvatarMaxLevel)
            {
                // Removed without being held, so AddTempRemoveList never brings these heroes back.
                _actorDataList.RemoveActorFromSerial(actorData.actorSerialID);
                i--;
                continue;
            }

            // 제거해야할 영웅 리스트
            if (CheckRemoveData(actorData))
            {
                // Held before removal so that a different selection can restore the hero.
                _tempRemoveActorList.Add(actorData);

                _actorDataList.RemoveActorFromSerial(actorData.actorSerialID);
                i--;
                continue;
            }
        }
    }

    /// <summary>
    /// Rules for a selected hero at max level; true means the candidate is refused. Material types
    /// not named in a branch fall through to false and stay. With awake max level, a None material
    /// stays only when the selected hero has a leader skill ID, has not got isLeaderSkill, and
    /// shares the candidate's bundle.
    /// </summary>
    private bool CheckActorMaxLevel(CheckActorData _check_data)
    {
        GDE_ActorMaterialType meterialType = (GDE_ActorMaterialType)_check_data.meterialType;

        if (_check_data.isAwakeMaxLevel)
        {
            switch (meterialType)
            {
                case GDE_ActorMaterialType.None:
                    {
                        if (_check_data.isLeaderSkillID)
                        {
                            if (_check_data.isLeaderSkill || _check_data.selectBundleID != _check_data.bundleID)
                                return true;
                        }
                        else
                            return true;
                    }
                    break;
                case GDE_ActorMaterialType.AvatarAwaken:
                    // Awaken and LeaderSkill materials stay only in the (has ID, not learned) case
                    // that CheckLeaderSkill lets through.
                    return CheckLeaderSkill(_check_data.isLeaderSkillID, _check_data.isLeaderSkill);
                case GDE_ActorMaterialType.AvatarLeaderSkill:
                    return CheckLeaderSkill(_check_data.isLeaderSkillID, _check_data.isLeaderSkill);
            }
        }
        else
        {
            // Not at awake max: a None material stays only from the same bundle, a ResetAwaken
            // material needs an awake level above zero, and Awaken materials are kept.
            switch (meterialType)
            {
                case GDE_ActorMaterialType.None:
                    {
                        if (_check_data.selectBundleID != _check_data.bundleID)
                            return true;
                    }
                    break;
                case GDE_ActorMaterialType.AvatarResetAwaken:
                    {
                        if (_check_data.awakeLevel <= 0)
                            return true;
                    }
                    break;
                case GDE_ActorMaterialType.AvatarLeaderSkill:
                    return CheckLeaderSkill(_check_data.isLeaderSkillID, _check_data.isLeaderSkill);
            }
        }

        return false;
    }

    /// <summary>
    /// Rules for a selected hero below max level. Unlike CheckActorMaxLevel, a None material is
    /// never refused here, whatever its bundle. ResetAwaken needs an awake level above zero in both
    /// branches.
    /// </summary>
    private bool CheckActorLevel(CheckActorData _check_data)
    {
        GDE_ActorMaterialType meterialType = (GDE_ActorMaterialType)_check_data.meterialType;

        if (_check_data.isAwakeMaxLevel)
        {
            switch (meterialType)
            {
                case GDE_ActorMaterialType.AvatarResetAwaken:
                    {
                        if (_check_data.awakeLevel <= 0)
                            return true;
                    }
                    break;
                case GDE_ActorMaterialType.AvatarAwaken:
                    return CheckLeaderSkill(_check_data.isLeaderSkillID, _check_data.isLeaderSkill);
                case GDE_ActorMaterialType.AvatarLeaderSkill:
                    return CheckLeaderSkill(_check_data.isLeaderSkillID, _check_data.isLeaderSkill);
            }
        }
        else
        {
            switch (meterialType)
            {
                case GDE_ActorMaterialType.AvatarResetAwaken:
                    {
                        if (_check_data.awakeLevel <= 0)
                            return true;
                    }
                    break;
                case GDE_ActorMaterialType.AvatarLeaderSkill:
                    return CheckLeaderSkill(_check_data.isLeaderSkillID, _check_data.isLeaderSkill);
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false only for (true, false): the selected hero has a leader skill ID but
    /// isLeaderSkill is off. (true, true) and (false, either) return true.
    /// </summary>
    private bool CheckLeaderSkill(bool _is_leader_skill_id, bool _is_leader_skill)
    {
        if (_is_leader_skill_id)
        {
            if (_is_leader_skill)
                return true;
        }
        else
            return true;

        return false;
    }

    private void OnChangedIngredientList()
    {
        // The count is unchanged, so cards are only redrawn to bring the check marks in line with
        // the ingredient list.
        if (null != scrollContent)
        {
            scrollContent.TryListUpdate();
        }
    }

    /// <summary>
    /// Returns the same instance each time, not a copy.
    /// </summary>
    public ActorDataList GetActorDataList()
    {
        return _actorDataList;
    }

    /// <summary>
    /// Heroes that cannot be fed are filtered out before the count is read for the scroll.
    /// </summary>
    public void NotifyChangedActorDataList()
    {
        if (null != scrollContent)
        {
            // Held heroes are not put back first here, unlike the selection path, and the hold
            // list is cleared.
            RemoveActorDataList();

            scrollContent.TryListUpdate(_actorDataList.Count);
        }
    }

    private void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
    {
        // Only Growup is handled; other info types are ignored.
        switch (_type)
        {
            case HeroInfoType.Growup:
                _isGrowupData = true;
                Init();
                break;
        }

    }

    private void OnSelectedActorData(ActorData _actor_data)
    {
        // A null selection leaves the list as it is.
        if (_actor_data != null)
        {
            RemoveActorDataList(_actor_data);
        }
    }

    /// <summary>
    /// Every subscription here is undone in OnDisable. sortDropdownUI is used without a check, so
    /// it must be assigned. TouchSlotUI.eventClick fires for any touch slot; OnClickTouchSlot sorts
    /// out the ones not in this scroll.
    /// </summary>
    private void OnEnable()
    {
        sortDropdownUI.eventClickBtn += OnChangedSortType;
        TouchSlotUI.eventClick += OnClickTouchSlot;
        ActorDataMgr.eventChangedIngredientList += OnChangedIngredientList;
        ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
        ActorDataMgr.eventChangedActorData += OnChangedActorData;
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;
    }

    private void OnDisable()
    {
        sortDropdownUI.eventClickBtn -= OnChangedSortType;
        TouchSlotUI.eventClick -= OnClickTouchSlot;
        ActorDataMgr.eventChangedIngredientList -= OnChangedIngredientList;
        ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;
        ActorDataMgr.eventChangedActorData -= OnChangedActorData;
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
    }

    private void Awake()
    {
        if (null != scrollContent)
        {
            // Assigned with =, so it replaces any callback set before.
            scrollContent.eventItemUpdate = OnScrollUpdateActorCard;
        }

        if (_actorDataList != null)
        {
            // Starts with Normal align, no ignore filter and a blank filter.
            _actorDataList.Init(ActorDataAlignType.Normal, ActorIgnoreFilter.None, new ActorDataFilter());
            _actorDataList.SetHandler(this);
        }


    }

    /// <summary>
    /// The list starts over for a newly selected hero: heroes held back for the previous one come
    /// back and the filter runs again.
    /// </summary>
    private void RemoveActorDataList(ActorData _select_actor_data)
    {
        // Restoring must come before the filter, because the filter clears the hold list and would
        // lose the held heroes.
        AddTempRemoveList();
        RemoveActorDataList();

        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_actorDataList.Count);
        }
    }

    /// <summary>
    /// True for a hero that cannot be fed to the selected hero: the hero itself, a locked hero or a
    /// team member, or a material the material rules refuse.
    /// </summary>
    private bool CheckRemoveData(ActorData _actor_data)
    {
        ActorData select_data = ActorDataMgr.Instance.selectedActorData;
        // Without a selected hero or script, every candidate is refused and the list empties.
        if (select_data == null || select_data.actorScript == null)
            return true;

        if (_actor_data == select_data || _actor_data.IsLockActor || _actor_data.IsTeamLeader ||
            _actor_data.isBattleTeamMember || _actor_data.isExploreTeamMember)
            return true;

        CheckActorData check_data = new CheckActorData();
        check_data.meterialType = (int)_actor_data.actorScript.ActorMaterialType;
        check_data.awakeLevel = _actor_data.awakenLevel;
        check_data.isAwakeMaxLevel = select_data.isAwakeMaxLevel;
        // A leader skill ID above zero counts as having one.
        check_data.isLeaderSkillID = 0 < select_data.actorScript.LeaderSkill;
        check_data.isLeaderSkill = select_data.isLeaderSkill;
        check_data.selectBundleID = select_data.actorBundleID;
        check_data.bundleID = _actor_data.actorBundleID;

        return select_data.isMaxLevel ? CheckActorMaxLevel(check_data) : CheckActorLevel(check_data);
    }

    /// <summary>
    /// The list is read from its end when sorted upward.
    /// </summary>
    private ActorData GetActorData(int _item_index)
    {
        // Count 5: item 0 reads index 4, and item 4 reads index 0.
        int index = _isSortUp ? (_actorDataList.Count - 1 - _item_index) : _item_index;
        return _actorDataList.GetActorData(index);
    }

    /// <summary>
    /// With the exp view on, a card shows the element exp bonus or the awake chance it gives.
    /// </summary>
    private void OnScrollUpdateActorCard(int _item_index, ActorCardSlotUI _instance)
    {
        ActorData actor_data = GetActorData(_item_index);
        if (actor_data == null)
        {
            _instance.Clear();
            return;
        }

        ActorData select_data = ActorDataMgr.Instance.selectedActorData;
        bool is_exp_multi = false;
        bool is_awake_up = false;
        float prob_point = 0.0f;
        if (_isExpView && select_data != null && actor_data.actorScript != null)
        {
            // Gets the exp bonus mark only when the elements match.
            is_exp_multi = (select_data.actorElement == actor_data.actorElement);
            // Awake up needs a selected hero below awake max and a candidate from the same bundle
            // or an Awaken material.
            is_awake_up = !select_data.isAwakeMaxLevel && (select_data.actorBundleID == actor_data.actorBundleID || actor_data.actorScript.ActorMaterialType == GDE_ActorMaterialType.AvatarAwaken);
            // Half of the script's AwakeProb, for example 30 gives 15; set even when is_awake_up
            // is false.
            prob_point = actor_data.actorScript.AwakeProb * 0.5f;
        }

        _instance.Init(actor_data, is_exp_multi, is_awake_up, prob_point);
        _instance.SetMark(actor_data);
        // The check mark follows membership in the shared ingredient list.
        _instance.SetCheck(ActorDataMgr.Instance.ingredientList.Contains(actor_data));
    }

    /// <summary>
    /// A touched card is picked as an ingredient, or given back when it already is; no more than
    /// the growup panel has slots.
    /// </summary>
    private void OnClickTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        if (null == _slot_ui || null == scrollContent)
            return;

        // A negative index means the touched object is not one of this scroll's cards, so touches
        // in other lists are ignored.
        int index = scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject);
        ActorData actor_data = (0 <= index) ? GetActorData(index) : null;
        if (actor_data == null)
            return;

        ActorGrowupWindow window = GetComponentInParent<ActorGrowupWindow>();
        // The limit is the growup panel's slot count, or 0 when the parent window or its slot
        // array is missing; ToggleIngredient decides what 0 means.
        int max_count = (null != window && null != window.growupInfo && null != window.growupInfo.ingredientSlotArray) ? window.growupInfo.ingredientSlotArray.Length : 0;
        ActorDataMgr.Instance.ToggleIngredient(actor_data, max_count);
    }

    /// <summary>
    /// The level-up result closing may leave fewer heroes to feed, so the cards are drawn again.
    /// </summary>
    private void OnClosedSubWindow(SubWindowType _type)
    {
        if (_type == SubWindowType.actorLevelUP && null != scrollContent)
        {
            // The count is passed as the list stands; no filter runs here.
            scrollContent.TryListUpdate(_actorDataList.Count);
        }
    }
}
