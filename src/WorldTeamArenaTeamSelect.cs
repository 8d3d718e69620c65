/*
 * Edits the world team arena battle teams, shown as rows of five hero slots. While enabled it
 * listens to static drag, drop and touch events from slot UIs and to the battle team manager's
 * events. Drags between team slots swap heroes, and drops on the list background or clicks on a
 * team slot remove one. Clicks in the full hero list add a hero to the first free slot or remove
 * it if it is already placed. Each edit sends the reload event, and OnReloadedDeployTeam answers
 * it by redrawing all rows from the current battle team.
 */
using UnityEngine;
public partial class WorldTeamArenaTeamSelect : MonoBehaviour
{
    public BattleActorSlotGroupUI[] teamSlotGroupList;
    //----------------------------------------------------------------
    private void OnDragEnd(DragSlotUI _src, DragSlotUI _dst, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        // Only actor card slot drags are handled; drags of slots outside this panel's rows are
        // ignored later by FindSlotIndex.
        switch (_src.dragSlotType)
        {
            case GameSlotType.ActorCardSlot:
                OnDragEnd_ActorSlot(_src, _dst);
                break;
        }
    }
    private void OnDrop(DropGroupUI _drop_slot, DragSlotUI _drag_slot, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        // The drop group's type, not the dragged slot's, decides the action.
        switch (_drop_slot.dragGroupType)
        {
            case GameSlotType.ActorCardSlot:
                OnDrop_SlotBG(_drop_slot, _drag_slot);
                break;
        }
    }

