using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 경험치 주입
/// </summary>

public partial class ActorGrowupWindow_SelectList : MonoBehaviour, IActorDataHandler
{
    public DropDownMenuUI sortDropdownUI;
    public RotationArrowUpDown rotationArrow;
    public ScrollContent_ActorCardSlotUI scrollContent;

    /// <summary>
    /// Toggled by OnClickExpView; the flag is read by the slot-update code, so after each toggle
    /// the list is refreshed to redraw the cards.
    /// </summary>
    private bool _isExpView = false;

    private bool _isSortUp = false;

    private ActorDataList _actorDataList = new ActorDataList();

    /// <summary>
    /// Holds heroes taken out of _actorDataList by RemoveActorDataList so AddTempRemoveList can put
    /// them back later; it is cleared each time it is used.
    /// </summary>
    private List<ActorData> _tempRemoveActorList = new List<ActorData>();

    // 상태 이상/스킬 체크를 위함.
    private struct CheckActorData
    {
        public int meterialType;
        public int awakeLevel;
        public bool isAwakeMaxLevel;
        public bool isLeaderSkillID;
        public bool isLeaderSkill;
        public int selectBundleID;
        public int bundleID;
    }

    private bool _isGrowupData = false;

    // 초기화
    public void Init()
    {
        if (_actorDataList != null)
        {
            _actorDataList.BeginProcess();
        }
    }

    public void OnClickExpView()
    {
        if (null != scrollContent)
        {
            _isExpView = !_isExpView;
            scrollContent.TryListUpdate();
        }
    }

    public void OnClickSortUpDown()
    {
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
    /// Changes only the sort key of the list; the list is not refreshed here.
    /// </summary>
    private void OnChangedSortType(int _index)
    {
        if (_actorDataList == null)
            return;

        // The dropdown index is cast straight to GrowupListSortType, so the dropdown entries must
        // stay in the order of that enum. An index that matches none of the four cases leaves the
        // current sort type unchanged.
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
    /// Reinserts every hero held in _tempRemoveActorList, then empties the holding list so no hero
    /// is added twice.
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
    /// Filters the list in place. A removed hero shifts the later entries down one slot, so i is
    /// stepped back to check the hero that moved into slot i.
    /// </summary>
    private void RemoveActorDataList()
    {
        if (_actorDataList == null || _actorDataList.Count <= 0)
            return;

        // Cleared first, so only heroes removed by this pass can be restored later.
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
                // These heroes are dropped and not kept in _tempRemoveActorList, so
                // AddTempRemoveList never brings them back.
                _actorDataList.RemoveActorFromSerial(actorData.actorSerialID);
                i--;
                continue;
            }

            // 제거해야할 영웅 리스트
            if (CheckRemoveData(actorData))
            {
                _tempRemoveActorList.Add(actorData);

                _actorDataList.RemoveActorFromSerial(actorData.actorSerialID);
                i--;
                continue;
            }
        }
    }

    /// <summary>
    /// Returns true when the hero must be filtered out. Awakening at max level and below max follow
    /// different rules; any material type not listed gives false.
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
                            // With a leader skill id, a None hero is removed only if it already
                            // has the skill or belongs to another bundle. Without the id it is
                            // always removed.
                            if (_check_data.isLeaderSkill || _check_data.selectBundleID != _check_data.bundleID)
                                return true;
                        }
                        else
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
    /// Same as CheckActorMaxLevel, but it has no None case and it also handles AvatarResetAwaken
    /// when awakening is at max level.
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
    /// Gives true when there is no leader skill id, or when the skill is already held. It gives
    /// false only when the id exists and the skill is not yet held.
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
        if (null != scrollContent)
        {
            scrollContent.TryListUpdate();
        }
    }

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
            RemoveActorDataList();

            scrollContent.TryListUpdate(_actorDataList.Count);
        }
    }

    /// <summary>
    /// Only the Growup change reacts here: it marks growup data present and starts the list process
    /// again through Init.
    /// </summary>
    private void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
    {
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
        if (_actor_data != null)
        {
            RemoveActorDataList(_actor_data);
        }
    }

    /// <summary>
    /// Every handler added here is taken off in OnDisable. The two lists must stay in step, or
    /// static events will keep references to a disabled object.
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

    /// <summary>
    /// Runs before OnEnable, so the list is set up and the slot callback is bound before the first
    /// event arrives. The list starts with Normal order and no filter.
    /// </summary>
    private void Awake()
    {
        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateActorCard;
        }

        if (_actorDataList != null)
        {
            _actorDataList.Init(ActorDataAlignType.Normal, ActorIgnoreFilter.None, new ActorDataFilter());
            _actorDataList.SetHandler(this);
        }


    }
}
