/*
 * Keeps the battle team layout for each mode, each actor's registered slot in those teams, and an
 * actor's summed ability values, plus small data holders for summoning, an event shop and a
 * toggled scene object. BattleTeamGroup.MakeGroup maps a BattleTeamType to a subclass that owns
 * either one BattleTeam or, for Normal, an array of five, and DoUnregisteMember lets callers
 * remove an actor without knowing which layout applies. RegTeamGroupData asks
 * BattleTeamMgr.Instance for each type's group at construction and sizes one RegTeamData per type
 * to that group's team count, so the manager's groups must exist before it is built. In
 * RegTeamData a slot index of -1 means "not in that team". TotalAbility recomputes everything in
 * Apply by clearing and then adding each source's values, keeping a grand total beside one
 * dictionary per source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for one battle mode's set of teams; teamType is fixed by the subclass constructor and is
/// the type DoUnregisteMember checks the actor against.
/// </summary>
public abstract class BattleTeamGroup
{
    public BattleTeamType teamType { get; private set; }

    protected BattleTeamGroup(BattleTeamType _team_type) => teamType = _team_type;
    /// <summary>
    /// Null actors are ignored, and an actor reaches the subclass UnregisteMember only when
    /// ActorData.IsTeamMember reports it belongs to this group's type, so subclasses never receive
    /// a null actor.
    /// </summary>
    public void DoUnregisteMember(ActorData _actor_data)
    {
        if (_actor_data != null)
        {
            if (_actor_data.IsTeamMember(teamType))
                UnregisteMember(_actor_data);
        }
    }

    /// <summary>
    /// The default index of 0 applies when called through a BattleTeamGroup reference; single-team
    /// subclasses accept only 0, while Normal accepts 0 to 4.
    /// </summary>
    public abstract BattleTeam GetTeamData(int _team_index = 0);
    public abstract int GetTeamMaxCount();
    public abstract int GetCombatPower();
    public abstract void ClearTeam();
    protected abstract void UnregisteMember(ActorData _actor_data);
    /// <summary>
    /// Each listed type gets a new group instance; any other value, such as BattleTeamType.End,
    /// falls through to null, so callers must check the result.
    /// </summary>
    public static BattleTeamGroup MakeGroup(BattleTeamType _type)
    {
        switch (_type)
        {
            case BattleTeamType.Normal: return new BattleTeamGroup_Normal();
            case BattleTeamType.Exploration: return new BattleTeamGroup_Exploration();
            case BattleTeamType.SingleArena: return new BattleTeamGroup_SingleArena();
            case BattleTeamType.SingleArenaDefense: return new BattleTeamGroup_SingleArenaDefense();
            case BattleTeamType.TeamArena: return new BattleTeamGroup_TeamArena();
            case BattleTeamType.TeamArenaDefense: return new BattleTeamGroup_TeamArenaDefense();
            case BattleTeamType.Expedition: return new BattleTeamGroup_Expedition();
            case BattleTeamType.GuildSiege: return new BattleTeamGroup_GuildSiege();
            case BattleTeamType.GuildSiegeDefense: return new BattleTeamGroup_GuildSiegeDefense();
            case BattleTeamType.GuildRaid: return new BattleTeamGroup_GuildRaid();
            case BattleTeamType.SingleArenaMinor: return new BattleTeamGroup_SingleArenaMinor();
            case BattleTeamType.SingleArenaMinorDefense: return new BattleTeamGroup_SingleArenaMinorDefense();
            case BattleTeamType.WorldTeamArena: return new BattleTeamGroup_WorldTeamArena();
            case BattleTeamType.WorldTeamArenaDefense: return new BattleTeamGroup_WorldTeamArenaDefense();
        }
        return null;
    }
}

/// <summary>
/// Single-team group: one BattleTeam at index 0, created in the constructor and held in a readonly
/// field, so ClearTeam empties that same team rather than replacing it.
/// </summary>
public class BattleTeamGroup_Expedition : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_Expedition() : base(BattleTeamType.Expedition)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 15, true);
    }

    /// <summary>
    /// Any index other than 0 returns null, logging an error only in debug builds; release builds
    /// return null silently, so callers must null-check.
    /// </summary>
    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;
        
        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }
    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Same single-team shape as the expedition group; only the type and the third BattleTeam
/// constructor argument differ.
/// </summary>
public class BattleTeamGroup_Exploration : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_Exploration() : base(BattleTeamType.Exploration)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 3, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;
        
        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }
    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Same single-team shape as the other one-team groups, built with its own type and constructor
/// arguments.
/// </summary>
public class BattleTeamGroup_GuildRaid : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_GuildRaid() : base(BattleTeamType.GuildRaid)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 10, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;
        
        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Identical in shape to the guild raid group apart from the type passed to the base constructor
/// and to BattleTeam.
/// </summary>
public class BattleTeamGroup_GuildSiege : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_GuildSiege() : base(BattleTeamType.GuildSiege)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 10, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;
    public override int GetCombatPower() => _battleTeamData.GetCombatPower();
    public override void ClearTeam() => _battleTeamData.ClearTeam();
    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Defense counterpart of the guild siege group, with the same BattleTeam arguments and a different
/// type.
/// </summary>
public class BattleTeamGroup_GuildSiegeDefense : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_GuildSiegeDefense() : base(BattleTeamType.GuildSiegeDefense)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 10, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;
    public override int GetCombatPower() => _battleTeamData.GetCombatPower();
    public override void ClearTeam() => _battleTeamData.ClearTeam();
    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// The only multi-team group: five BattleTeams created in the constructor with indices 0 to 4, so
/// GetTeamMaxCount reports 5.
/// </summary>
public class BattleTeamGroup_Normal : BattleTeamGroup
{
    readonly BattleTeam[] _battleTeamArray = new BattleTeam[5];

    public BattleTeamGroup_Normal() : base(BattleTeamType.Normal)
    {
        int count = _battleTeamArray.Length;

        for (int i = 0; i < count; i++)
            _battleTeamArray[i] = new BattleTeam(teamType, i, 5, true);
    }

    /// <summary>
    /// Out-of-range indices, including negatives, return null without the debug log that the
    /// single-team groups emit.
    /// </summary>
    public override BattleTeam GetTeamData(int _team_index = 0)
    {
        if (_team_index >= 0 && _team_index < _battleTeamArray.Length)
            return _battleTeamArray[_team_index];

        return null;
    }

    public override int GetTeamMaxCount() => _battleTeamArray.Length;

    /// <summary>
    /// Sums the power of every team; for example, teams with powers 100, 0, 250, 0 and 0 give 350.
    /// </summary>
    public override int GetCombatPower()
    {
        int result = 0;
        int count = _battleTeamArray.Length;

        for (int i = 0; i < count; i++)
        {
            if (_battleTeamArray[i] != null)
                result += _battleTeamArray[i].GetCombatPower();
        }

        return result;
    }

    public override void ClearTeam()
    {
        int count = _battleTeamArray.Length;

        for (int i = 0; i < count; i++)
        {
            if (_battleTeamArray[i] != null)
                _battleTeamArray[i].ClearTeam();
        }
    }

    /// <summary>
    /// The request carries no team index, so each of the five teams is asked to remove the actor,
    /// including teams it is not in.
    /// </summary>
    protected override void UnregisteMember(ActorData _actor_data)
    {
        int count = _battleTeamArray.Length;

        for (int i = 0; i < count; i++)
        {
            if (_battleTeamArray[i] != null)
                _battleTeamArray[i].RemoveTeamMember(_actor_data);
        }
    }
}

/// <summary>
/// Single-team group for this arena mode; the instance is created once and only cleared afterwards.
/// </summary>
public class BattleTeamGroup_SingleArena : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_SingleArena() : base(BattleTeamType.SingleArena)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 5, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;
        
        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }
    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Defense counterpart of the single arena group, built with identical BattleTeam arguments under
/// its own type.
/// </summary>
public class BattleTeamGroup_SingleArenaDefense : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_SingleArenaDefense() : base(BattleTeamType.SingleArenaDefense)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 5, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}



/// <summary>
/// Same shape and BattleTeam arguments as the single arena group, under the minor arena type.
/// </summary>
public class BattleTeamGroup_SingleArenaMinor : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_SingleArenaMinor() : base(BattleTeamType.SingleArenaMinor)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 5, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Defense counterpart of the minor arena group; only the type differs.
/// </summary>
public class BattleTeamGroup_SingleArenaMinorDefense : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_SingleArenaMinorDefense() : base(BattleTeamType.SingleArenaMinorDefense)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 5, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Single-team group for the team arena, sharing the third BattleTeam argument used by the
/// expedition group.
/// </summary>
public class BattleTeamGroup_TeamArena : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_TeamArena() : base(BattleTeamType.TeamArena)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 15, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Defense counterpart of the team arena group; only the type differs.
/// </summary>
public class BattleTeamGroup_TeamArenaDefense : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_TeamArenaDefense() : base(BattleTeamType.TeamArenaDefense)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 15, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;
    public override int GetCombatPower() => _battleTeamData.GetCombatPower();
    public override void ClearTeam() => _battleTeamData.ClearTeam();
    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Same shape and arguments as the team arena group, under the world team arena type.
/// </summary>
public class BattleTeamGroup_WorldTeamArena : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_WorldTeamArena() : base(BattleTeamType.WorldTeamArena)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 15, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }
    public override int GetTeamMaxCount() => 1;
    public override int GetCombatPower() => _battleTeamData.GetCombatPower();
    public override void ClearTeam() => _battleTeamData.ClearTeam();
    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Defense counterpart of the world team arena group; only the type differs.
/// </summary>
public class BattleTeamGroup_WorldTeamArenaDefense : BattleTeamGroup
{
    readonly BattleTeam _battleTeamData;

    public BattleTeamGroup_WorldTeamArenaDefense() : base(BattleTeamType.WorldTeamArenaDefense)
    {
        _battleTeamData = new BattleTeam(teamType, 0, 15, true);
    }

    public override BattleTeam GetTeamData(int _team_index)
    {
        if (_team_index == 0)
            return _battleTeamData;

        if (Debug.isDebugBuild)
            Debug.LogError("invalid teamIndex");

        return null;
    }

    public override int GetTeamMaxCount() => 1;

    public override int GetCombatPower() => _battleTeamData.GetCombatPower();

    public override void ClearTeam() => _battleTeamData.ClearTeam();

    protected override void UnregisteMember(ActorData _actor_data) => _battleTeamData.RemoveTeamMember(_actor_data);
}

/// <summary>
/// Per-actor record for one team type: element i holds the actor's slot in team i, or -1 when not
/// registered there. A non-positive team count leaves the array null, and every method then behaves
/// as if there were no teams.
/// </summary>
public class RegTeamData
{
    private readonly int[] _slotIndexArray;

    public RegTeamData(int _team_max_count)
    {
        if (_team_max_count > 0)
            _slotIndexArray = new int[_team_max_count];

        // Filling with -1 makes a fresh record a member of no team; a bare new int[] would read as
        // slot 0 in every team.
        Clear();
    }

    public void Clear()
    {
        if (_slotIndexArray != null)
        {
            int count = _slotIndexArray.Length;

            for (int i = 0; i < count; i++)
                _slotIndexArray[i] = -1;
        }
    }

    /// <summary>
    /// A null array or an index outside it is ignored silently; passing -1 as the slot unregisters
    /// that team.
    /// </summary>
    public void SetSlotIndex(int _team_index, int _slot_index)
    {
        if (_slotIndexArray != null && _team_index >= 0 && _team_index < _slotIndexArray.Length)
            _slotIndexArray[_team_index] = _slot_index;
    }

    /// <summary>
    /// Returns team indices, not slot indices, for teams whose slot is 0 or more; for example,
    /// slots [-1, 2, -1, 0, -1] give [1, 3]. The result is empty when nothing is registered or the
    /// array is null.
    /// </summary>
    public int[] GetRegTeams()
    {
        List<int> result = new List<int>();

        if (_slotIndexArray != null)
        {
            int count = _slotIndexArray.Length;

            for (int i = 0; i < count; i++)
            {
                if (_slotIndexArray[i] > -1)
                    result.Add(i);
            }
        }

        return result.ToArray();
    }

    /// <summary>
    /// An invalid index or a null array also yields -1, the same value as "not registered".
    /// </summary>
    public int GetSlotIndex(int _team_index)
    {
        if (_slotIndexArray != null && _team_index >= 0 && _team_index < _slotIndexArray.Length)
            return _slotIndexArray[_team_index];
        
        return -1;
    }

    public bool IsTeamMember(int _team_index) => -1 < GetSlotIndex(_team_index);
    /// <summary>
    /// True as soon as any team holds a slot of 0 or more.
    /// </summary>
    public bool IsTeamMember()
    {
        if (_slotIndexArray != null)
        {
            int count = _slotIndexArray.Length;

            for (int i = 0; i < count; i++)
            {
                if (_slotIndexArray[i] > -1)
                    return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Returns 0 when the record was built with a non-positive count, since the array is then null.
    /// </summary>
    public int GetTeamMaxCount()
    {
        if (_slotIndexArray != null)
            return _slotIndexArray.Length;

        return 0;
    }
}

/// <summary>
/// Per-actor registrations across all team types, indexed by (int)BattleTeamType from 0 up to End;
/// the constructor creates every entry, so entries exist even for types that have no group.
/// </summary>
public class RegTeamGroupData
{
    private readonly RegTeamData[] _regTeamData;

    /// <summary>
    /// One record per team type, as many teams as that type's group holds.
    /// </summary>
    public RegTeamGroupData()
    {
        // The array is sized from the enum's End member, so every type value below End gets a
        // record.
        _regTeamData = new RegTeamData[(int)BattleTeamType.End];

        for (int i = 0; i < _regTeamData.Length; i++)
        {
            // Reads BattleTeamMgr.Instance during construction; a type with no group gets a
            // zero-count record whose queries answer -1 or false.
            BattleTeamGroup group = BattleTeamMgr.Instance.GetTeamGroup((BattleTeamType)i);
            _regTeamData[i] = new RegTeamData((group != null) ? group.GetTeamMaxCount() : 0);
        }
    }

    // 더 이상 어느 팀에도 속하지 않는 기록은 비운다.
    public void Release() => Clear();

    // 현재 팀(BattleTeamMgr)의 멤버인가.
    public bool IsCurTeamMember() => IsTeamMember(BattleTeamMgr.Instance.currentTeamType, BattleTeamMgr.Instance.currentTeamIndex);

    // 현재 팀에서의 슬롯. 멤버가 아니면 -1.
    public int GetCurSlotIndex()
    {
        // The current type and team index both come from the manager; a type past the array
        // answers -1.
        BattleTeamType type = BattleTeamMgr.Instance.currentTeamType;

        return ((int)type < _regTeamData.Length) ? _regTeamData[(int)type].GetSlotIndex(BattleTeamMgr.Instance.currentTeamIndex) : -1;
    }

    /// <summary>
    /// No null check is needed because the constructor creates every entry.
    /// </summary>
    public void Clear()
    {
        int count = _regTeamData.Length;

        for (int i = 0; i < count; i++)
            _regTeamData[i].Clear();
    }

    /// <summary>
    /// Types at or past End are ignored, as are team indices outside that type's record.
    /// </summary>
    public void SetSlotIndex(BattleTeamType _type, int _team_index, int _slot_index)
    {
        if ((int)_type < _regTeamData.Length)
        {
            RegTeamData regTeam = _regTeamData[(int)_type];

            if (regTeam != null)
                regTeam.SetSlotIndex(_team_index, _slot_index);
        }
    }

    /// <summary>
    /// Writes -1, the same value Clear uses, so the team then no longer counts in IsTeamMember or
    /// GetRegTeams.
    /// </summary>
    public void FreeSlotIndex(BattleTeamType _type, int _team_index) => SetSlotIndex(_type, _team_index, -1);

    /// <summary>
    /// True if the actor holds a slot in any team of any type.
    /// </summary>
    public bool IsTeamMember()
    {
        int count = _regTeamData.Length;

        for (int i = 0; i < count; i++)
        {
            if (_regTeamData[i] != null)
            {
                if (_regTeamData[i].IsTeamMember())
                    return true;
            }
        }

        return false;
    }

    public bool IsTeamMember(BattleTeamType _type)
    {
        if ((int)_type < _regTeamData.Length)
        {
            RegTeamData regTeam = _regTeamData[(int)_type];

            if (regTeam != null)
                return _regTeamData[(int)_type].IsTeamMember();
        }

        return false;
    }

    /// <summary>
    /// The narrowest check, for one type and one team index; an invalid type or index gives false.
    /// </summary>
    public bool IsTeamMember(BattleTeamType _type, int _team_index)
    {
        if ((int)_type < _regTeamData.Length)
        {
            RegTeamData regTeam = _regTeamData[(int)_type];
            return (regTeam != null) ? regTeam.IsTeamMember(_team_index) : false;
        }

        return false;
    }
}

/// <summary>
/// Describes one summon source, either an owned item (summon_Iteminfo) or a shop entry
/// (summon_ShopScript). IsItem and IsShopItem each require the other field to be null, so when both
/// or neither are set, both report false.
/// </summary>
public class TempleSummonData
{
    public bool IsItem { get { return summon_Iteminfo != null && null == summon_ShopScript; } }
    public bool IsShopItem { get { return summon_Iteminfo == null && !(null == summon_ShopScript); } }
    /// <summary>
    /// Select items count both as a select item and as a summon of their kind: ActorSelect also
    /// satisfies IsActorSummonItem, and AccessorySelect also satisfies IsAccSummonItem.
    /// </summary>
    public bool IsSelectSummonItem { get { return summon_Iteminfo != null && (summon_Iteminfo.item_script.ItemType == GDE_ItemType.ActorSelect || summon_Iteminfo.item_script.ItemType == GDE_ItemType.AccessorySelect); } }
    /// <summary>
    /// An item type of None is treated as an actor summon item as well.
    /// </summary>
    public bool IsActorSummonItem { get { return summon_Iteminfo != null && (summon_Iteminfo.item_script.ItemType == GDE_ItemType.ActorSummon || summon_Iteminfo.item_script.ItemType == GDE_ItemType.ActorSelect ||
                                                                             summon_Iteminfo.item_script.ItemType == GDE_ItemType.None || summon_Iteminfo.item_script.ItemType == GDE_ItemType.ActorSummonFragment); } }
    public bool IsActorSummonShopItem { get { return summon_ShopScript != null && (summon_ShopScript.GoodsType == GDE_ShopGoodsType.ActorSelect || summon_ShopScript.GoodsType == GDE_ShopGoodsType.GachaActor); } }
    public bool IsAccSummonItem { get { return summon_Iteminfo != null && (summon_Iteminfo.item_script.ItemType == GDE_ItemType.AccessorySummon || summon_Iteminfo.item_script.ItemType == GDE_ItemType.AccessorySelect ||
                                                                           summon_Iteminfo.item_script.ItemType == GDE_ItemType.AccessorySummonFragment); } }
    public bool IsAccSummonShopItem { get { return summon_ShopScript != null && (summon_ShopScript.GoodsType == GDE_ShopGoodsType.GachaAccessory || summon_ShopScript.GoodsType == GDE_ShopGoodsType.AccessorySelect); } }

    public GDS_ClientDefine.GDS_Shop summon_ShopScript;
    public ItemInfo summon_Iteminfo;
}

public class TempleMgr_Accessory
{
    public AccessoryData GetTempleAccessoryData;

    private GDS_ClientDefine.GDS_Accessory _summonAccessoryData;
    public GDS_ClientDefine.GDS_Accessory SummonAccessoryData { get { return _summonAccessoryData; } }
    public int selectAccessoryGrade { get; set; }

    /// <summary>
    /// Resets only the chosen grade; GetTempleAccessoryData and the summoned accessory data are
    /// left as they are.
    /// </summary>
    public void ClearSummonData()
    {
        if (selectAccessoryGrade != 0)
            selectAccessoryGrade = 0;
    }
}

public class TempleMgr_Actor
{
    public ActorData GetTempleActorData;

    private GDS_ClientDefine.GDS_Actor _summonActorData;
    public GDS_ClientDefine.GDS_Actor SummonActorData { get { return _summonActorData; } }
    public int selectActorGrade { get; set; }                // 영웅소환 등급
    public bool isSummonActor { get { return !(null == _summonActorData); } }   // 소환된 액터가 있는지 체크

    /// <summary>
    /// As in the accessory version, only the grade returns to 0 and the actor fields are untouched.
    /// </summary>
    public void ClearSummonData()
    {
        if (selectActorGrade != 0)
            selectActorGrade = 0;
    }
}

public partial class TotalAbility
{
    /// <summary>
    /// Set by Apply and read by GetAllBaseAbil and by the rune, accessory and trans steps; Clear
    /// sets it back to null.
    /// </summary>
    private GDS_ClientDefine.GDS_Actor _actorScript = null;

    /// <summary>
    /// Grand total per ability type. IncreaseAbility, DecreaseAbility and ForceSetAbility change
    /// this and the per-source dictionary by the same amount, and Clear zeros both, so these
    /// methods keep the total equal to the sum over all sources.
    /// </summary>
    public Dictionary<GDE_AbilityType, float> total_ability { get; private set; } = null;

    private RuneSetInfo _rune_set_info = new RuneSetInfo();
    public RuneSetInfo runeSetInfo => _rune_set_info;

    private AccessorySetInfo _accessory_set_info = new AccessorySetInfo();
    public AccessorySetInfo accessorySetInfo => _accessory_set_info;

    /// <summary>
    /// One dictionary per AbilityFromType, indexed by (int)fromType; the count 18 is repeated in
    /// the constructor and in Clear, and every source value passed in must be below it.
    /// </summary>
    private Dictionary<GDE_AbilityType, float>[] _ability_by_fromType = new Dictionary<GDE_AbilityType, float>[18];

    public TotalAbility()
    {
        total_ability = new Dictionary<GDE_AbilityType, float>();
        // Every type from AddAttackPower up to End is prefilled with 0, so later += and indexer
        // reads find their keys.
        AwakeAbilityAt(total_ability);

        for (int i = 0; i < 18; i++)
        {
            _ability_by_fromType[i] = new Dictionary<GDE_AbilityType, float>();
            AwakeAbilityAt(_ability_by_fromType[i]);
        }
    }

    /// <summary>
    /// Clearing first is required because Add throws on a key that already exists.
    /// </summary>
    private void AwakeAbilityAt(Dictionary<GDE_AbilityType, float> abilDic)
    {
        abilDic.Clear();

        for (GDE_AbilityType abilityType = GDE_AbilityType.AddAttackPower; abilityType < GDE_AbilityType.End; ++abilityType)
            abilDic.Add(abilityType, 0f);
    }

    /// <summary>
    /// Zeros values in place instead of reallocating, so every key stays present.
    /// </summary>
    public void Clear()
    {
        _actorScript = null;
        ClearAbilityAt(total_ability);

        for (int i = 0; i < 18; i++)
            ClearAbilityAt(_ability_by_fromType[i]);
    }

    private void ClearAbilityAt(Dictionary<GDE_AbilityType, float> abilDic)
    {
        for (GDE_AbilityType abilityType = GDE_AbilityType.AddAttackPower; abilityType < GDE_AbilityType.End; ++abilityType)
            abilDic[abilityType] = 0f;
    }

    /// <summary>
    /// Types outside the open range from None to End return 0 instead of being looked up.
    /// </summary>
    public float GetAbil(GDE_AbilityType eAbilType)
    {
        if (eAbilType > GDE_AbilityType.None && eAbilType < GDE_AbilityType.End)
            return total_ability[eAbilType];
        
        return 0f;
    }

    /// <summary>
    /// Helper_Ability picks the all-base ability type that matches the actor's element, and its
    /// total is returned; the result is 0 when there is no actor or the type is out of range.
    /// </summary>
    public float GetAllBaseAbil()
    {
        if (_actorScript != null)
        {
            GDE_AbilityType ablilType = Helper_Ability.ConvertActorElementTypeToAllBaseAbilityType(_actorScript.ElementType);
            
            if (ablilType > GDE_AbilityType.None && ablilType < GDE_AbilityType.End)
                return this.GetAbil(ablilType);
        }

        return 0f;
    }

    /// <summary>
    /// Full recompute: Clear drops every earlier contribution, then each source is added again.
    /// _actorScript is assigned first because the rune, accessory and trans steps read it. With a
    /// null actor every value stays 0, and the rune and accessory set infos keep their earlier
    /// contents because their Clear calls are never reached.
    /// </summary>
    public void Apply(GDS_ClientDefine.GDS_Actor _actor_script, int _level, AwakeInfo[] _awake_abil_array,
                      RuneAbilityInfo[] _equip_rune_abil_array, AccessoryAbilityInfo[] _equip_accessory_abil_array, 
                      int _trans_count, float _infield_ratio_attack_power, float _infield_ratio_magic_power, 
                      float _infield_ratio_max_hp, float _infield_ratio_energy_regen, 
                      float _infield_ratio_defense, float _infield_ratio_resist)
    {
        Clear();

        if (_actor_script != null)
        {
            _actorScript = _actor_script;
            MakeAbility_Rune(_equip_rune_abil_array);
            MakeAbility_Accessory(_equip_accessory_abil_array);
            MakeAbility_PassiveSkill(_actor_script, _level);
            MakeAbility_Awake(_awake_abil_array);
            MakeAbility_Trans(_trans_count);

            // In-field ratios are recorded under the InField source, so ForceSetAbility with
            // InField can later replace them without touching other sources.
            IncreaseAbility(AbilityFromType.InField, GDE_AbilityType.RatioAttackPower, _infield_ratio_attack_power);
            IncreaseAbility(AbilityFromType.InField, GDE_AbilityType.RatioMagicPower, _infield_ratio_magic_power);
            IncreaseAbility(AbilityFromType.InField, GDE_AbilityType.RatioMaxHP, _infield_ratio_max_hp);
            IncreaseAbility(AbilityFromType.InField, GDE_AbilityType.RatioEnergyRegen, _infield_ratio_energy_regen);
            IncreaseAbility(AbilityFromType.InField, GDE_AbilityType.RatioDefense, _infield_ratio_defense);
            IncreaseAbility(AbilityFromType.InField, GDE_AbilityType.RatioResist, _infield_ratio_resist);
        }
    }

    /// <summary>
    /// An invalid type is skipped for both dictionaries at once, so the total and the source stay
    /// in step.
    /// </summary>
    public void IncreaseAbility(AbilityFromType fromType, GDE_AbilityType abilType, float abilValue)
    {
        if (Helper_Ability.IsValidAbilityType(abilType))
        {
            total_ability[abilType] += abilValue;
            _ability_by_fromType[(int)fromType][abilType] += abilValue;
        }
    }

    public void DecreaseAbility(AbilityFromType fromType, GDE_AbilityType abilType, float abilValue)
    {
        if (Helper_Ability.IsValidAbilityType(abilType))
        {
            total_ability[abilType] -= abilValue;
            _ability_by_fromType[(int)fromType][abilType] -= abilValue;
        }
    }

    /// <summary>
    /// Replaces one source's value while keeping the total consistent: with a source value of 5, a
    /// total of 12 and a new value of 8, the total becomes 12 - 5 + 8 = 15 and the source becomes
    /// 8.
    /// </summary>
    public void ForceSetAbility(AbilityFromType fromType, GDE_AbilityType abilType, float newAbilValue)
    {
        if (Helper_Ability.IsValidAbilityType(abilType))
        {
            float oldAbilValue = _ability_by_fromType[(int)fromType][abilType];

            total_ability[abilType] -= oldAbilValue;
            total_ability[abilType] += newAbilValue;
            _ability_by_fromType[(int)fromType][abilType] = newAbilValue;
        }
    }

    /// <summary>
    /// The set info is cleared even when no runes are given, so set bonuses from an earlier Apply
    /// don't carry over. Base abilities, set abilities and the single full-set ability all go under
    /// PassiveRune_Self.
    /// </summary>
    private void MakeAbility_Rune(RuneAbilityInfo[] _equip_rune_abil_array)
    {
        if (_rune_set_info != null)
        {
            _rune_set_info.Clear();

            if (_equip_rune_abil_array != null)
            {
                _rune_set_info.Apply(_actorScript, _equip_rune_abil_array);
                ApplyRuneAbilities(_rune_set_info.baseAbilList);
                ApplyRuneAbilities(_rune_set_info.runeSetAbilList);
                ApplyRuneAbility(_rune_set_info.fullSetAbil);
            }
        }
    }

    /// <summary>
    /// Same pattern as runes, with the base and set lists going under PassiveAccessory_Self; there
    /// is no full-set ability here.
    /// </summary>
    private void MakeAbility_Accessory(AccessoryAbilityInfo[] _equip_accessory_abil_array)
    {
        if (_accessory_set_info != null)
        {
            _accessory_set_info.Clear();

            if (_equip_accessory_abil_array != null)
            {
                _accessory_set_info.Apply(_actorScript, _equip_accessory_abil_array);
                ApplyAccessoryAbilities(_accessory_set_info.baseAbilList);
                ApplyAccessoryAbilities(_accessory_set_info.AccessorySetAbilList);
            }
        }
    }

    /// <summary>
    /// The list is read through Count directly, so it must not be null.
    /// </summary>
    private void ApplyRuneAbilities(List<Ability> _abil_list)
    {
        int count = _abil_list.Count;

        for (int i = 0; i < count; i++)
            ApplyRuneAbility(_abil_list[i]);
    }

    private void ApplyRuneAbility(Ability ability)
    {
        if (Helper_Ability.IsValidAbilityType(ability.eAbilType))
            IncreaseAbility(AbilityFromType.PassiveRune_Self, ability.eAbilType, ability.fAbilValue);
    }

    private void ApplyAccessoryAbilities(List<Ability> _abil_list)
    {
        int count = _abil_list.Count;

        for (int i = 0; i < count; i++)
            ApplyAccessoryAbility(_abil_list[i]);
    }

    private void ApplyAccessoryAbility(Ability ability)
    {
        if (Helper_Ability.IsValidAbilityType(ability.eAbilType))
            IncreaseAbility(AbilityFromType.PassiveAccessory_Self, ability.eAbilType, ability.fAbilValue);
    }

    /// <summary>
    /// Skill slots open by grade: Skill1 always counts, and Skill2 through Skill5 need grades 2 to
    /// 5, so a grade-3 actor contributes Skills 1 to 3.
    /// </summary>
    private void MakeAbility_PassiveSkill(GDS_ClientDefine.GDS_Actor _actor_script, int _level)
    {
        ApplyPassiveSkillAbility(_actor_script.Skill1);

        if (_actor_script.Grade >= 2)
            ApplyPassiveSkillAbility(_actor_script.Skill2);

        if (_actor_script.Grade >= 3)
            ApplyPassiveSkillAbility(_actor_script.Skill3);

        if (_actor_script.Grade >= 4)
            ApplyPassiveSkillAbility(_actor_script.Skill4);

        if (_actor_script.Grade >= 5)
            ApplyPassiveSkillAbility(_actor_script.Skill5);
    }

    /// <summary>
    /// The skill of every entry is applied; the entries themselves must be non-null, while a null
    /// skill is skipped inside ApplyAwakeSkillAbility.
    /// </summary>
    private void MakeAbility_Awake(AwakeInfo[] _awake_abil_array)
    {
        if (_awake_abil_array != null)
        {
            int count = _awake_abil_array.Length;

            for (int i = 0; i < count; i++)
                ApplyAwakeSkillAbility(_awake_abil_array[i].skill);
        }
    }

    /// <summary>
    /// Only passive skills aimed at no target or at friends count; each of the two ability pairs is
    /// added under PassiveAwake_Self when AbilityFinder accepts it.
    /// </summary>
    private void ApplyAwakeSkillAbility(GDS_ClientDefine.GDS_Skill skill)
    {
        if (skill != null)
        {
            if (skill.SkillType == GDE_SkillType.Passive)
            {
                if (skill.TargetType == GDE_TargetType.None || skill.TargetType == GDE_TargetType.Friend)
                {
                    if (AbilityFinder.IsValidAbil(skill.PassiveAbilityType1, skill.PassiveAbility1))
                        IncreaseAbility(AbilityFromType.PassiveAwake_Self, skill.PassiveAbilityType1, skill.PassiveAbility1);

                    if (AbilityFinder.IsValidAbil(skill.PassiveAbilityType2, skill.PassiveAbility2))
                        IncreaseAbility(AbilityFromType.PassiveAwake_Self, skill.PassiveAbilityType2, skill.PassiveAbility2);
                }
            }
        }
    }

    /// <summary>
    /// A passive skill of the actor's own skill slots adds its abilities under the skill source.
    /// </summary>
    private void ApplyPassiveSkillAbility(int _skill_id)
    {
        // Non-passive skills, and skills targeting anything other than None or Friend, add
        // nothing.
        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id);
        if (skill != null && skill.SkillType == GDE_SkillType.Passive)
        {
            if (skill.TargetType == GDE_TargetType.None || skill.TargetType == GDE_TargetType.Friend)
            {
                if (AbilityFinder.IsValidAbil(skill.PassiveAbilityType1, skill.PassiveAbility1))
                    IncreaseAbility(AbilityFromType.PassiveSkill_Self, skill.PassiveAbilityType1, skill.PassiveAbility1);

                if (AbilityFinder.IsValidAbil(skill.PassiveAbilityType2, skill.PassiveAbility2))
                    IncreaseAbility(AbilityFromType.PassiveSkill_Self, skill.PassiveAbilityType2, skill.PassiveAbility2);
            }
        }
    }

    /// <summary>
    /// The transcendence skill of the current count adds its abilities under the trans source.
    /// </summary>
    private void MakeAbility_Trans(int _trans_count)
    {
        // Unlike the skill and awake paths, no target-type filter applies here; any passive trans
        // skill adds both of its valid pairs under Trans.
        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(Helper_Actor.GetTransSkillID(_actorScript, _trans_count));
        if (skill != null && skill.SkillType == GDE_SkillType.Passive)
        {
            if (AbilityFinder.IsValidAbil(skill.PassiveAbilityType1, skill.PassiveAbility1))
                IncreaseAbility(AbilityFromType.Trans, skill.PassiveAbilityType1, skill.PassiveAbility1);

            if (AbilityFinder.IsValidAbil(skill.PassiveAbilityType2, skill.PassiveAbility2))
                IncreaseAbility(AbilityFromType.Trans, skill.PassiveAbilityType2, skill.PassiveAbility2);
        }
    }
}

/// <summary>
/// Shows or hides one object whenever the option event fires. Subscribing in Awake and
/// unsubscribing in OnDestroy keeps the static event from calling into a destroyed component.
/// </summary>
public class BattleThridThon : MonoBehaviour
{
    public GameObject _objThridThon;

    void Awake()
    {
        ActorGameOption.eventChangeOnThridThon += OnChangeThridThon;
    }

    void OnDestroy()
    {
        ActorGameOption.eventChangeOnThridThon -= OnChangeThridThon;
    }

    void OnChangeThridThon(bool IsOk)
    {
        // An unassigned object turns the event into a no-op.
        if (null != _objThridThon)
        {
            _objThridThon.SetActive(IsOk);
        }
    }
}

/// <summary>
/// Plain data holder with no logic of its own.
/// </summary>
public class EventShopItemInfo
{
    public int id;
    public bool isBuy;               //구성품 중 하나라도 팔렸을 경우
    public DateTime buyDate;     //구성품 중 가장 최근 구매 날짜
    public GDS_ClientDefine.GDS_Shop script;
}
