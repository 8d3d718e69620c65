/// <summary>
/// Keeps a fixed number of actor slots for one team, identified by a team type and a team index,
/// next to a parallel array of actor serials that the methods here update together with the slots.
/// When notifyActor is set, SetTeamMember, Swap, SortTeam, RemoveTeamMember and ClearTeam call back
/// into each affected actor to register it at its slot or unregister it. Queries scan the slots
/// linearly, and several of them read the array as consecutive blocks of five slots. The team
/// ability aggregate is cleared at construction and by ClearTeam. It is rebuilt only when
/// ReflashTeamAbility runs, which CopyTo does for its destination.
/// </summary>
public class BattleTeam
{
    /// <summary>
    /// With _notify_actor false the team never calls the register or unregister methods on its
    /// actors, so it can hold actors without them learning about this team.
    /// </summary>
    public BattleTeam(BattleTeamType _team_type, int _team_index, int _max_member_count, bool _notify_actor = true)
    {
        notifyActor = _notify_actor;

        teamType = _team_type;
        teamIndex = _team_index;

        actorArray = new ActorData[_max_member_count];
        // Both arrays get the same length, and every method below indexes them with one shared
        // slot index, relying on that equality.
        actorSerialArray = new ulong[_max_member_count];

        for (int member_index = 0; member_index < _max_member_count; member_index++)
        {
            actorArray[member_index] = null;
            // Empty slots hold EmptyActorSerial rather than the ulong default, because IsEmpty,
            // IsExistMember and GetSlotIndex compare against that value.
            actorSerialArray[member_index] = ActorDataMgr.EmptyActorSerial;
        }

        ClearTeamAbility();
    }

    public bool notifyActor { get; private set; }
    public BattleTeamType teamType { get; private set; }
    public int teamIndex { get; private set; }

    /// <summary>
    /// These are public fields, so code that writes a slot directly must also update the serial at
    /// the same index, or the serial-based and actor-based queries will disagree.
    /// </summary>
    public ActorData[] actorArray;
    public ulong[] actorSerialArray;

    private readonly BattleTeamAbility _teamAbility = new BattleTeamAbility();
    public BattleTeamAbility teamAbility 
    { 
        get 
        { 
            return _teamAbility; 
        } 
    }

    public void ClearTeam()
    {
        // Each held actor is unregistered before its slot is nulled, and every serial is reset
        // even where the actor slot was already null.
        for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
        {
            if (actorArray[member_index] != null)
            {
                if (notifyActor)
                {
                    actorArray[member_index].UnregisteTeamMember(teamType, teamIndex);
                }
                actorArray[member_index] = null;
            }
            actorSerialArray[member_index] = ActorDataMgr.EmptyActorSerial;
        }

        ClearTeamAbility();
    }

    /// <summary>
    /// Reads only its argument, not this team's own teamType, and is true for exactly the six types
    /// listed.
    /// </summary>
    public bool IsNotAlignType(BattleTeamType _team_type)
    {
        return _team_type == BattleTeamType.TeamArenaDefense
               || _team_type == BattleTeamType.TeamArena
               || _team_type == BattleTeamType.Expedition
               || _team_type == BattleTeamType.GuildRaid
               || _team_type == BattleTeamType.WorldTeamArena
               || BattleTeamType.WorldTeamArenaDefense == _team_type;
    }

    /// <summary>
    /// Unregisters every held actor but leaves both arrays untouched, so the slots still hold those
    /// actors afterwards.
    /// </summary>
    private void UnregisteTeamMomber()
    {
        if (notifyActor)
        {
            for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
            {
                if (actorArray[member_index] != null)
                {
                    actorArray[member_index].UnregisteTeamMember(teamType, teamIndex);
                }
            }
        }
    }

    public void SetTeamMember(int _slot_index, ActorData _actor_data)
    {
        // Only the upper bound is checked here, and an index at or past the slot count is ignored
        // without any message.
        if (_slot_index < actorArray.Length)
        {
            actorArray[_slot_index] = _actor_data;
            // A null actor empties the slot and resets its serial, and the previous occupant
            // receives no unregister call here.
            actorSerialArray[_slot_index] = (_actor_data == null) ? ActorDataMgr.EmptyActorSerial : _actor_data.actorSerialID;

            if (notifyActor && _actor_data != null)
            {
                // Registration passes the slot index, so an actor that is set again at another
                // slot is told its new position.
                _actor_data.RegisteTeamMember(teamType, teamIndex, _slot_index);
            }
        }
    }

