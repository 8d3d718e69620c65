/*
 * Fills a row of hero slots from a plain hero array or from a battle team, and marks heroes whose
 * leader skill matches the leader slot's or the support leader slot's. It also shows the group's
 * combat power and maps a slot, hero id, hero data or background object back to its position.
 * Touch blocking works through one CanvasGroup per slot. The groups are fetched once per enable,
 * cached in _canvasGroup and dropped again on disable, so SetRaycast only switches flags on the
 * cached groups.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class BattleActorSlotGroupUI : MonoBehaviour
{
    /// <summary>
    /// Positions in this array are the indices the GetSlotIndex lookups return; slot 0 is read as
    /// the leader skill holder.
    /// </summary>
    public ActorSlot[] actorSlotArray;
    public GameObject[] slotBGArray;
    public BattleTeamCombatPower combatPower;

    public int index;
    /// <summary>
    /// Position of the support leader slot; it is read only when above 0 and below the slot count,
    /// so 0 means no support skill.
    /// </summary>
    public int leaderSkillIndex;

    /// <summary>
    /// True once the CanvasGroups of the current enable have been fetched; reset on disable so the
    /// next enable fetches them again.
    /// </summary>
    private bool _isRaycastArray = false;
    /// <summary>
    /// Replaced by an array sized to the slot count on the first fetch; entry i is slot i's
    /// CanvasGroup, or null when that slot has none.
    /// </summary>
    private CanvasGroup[] _canvasGroup = new CanvasGroup[5];

    void OnEnable()
    {
        InitRaycast();
    }

    void OnDisable()
    {
        _isRaycastArray = false;
        ClearCanvasGroup();
    }


    public void Init(ActorData[] _actor_array)
    {
        if (null != actorSlotArray)
        {
            int slotCount = actorSlotArray.Length;
            // Nothing is filled, marked or recounted unless there is exactly one hero per slot;
            // e.g. four heroes for five slots leave every slot as it was.
            if (_actor_array.Length == slotCount)
            {
                for (int i = 0; i < slotCount; ++i)
                {
                    actorSlotArray[i].Init(_actor_array[i]);

                    ActorCardSlotUI actorCard = actorSlotArray[i].GetComponent<ActorCardSlotUI>();

                    if (null != actorCard)
                    {
                        // The leader skill ids are read again from the slots' current slot data on
                        // each pass of this loop.
                        actorCard.SetSelectImage(FindLeaderSkillActor(_actor_array[i]));
                    }
                }

                SetPower();
            }
        }

    }

    /// <summary>
    /// Fills the slots in order from a battle team and clears the ones past it. _is_raycast sets
    /// whether the slots take touches; with _is_dead_image fallen heroes show the dead image.
    /// </summary>
    public void Init(BattleActorDataGroup _actor_group, bool _is_raycast, bool _is_dead_image)
    {
        if (null == actorSlotArray || null == _actor_group)
        {
            return;
        }

        for (int i = 0, slotCount = actorSlotArray.Length; i < slotCount; ++i)
        {
            // A slot is filled only when the team has a hero at that position and IsValidActor
            // accepts it. Slots past the list's end, or holding an invalid hero, are cleared; e.g.
            // three heroes in five slots clear slots 3 and 4.
            if (i < _actor_group.actorList.Count && _actor_group.actorList[i].IsValidActor())
            {
                actorSlotArray[i].Init(_actor_group.actorList[i]);
                if (_is_dead_image)
                {
                    SetDeadImage(_actor_group.actorList[i], actorSlotArray[i]);
                }
            }
            else
            {
                actorSlotArray[i].Clear();
            }
        }

        // Raycast blocking is set on every slot, filled or cleared.
        SetRaycast(_is_raycast);
    }

    private void SetDeadImage(BattleActorData _actor_data, ActorSlot _slot)
    {
        ActorSlotUI _actor_ui = _slot as ActorSlotUI;

        if (null != _actor_ui)
        {
            _actor_ui.SetDeadImg(_actor_data.IsDeadActor());
        }
    }

    public void SetRaycast(bool _is_raycast)
    {
        // The groups must be cached before their flags are written; the fetch happens at most once
        // per enable.
        InitRaycast();

        for (int i = 0, size = actorSlotArray.Length; i < size; ++i)
        {
            _canvasGroup[i].blocksRaycasts = _is_raycast;
        }
    }

    public void Clear()
    {
        if (null != actorSlotArray)
        {
            for (int i = 0, size = actorSlotArray.Length; i < size; ++i)
            {
                actorSlotArray[i].Clear();
            }
        }
    }

    public int GetSlotIndex(ActorSlot _slot)
    {
        if (null != _slot && null != actorSlotArray)
        {
            // Reference comparison; the first matching position wins and -1 means not found, as in
            // the other lookups.
            for (int i = 0, size = actorSlotArray.Length; i < size; ++i)
            {
                if (_slot == actorSlotArray[i])
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public int GetSlotIndex(int _actor_id)
    {
        // Only positive ids are searched; 0 or below returns -1 at once.
        if (0 < _actor_id && null != actorSlotArray)
        {
            for (int i = 0, size = actorSlotArray.Length; i < size; ++i)
            {
                if (_actor_id == actorSlotArray[i].slotData.actorID)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public int GetSlotIndex(ActorData _data)
    {
        if (null != _data && null != actorSlotArray)
        {
            for (int i = 0, size = actorSlotArray.Length; i < size; ++i)
            {
                if (_data == actorSlotArray[i].slotData.actorData)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    public int GetSlotIndex(GameObject _game_obj)
    {
        // Matches against slotBGArray rather than actorSlotArray; -1 when no background object
        // matches.
        for (int i = 0, size = slotBGArray.Length; i < size; ++i)
        {
            if (slotBGArray[i] == _game_obj)
            {
                return i;
            }
        }

        return -1;
    }

    private void InitRaycast()
    {
        if (false == _isRaycastArray)
        {
            SetRaycastCanvasGroup();
            _isRaycastArray = true;
        }
    }

    private void SetRaycastCanvasGroup()
    {
        if (null != actorSlotArray)
        {
            int _size = actorSlotArray.Length;

            // Sized to the real slot count, replacing the earlier array.
            _canvasGroup = new CanvasGroup[_size];

            for (int i = 0; i < _size; ++i)
            {
                if (null != actorSlotArray[i])
                {
                    _canvasGroup[i] = actorSlotArray[i].GetComponent<CanvasGroup>();
                }
            }
        }
    }
    private void ClearCanvasGroup()
    {
        for (int i = 0, size = actorSlotArray.Length; i < size; ++i)
        {
            // Only the references are dropped; OnDisable reset _isRaycastArray first, so the next
            // enable or SetRaycast fetches them again.
            _canvasGroup[i] = null;
        }
    }

    private bool FindLeaderSkillActor(ActorData _actorData)
    {
        if (null == _actorData)
        {
            return false;
        }

        int LeaderSkillHolderId = 0;
        int LeaderSkillSupprotId = 0;
        GetLeaderSkillID(out LeaderSkillHolderId, out LeaderSkillSupprotId);

        // A hero with leader skill 0 is never marked, even when the holder and support ids are 0
        // too. Otherwise a match with either id marks it; e.g. skill 12 with holder 12 and support
        // 30 gives true.
        if (0 != _actorData.leaderSkill)
        {
            if (_actorData.leaderSkill == LeaderSkillHolderId || _actorData.leaderSkill == LeaderSkillSupprotId)
            {
                return true;
            }
            else if (_actorData.leaderSkill != LeaderSkillHolderId && _actorData.leaderSkill != LeaderSkillSupprotId)
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// 팀 전투력 표시: 지금 편성 중인 팀의 이 조(다섯 칸씩, index 1은 5~9번 칸)의 전투력.
    /// </summary>
    void SetPower()
    {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        // Nothing is written when the power display, its text or the current team is missing.
        if (null != combatPower && null != combatPower.powerValueText && null != team)
            combatPower.powerValueText.text = Helper_Account.ConvertGoodsNumber(team.GetCombatPower(index));
    }

    /// <summary>
    /// 리더 스킬을 가진 영웅(리더 슬롯 0)과 지원 리더 슬롯(leaderSkillIndex) 영웅의 리더 스킬.
    /// </summary>
    void GetLeaderSkillID(out int _holder_id, out int _support_id)
    {
        _holder_id = 0;
        _support_id = 0;
        if (null == actorSlotArray)
            return;

        // The holder id stays 0 when there are no slots or slot 0 has no hero data.
        if (0 < actorSlotArray.Length && null != actorSlotArray[0] && null != actorSlotArray[0].slotData.actorData)
            _holder_id = actorSlotArray[0].slotData.actorData.leaderSkill;

        // Index 0 is excluded, so the support id comes only from a slot other than the holder's;
        // e.g. leaderSkillIndex 2 with five slots reads slot 2.
        if (0 < leaderSkillIndex && leaderSkillIndex < actorSlotArray.Length && null != actorSlotArray[leaderSkillIndex] && null != actorSlotArray[leaderSkillIndex].slotData.actorData)
            _support_id = actorSlotArray[leaderSkillIndex].slotData.actorData.leaderSkill;
    }
}