    private void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Objects without an ActorCardSlotUI are ignored; the touch slot type then separates team
        // slots from full-list cards.
        ActorCardSlotUI slot = _slot_ui.GetComponent<ActorCardSlotUI>();
        if (null != slot)
        {
            switch (_slot_ui.touchSlotType)
            {
                case GameSlotType.ActorCardSlot:
                    OnClick_ActorCardSlot(slot);
                    break;
                case GameSlotType.TotalList_ActorCardSlot:
                    OnClick_TotalListSlot(slot);
                    break;
            }
        }
    }

    protected virtual void OnChangedBattleTeamMember(BattleTeamType _team_type)
    {
        // Changes to WorldTeamArena and WorldTeamArenaDefense teams redraw the rows; other team
        // types are ignored.
        if (_team_type == BattleTeamType.WorldTeamArena || _team_type == BattleTeamType.WorldTeamArenaDefense)
        {
            UpdateTeamGroup();
        }
    }
    protected virtual void OnChangedDeployTeam(bool _is_deploy)
    {
    }
    protected virtual void OnReloadedDeployTeam()
    {
        // Redraw after any reload event, including the ones this class sends after its own edits.
        UpdateTeamGroup();
    }
    //----------------------------------------------------------------
    private void ClearIgnoreBeginDrag(ActorCardSlotUI _card_slot)
    {
        DragSlotUI drag_slot = _card_slot.GetComponent<DragSlotUI>();
        if (null != drag_slot)
        {
            // Lets the card begin a drag again.
            drag_slot.ignoreBeginDrag = false;
        }
    }
    private ActorData[] GetActorArray(ActorData[] _actor_array, int _index)
    {
        // Five slots per team: team 1 takes flat indexes 5 to 9, and indexes past the array end
        // become null. A null array gives five empty slots.
        int _team_size = 5;
        if (null != _actor_array)
        {
            int _actor_index = 0;
            ActorData[] _actor_list = new ActorData[_team_size];

            for (int i = 0, count = _actor_list.Length; i < count; ++i)
            {
                _actor_index = (_index * _team_size) + i;
                _actor_list[i] = (_actor_index < _actor_array.Length) ? _actor_array[_actor_index] : null;
            }
            return _actor_list;
        }
        return new ActorData[_team_size];
    }
    private void ClearActorSlot()
    {
        if (null != teamSlotGroupList)
        {
            for (int i = 0, count = teamSlotGroupList.Length; i < count; ++i)
            {
                // Each row in the list is cleared.
                teamSlotGroupList[i].Clear();
            }
        }
    }
    private int GetSlotIndex(int _team_index, int _slot_index)
    {
        // Same five-per-team layout as GetActorArray: team 2, slot 0 gives flat index 10.
        return (_team_index * 5) + _slot_index;
    }
    private ActorCardSlotUI GetActorCardSlot(int _team_index, int _slot_index)
    {
        // Team index, row and slot array are checked before indexing, and any miss returns null.
        if (0 <= _team_index && _team_index < teamSlotGroupList.Length && null != teamSlotGroupList[_team_index] && null != teamSlotGroupList[_team_index].actorSlotArray)
        {
            int card_slot_count = teamSlotGroupList[_team_index].actorSlotArray.Length;
            if (0 <= _slot_index && _slot_index < card_slot_count)
            {
                return (teamSlotGroupList[_team_index].actorSlotArray[_slot_index] as ActorCardSlotUI);
            }
        }
        return null;
    }

    private bool FindSlotIndex(ActorCardSlotUI _slot, out int _team_index, out int _slot_index)
    {
        if (null != _slot && null != teamSlotGroupList)
        {
            for (int team_index = 0, team_count = teamSlotGroupList.Length; team_index < team_count; ++team_index)
            {
                // Rows are searched in order and the first row that holds the slot wins; a row
                // result of -1 or below means it is not in that row.
                int find_slot_index = teamSlotGroupList[team_index].GetSlotIndex((ActorSlot)_slot);
                if (-1 < find_slot_index)
                {
                    _team_index = team_index;
                    _slot_index = find_slot_index;
                    return true;
                }
            }
        }
        // Both outputs are -1 when nothing matches or an input is null.
        _team_index = -1;
        _slot_index = -1;
        return false;
    }

    private bool FindSlotIndex(GameObject _game_obj, out int _team_index, out int _slot_index)
    {
        if (null != _game_obj && null != teamSlotGroupList)
        {
            for (int team_index = 0, team_count = teamSlotGroupList.Length; team_index < team_count; ++team_index)
            {
                // Same search by GameObject, used by the drag and drop handlers that pass the
                // DragSlotUI's object.
                int find_slot_index = teamSlotGroupList[team_index].GetSlotIndex(_game_obj);
                if (-1 < find_slot_index)
                {
                    _team_index = team_index;
                    _slot_index = find_slot_index;
                    return true;
                }
            }
        }
        _team_index = -1;
        _slot_index = -1;
        return false;
    }

    private void OnEnable()
    {
        // Static subscriptions are paired with removals in OnDisable, so a hidden panel stops
        // editing teams.
        DropGroupUI.eventDrop += OnDrop;
        DragSlotUI.eventDragEnd += OnDragEnd;
        TouchSlotUI.eventClick += OnTouchSlot;
        BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedDeployTeam += OnChangedDeployTeam;
        BattleTeamMgr.eventReloadDeployTeam += OnReloadedDeployTeam;
    }
    private void OnDisable()
    {
        DropGroupUI.eventDrop -= OnDrop;
        DragSlotUI.eventDragEnd -= OnDragEnd;
        TouchSlotUI.eventClick -= OnTouchSlot;
        BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
        BattleTeamMgr.eventChangedDeployTeam -= OnChangedDeployTeam;
        BattleTeamMgr.eventReloadDeployTeam -= OnReloadedDeployTeam;
    }

    //----------------------------------------------------------------
    // 팀 편집: 팀들은 한 배틀 팀에 다섯 자리씩 이어져 있다 (GetSlotIndex). 바뀐 팀은 다시 그리도록 알린다
    // (BattleTeamMgr.eventReloadDeployTeam).
    /// <summary>
    /// 팀 자리의 영웅을 다른 팀 자리에 놓으면 두 자리를 바꾼다.
    /// </summary>
    private void OnDragEnd_ActorSlot(DragSlotUI _src, DragSlotUI _dst)
    {
        int src_team, src_slot, dst_team, dst_slot;
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        if(null == team || null == _src || null == _dst)
        {
            return;
        }

        // Both ends must be team slots; releasing anywhere else does nothing. Flat indexes let the
        // swap work within one team or across teams.
        if(FindSlotIndex(_src.gameObject, out src_team, out src_slot) && FindSlotIndex(_dst.gameObject, out dst_team, out dst_slot))
        {
            team.Swap(GetSlotIndex(src_team, src_slot), GetSlotIndex(dst_team, dst_slot));
            // Listeners, including OnReloadedDeployTeam here, redraw from the changed team.
            BattleTeamMgr.SendEvent_ReloadDeployTeam();
        }
    }

    /// <summary>
    /// 팀 자리의 영웅을 목록 바탕에 놓으면 팀에서 뺀다.
    /// </summary>
    private void OnDrop_SlotBG(DropGroupUI _drop_slot, DragSlotUI _drag_slot)
    {
        int team_index, slot_index;
        // Only a drag that began on a team slot removes a hero; a full-list card dropped here
        // finds no row index.
        if(null != _drag_slot && FindSlotIndex(_drag_slot.gameObject, out team_index, out slot_index))
        {
            RemoveMember(GetSlotIndex(team_index, slot_index));
        }
    }

    /// <summary>
    /// 팀 자리를 누르면 그 영웅을 뺀다.
    /// </summary>
    private void OnClick_ActorCardSlot(ActorCardSlotUI _slot)
    {
        int team_index, slot_index;
        // The touched slot must be in one of this panel's rows.
        if(FindSlotIndex(_slot, out team_index, out slot_index))
        {
            RemoveMember(GetSlotIndex(team_index, slot_index));
        }
    }

    /// <summary>
    /// 전체 목록의 영웅을 누르면 팀의 첫 빈자리에 넣는다 (이미 팀에 있으면 뺀다).
    /// </summary>
    private void OnClick_TotalListSlot(ActorCardSlotUI _slot)
    {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        ActorData actor = (null != _slot) ? _slot.slotData.actorData : null;
        if(null == team || null == actor)
        {
            return;
        }

        // A hero already in any team is removed instead of being added twice, so list clicks
        // toggle membership.
        int slot_index = team.GetSlotIndex(actor);
        if(0 <= slot_index)
        {
            RemoveMember(slot_index);
            return;
        }

        slot_index = team.GetEmptySlotIndex();
        // A negative empty index means nothing is added.
        if(0 <= slot_index)
        {
            team.SetTeamMember(slot_index, actor);
            // Clears ignoreBeginDrag on the clicked card's DragSlotUI so it can begin a drag
            // again.
            ClearIgnoreBeginDrag(_slot);
            BattleTeamMgr.SendEvent_ReloadDeployTeam();
        }
    }

    private void RemoveMember(int _flat_index)
    {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        ActorData actor = (null != team) ? team.GetMember(_flat_index) : null;
        // An empty slot has no actor, so no unregister and no reload happen.
        if(null != actor)
        {
            // The actor's registration for this team type and index is cleared before its slot is
            // set to null.
            actor.UnregisteTeamMember(team.teamType, team.teamIndex);
            team.SetTeamMember(_flat_index, null);
            BattleTeamMgr.SendEvent_ReloadDeployTeam();
        }
    }

    public void Init()
    {
        // Draws the rows from the current battle team; later edits redraw through the reload
        // event.
        UpdateTeamGroup();
    }

    /// <summary>
    /// Fills each row with its five members of the current battle team.
    /// </summary>
    protected void UpdateTeamGroup()
    {
        // Clearing first leaves the rows empty when there is no current team.
        ClearActorSlot();

        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        if (null == team || null == teamSlotGroupList)
        {
            return;
        }

        for (int i = 0, count = teamSlotGroupList.Length; i < count; ++i)
        {
            if (null != teamSlotGroupList[i])
            {
                // Row i gets members 5i to 5i+4 of the team's actor array; null rows are skipped.
                teamSlotGroupList[i].Init(GetActorArray(team.actorArray, i));
            }
        }
    }
}