    /// <summary>
    /// Matches by reference and clears only the first slot that holds that actor.
    /// </summary>
    public void RemoveTeamMember(ActorData _actor_data)
    {
        if (_actor_data != null)
        {
            for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
            {
                if (actorArray[member_index] == _actor_data)
                {
                    actorArray[member_index] = null;
                    actorSerialArray[member_index] = ActorDataMgr.EmptyActorSerial;
                    if (notifyActor)
                    {
                        _actor_data.UnregisteTeamMember(teamType, teamIndex);
                        // Compaction happens only in notify mode; without it the freed slot stays
                        // as a gap in the array.
                        SortTeam();
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Moves members to the front and keeps their order, so slots [null, A, null, B] become [A, B,
    /// null, null]. Each member is written through SetTeamMember, so in notify mode it is
    /// registered again at its new slot.
    /// </summary>
    public void SortTeam()
    {
        ActorData cur_actor_data = null;
        int sort_index = 0;
        int team_max_size = actorArray.Length;
        for (int cur_index = 0; cur_index < team_max_size; cur_index++)
        {
            cur_actor_data = actorArray[cur_index];
            if (cur_actor_data != null)
            {
                SetTeamMember(sort_index, cur_actor_data);
                sort_index++;
            }
        }

        // With no members the clearing pass is skipped and the slots are left as they are.
        if (0 < sort_index)
        {
            for (int cur_index = sort_index; cur_index < team_max_size; cur_index++)
            {
                // Trailing slots are cleared through SetTeamMember with null, which resets their
                // serials without unregistering anyone.
                SetTeamMember(cur_index, null);
            }
        }
    }

    public void Swap(int _src_slot_index, int _dst_slot_index)
    {
        // Both arrays are swapped together so each serial stays with its actor. An invalid index
        // logs only in debug builds and changes nothing.
        if (IsValidSlotIndex(_src_slot_index) && IsValidSlotIndex(_dst_slot_index))
        {
            ActorData temp_actor_data = actorArray[_src_slot_index];
            actorArray[_src_slot_index] = actorArray[_dst_slot_index];
            actorArray[_dst_slot_index] = temp_actor_data;

            ulong temp_actor_serial = actorSerialArray[_src_slot_index];
            actorSerialArray[_src_slot_index] = actorSerialArray[_dst_slot_index];
            actorSerialArray[_dst_slot_index] = temp_actor_serial;

            // After the exchange each non-null actor is told the slot it now sits in, so swapping
            // with an empty slot notifies only the moved actor.
            if (notifyActor)
            {
                ActorData dst_actor_data = actorArray[_dst_slot_index];
                if (dst_actor_data != null)
                {
                    dst_actor_data.SetTeamMember(teamType, teamIndex, _dst_slot_index);
                }

                ActorData src_actor_data = actorArray[_src_slot_index];
                if (src_actor_data != null)
                {
                    src_actor_data.SetTeamMember(teamType, teamIndex, _src_slot_index);
                }
            }
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid slot. teamType : " + teamType.ToString() + ", src :" + _src_slot_index + ", dst :" + _dst_slot_index);
        }
    }

    /// <summary>
    /// Rebuilds the aggregate from the current slots. The membership methods above do not call it,
    /// so callers must call it themselves after changing members.
    /// </summary>
    public void ReflashTeamAbility()
    {
        _teamAbility.SetMembers(actorArray);
    }

    public void ClearTeamAbility()
    {
        _teamAbility.Clear();
    }

    /// <summary>
    /// Copies references, not actors, and makes no register or unregister calls on the
    /// destination's actors. A full copy takes over the type and index and resizes the destination
    /// arrays to the source length.
    /// </summary>
    public void CopyTo(BattleTeam _dst, bool _is_only_member = false)
    {
        if (_dst != null)
        {
            int src_array_max_size = actorArray.Length;
            int dst_array_max_size = _dst.actorArray.Length;
            
            if (_is_only_member == false)
            {
                _dst.teamType = teamType;
                _dst.teamIndex = teamIndex;
                
                // When the lengths match, the destination arrays are reused and every slot is
                // overwritten by the loop below.
                if (src_array_max_size != dst_array_max_size)
                {
                    _dst.actorArray = new ActorData[src_array_max_size];
                    _dst.actorSerialArray = new ulong[src_array_max_size];
                }
            }
            else
            {
                // The copy is refused when both type and size differ, or when the
                // destination has fewer slots than the source.
                if (src_array_max_size > dst_array_max_size || (teamType != _dst.teamType && src_array_max_size != dst_array_max_size))
                {
                    if (UnityEngine.Debug.isDebugBuild)
                        UnityEngine.Debug.LogError("failed to copy member. src : " + teamType.ToString() + ",  dst :" + _dst.teamType.ToString());
                    return;
                }
            }

            // In member-only mode a larger destination keeps its slots past the source length.
            // Copying 5 slots into 10 slots of the same type writes slots 0 to 4 and leaves 5 to
            // 9; with different types that pair is refused above.
            for (int member_index = 0; member_index < src_array_max_size; member_index++)
            {
                _dst.actorArray[member_index] = actorArray[member_index];
                _dst.actorSerialArray[member_index] = actorSerialArray[member_index];
            }

            // The destination's ability aggregate is rebuilt from all its slots, including any
            // that this copy did not write.
            _dst.ReflashTeamAbility();
        }
    }

    public void CopyToBattleActorDataGroup(BattleActorDataGroup _battle_actor_group)
    {
        if (_battle_actor_group != null)
        {
            // Hands over this team's live actor array, not a copy, together with the team index.
            _battle_actor_group.InitActorList(teamIndex, actorArray);
        }
    }

    /// <summary>
    /// Sums combatPower over the occupied slots, so an empty team gives 0.
    /// </summary>
    public int GetCombatPower()
    {
        int combat_power = 0;

        for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
        {
            if (actorArray[member_index] != null)
            {
                combat_power += actorArray[member_index].combatPower;
            }
        }

        return combat_power;
    }

    public int GetCombatPower(int _index)
    {
        int combat_power = 0;

        int team_max_size = actorArray.Length;
        // Reads block _index of five slots, so with 10 slots index 1 sums slots 5 to 9. A block
        // that would run past the end, such as index 2 of 12 slots (10 to 14), gives 0 instead of
        // a partial sum.
        int begin_index = _index * 5;
        int end_index = begin_index + 5;
        if (0 <= begin_index && begin_index < team_max_size && end_index <= team_max_size)
        {
            for (int member_index = begin_index; member_index < end_index; member_index++)
            {
                if (actorArray[member_index] != null)
                {
                    combat_power += actorArray[member_index].combatPower;
                }
            }
        }

        return combat_power;
    }

    public ActorData[] GetTeamActorData(int _index)
    {
        int cur_index = 0;

        int team_max_size = actorArray.Length;
        // Uses the same block rule as GetCombatPower(int). An out-of-range block returns a new
        // array of five nulls, so callers always get five entries.
        int begin_index = _index * 5;
        int end_index = begin_index + 5;

        if (0 <= begin_index && begin_index < team_max_size && end_index <= team_max_size)
        {
            ActorData[] actor_data_array = new ActorData[5];

            for (int member_index = begin_index; member_index < end_index; member_index++)
            {
                actor_data_array[cur_index] = actorArray[member_index];
                cur_index++;
            }

            return actor_data_array;
        }

        return new ActorData[5];
    }

    public bool IsSameMember(BattleTeam _dst)
    {
        if (_dst != null)
        {
            int src_array_max_size = actorArray.Length;
            int dst_array_max_size = _dst.actorArray.Length;

            if (src_array_max_size == dst_array_max_size)
            {
                for (int member_index = 0; member_index < src_array_max_size; member_index++)
                {
                    // Compares references slot by slot, so the same actors in a different order
                    // count as different. Differing lengths or a null team give false.
                    if (actorArray[member_index] != _dst.actorArray[member_index])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        return false;
    }

    public bool IsEmpty()
    {
        // Decides emptiness from the serial array alone, not from the actor slots.
        for (int member_index = 0, max_member_size = actorSerialArray.Length; member_index < max_member_size; member_index++)
        {
            if (actorSerialArray[member_index] != ActorDataMgr.EmptyActorSerial)
            {
                return false;
            }
        }
        return true;
    }

    public bool IsExistMember(ulong _actor_serial)
    {
        // EmptyActorSerial is never reported as a member, even though empty slots store it.
        if (ActorDataMgr.EmptyActorSerial != _actor_serial)
        {
            for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
            {
                if (_actor_serial == actorSerialArray[member_index])
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsExistMember(ActorData _actor_data)
    {
        if (_actor_data != null)
        {
            for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
            {
                if (_actor_data == actorArray[member_index])
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsExistBundle(ActorData _actor_data)
    {
        if (_actor_data != null)
        {
            // Two actors count as the same bundle when Helper_Actor maps their actor ids to the
            // same bundle id.
            int bundle_id = Helper_Actor.GetBundleID(_actor_data.actorID);
            return IsExistBundle(bundle_id);
        }

        return false;
    }

    public bool IsExistBundle(int _bundle_id)
    {
        for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; ++member_index)
        {
            if (actorArray[member_index] != null)
            {
                int member_bundle_id = Helper_Actor.GetBundleID(actorArray[member_index].actorID);
                if (_bundle_id == member_bundle_id)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsExistGuildMember(ActorData _actor_data)
    {
        if (_actor_data != null && 0 < _actor_data.guildActorSerialID)
        {
            for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; ++member_index)
            {
                if (actorArray[member_index] != null)
                {
                    if (0 < actorArray[member_index].guildActorSerialID)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public bool IsExistEmptySlot()
    {
        // An empty slot here means a null actor slot; the serial array is not consulted.
        return (0 <= GetEmptySlotIndex()) ? true : false;
    }

    public int GetValidMemberCount()
    {
        int member_count = 0;
        for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
        {
            if (actorArray[member_index] != null)
            {
                member_count++;
            }
        }
        return member_count;
    }

    public int GetValidGuildMemberCount()
    {
        int guild_member_count = 0;
        for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
        {
            if (actorArray[member_index] != null && 0 < actorArray[member_index].guildActorSerialID)
            {
                guild_member_count++;
            }
        }
        return guild_member_count;
    }

    public int GetSlotMaxCount()
    {
        return actorArray.Length;
    }

    public bool IsValidSlotIndex(int _slot_index)
    {
        return (0 <= _slot_index && _slot_index < actorArray.Length) ? true : false;
    }

    public int GetEmptySlotIndex()
    {
        for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
        {
            if (actorArray[member_index] == null)
            {
                return member_index;
            }
        }
        return -1;
    }

    public ActorData GetMember(int _slot_index)
    {
        if (0 <= _slot_index && _slot_index < actorArray.Length)
        {
            return actorArray[_slot_index];
        }
        return null;
    }

    /// <summary>
    /// Returns the n-th occupied slot and skips gaps. With slots [A, null, B], index 1 gives B and
    /// index 2 gives null.
    /// </summary>
    public ActorData GetValidMember(int _slot_index)
    {
        int valid_member_count = GetValidMemberCount();
        int max_member_size = GetSlotMaxCount();
        
        // A full team has no gaps, so the slot index is used directly.
        if (valid_member_count == max_member_size)
        {
            return GetMember(_slot_index);
        }

        int rear_index = 0;
        if (0 <= _slot_index && _slot_index < actorArray.Length)
        {
            for (int member_index = 0; member_index < max_member_size; member_index++)
            {
                if (actorArray[member_index] != null)
                {
                    if (rear_index == _slot_index)
                    {
                        return actorArray[member_index];
                    }
                    rear_index++;
                }
            }
        }

        return null;
    }

    public ActorData GetGuildMember()
    {
        for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
        {
            if (actorArray[member_index] != null && 0 < actorArray[member_index].guildActorSerialID)
            {
                return actorArray[member_index];
            }
        }

        return null;
    }

    /// <summary>
    /// Has no guard for EmptyActorSerial, so passing it returns the first empty slot, or -1 when
    /// every slot is filled.
    /// </summary>
    public int GetSlotIndex(ulong _actor_serial)
    {
        for (int member_index = 0, max_member_size = actorSerialArray.Length; member_index < max_member_size; ++member_index)
        {
            if (_actor_serial == actorSerialArray[member_index])
            {
                return member_index;
            }
        }

        return -1;
    }

    public int GetSlotIndex(ActorData _actor_data)
    {
        if (_actor_data != null)
        {
            for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; ++member_index)
            {
                if (_actor_data == actorArray[member_index])
                {
                    return member_index;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Makes a shallow copy: a new array holding the same actor references, nulls included.
    /// </summary>
    public ActorData[] GetClone_ActorArray()
    {
        if (actorArray != null)
        {
            int actor_array_max_size = actorArray.Length;

            ActorData[] clone_actor_data_array = new ActorData[actor_array_max_size];
            for (int member_index = 0; member_index < actor_array_max_size; ++member_index)
            {
                clone_actor_data_array[member_index] = actorArray[member_index];
            }

            return clone_actor_data_array;
        }
        return null;
    }

    /// <summary>
    /// Null slots are added too, so list positions match slot indexes.
    /// </summary>
    public System.Collections.Generic.List<ActorData> GetClone_ActorList()
    {
        System.Collections.Generic.List<ActorData> clone_actor_data_list = new System.Collections.Generic.List<ActorData>();
        if (actorArray != null)
        {
            for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; ++member_index)
            {
                clone_actor_data_list.Add(actorArray[member_index]);
            }
        }

        return clone_actor_data_list;
    }

    public bool HasLeaderSkill()
    {
        bool has_leader_skill = false;

        int max_member_size = actorArray.Length;
        // For these three team types only the first five slots are checked. A leaderSkill of 0
        // counts as no leader skill.
        if(teamType == BattleTeamType.Expedition 
           || teamType == BattleTeamType.GuildSiege
           || teamType == BattleTeamType.GuildSiegeDefense)
        {
            max_member_size = 5;
        }
        
        for (int member_index = 0; member_index < max_member_size; member_index++)
        {
            if (actorArray[member_index] != null && actorArray[member_index].leaderSkill != 0)
            {
                has_leader_skill = true;
                break;
            }
        }

        return has_leader_skill;
    }

    public bool HasLeaderSkillActor(GDS_ClientDefine.GDS_Skill _skill)
    {
        // A null skill gives false; otherwise any member whose leaderSkill equals the skill's ID
        // gives true.
        if (_skill == null)
        {
            return false;
        }

        for (int member_index = 0, max_member_size = actorArray.Length; member_index < max_member_size; member_index++)
        {
            if (actorArray[member_index] != null && actorArray[member_index].leaderSkill == _skill.ID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The melee and range counts split the occupied slots by Helper_Actor.IsMeleeClass, so
    /// together they equal GetValidMemberCount.
    /// </summary>
    public int MeleeClassCount()
    {
        int meleeCount = 0;
        for (int i = 0; i < actorArray.Length; i++)
        {
            if (actorArray[i] != null && Helper_Actor.IsMeleeClass(actorArray[i].actorClass))
            {
                meleeCount++;
            }
        }
        return meleeCount;
    }
    public int RangeClassCount()
    {
        int rangeCount = 0;
        for (int i = 0; i < actorArray.Length; i++)
        {
            if (actorArray[i] != null && !Helper_Actor.IsMeleeClass(actorArray[i].actorClass))
            {
                rangeCount++;
            }
        }
        return rangeCount;
    }
    public bool IsHaveActorClass(GDE_ActorClass _actorClass)
    {
        for (int i = 0; i < actorArray.Length; i++)
        {
            if (actorArray[i] != null && actorArray[i].actorClass == _actorClass)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsHaveActorElement(GDE_ActorElement _actorElement)
    {
        for (int i = 0; i < actorArray.Length; i++)
        {
            if (actorArray[i] != null && actorArray[i].actorElement == _actorElement)
            {
                return true;
            }
        }
        return false;
    }
}
