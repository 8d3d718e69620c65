/*
 * Holds one hero's client-side state: identity and script link, level and exp with a snapshot of
 * the previous values, transcendence, awakening, leader skill, combat power and team membership.
 * Its rune, accessory and awakening inventories feed ChangeAbility, which recomputes combatPower;
 * the level and awaken-level setters, the awake-skill methods and equip or unequip call it before
 * raising their static event, so listeners read the new power. InitData or ChangeActorGrade must
 * supply a script before the exp and level methods run, since those read the script's exp table.
 */
using UnityEngine;
using System;
using ProtoDefine.GameProtocol;
using GDS_ClientDefine;

public class ActorData {
    //- member field.
    private ActorRuneInven      _rune_inven     = null;
    private ActorAccessoryInven _accessoryInven = null;
    private AwakeInven          _awake_inven    = new AwakeInven();

    private GDS_Actor           _actorScript    = null;

    private ulong   _actorSerialID      = 0;
    private ulong   _guildactorSerialID = 0;
    private ulong   _guildMemberSerialID = 0;
    private int     _combatPower        = 1;
    private int     _actorLevel         = 1;
    private int     _beforeLevel        = 0;
    private int     _transCount         = 0;

    private int     _awakenLevel        = 0;
    private int     _awakenPoint        = 0;
    private int     _leaderSkill        = 0;
    private int     _transSkill         = 0;

    private int     _actorExp           = 1;
    private int     _actorMaxExp        = 1;
    private int     _actorMinExp        = 0;
    private int     _actorLimitExp      = 1;
    private int     _beforeExp          = 0;
    private int     _beforeMinExp       = 0;
    private int     _beforeMaxExp       = 0;
    private bool     _IsTeamLeader       = false;

    //- public field.
	public static event Action<ActorData, int, int> eventChangedExp         = null;
    public static event Action<ActorData, int, int> eventChangedLevel       = null;
    public static event Action<ActorData, int, int> eventChangedAwakeLevel  = null;
    public static event Action<ActorData, int, int> eventChangedAwakePoint  = null;
    public static event Action<ActorData>           eventResetAwakeSkill    = null;
    public static event Action<ActorData, int, AwakeInfo> eventChangedAwakeSkill = null;
    public static event Action eventChangedLeaderSkill = null;
    
    //- accessor property.
    public ActorRuneInven RuneInven { get { return _rune_inven; } }
    public ActorAccessoryInven AccessoryInven { get { return _accessoryInven; } }
    public AwakeInven awakeInven { get { return _awake_inven; } }

    //- method.
    public ActorData() {
        // Both inventories get this hero as owner; the accessory inventory also hooks
        // AccessoryDataMgr's static events here.
        _rune_inven     = new ActorRuneInven(this);
        _accessoryInven = new ActorAccessoryInven(this);
    }

    //- destructable.
    ~ActorData() {
        _rune_inven     = null;
        _accessoryInven = null;
    }
	
    //- property.
    public ulong actorSerialID      { get { return _actorSerialID; } }
    public int   actorID            { get { return (_actorScript != null) ? _actorScript.ID : 0; } }
    public string actorName         { get { return (_actorScript != null) ? _actorScript.InName : string.Empty; } }
    public int   actorGrade         { get { return (_actorScript != null) ? _actorScript.Grade : 0; } }
    public GDE_ActorClass   actorClass      { get { return (_actorScript != null) ? _actorScript.ClassType : GDE_ActorClass.None; } }
    public GDE_ActorElement actorElement    { get { return (_actorScript != null) ? _actorScript.ElementType : GDE_ActorElement.None; } }
    public int   combatPower        { get { return _combatPower; } }
    public ulong guildActorSerialID { get { return _guildactorSerialID; } }
    public ulong guildMemberSerialID { get { return _guildMemberSerialID; } }
    
    // level.
    public int   actorMaxLevel      { get { return Helper_Actor.GetActorMaxLevel(_actorScript, _transCount); } }

    /// <summary>
    /// Only a real change acts: the old value is kept for the event, combat power is recomputed
    /// with the new level, then eventChangedLevel fires with before and after.
    /// </summary>
    public int   actorLevel         { 
        get { 
            return _actorLevel; 
        } 
        set {
            if (_actorLevel != value) {
                int before          = _actorLevel;
                _actorLevel         = value;

                // change ability.
                ChangeAbility();

                // event.
                if (eventChangedLevel != null)
                    eventChangedLevel(this, before, _actorLevel);
            }
        }
    }
    public int   beforeLevel        { get { return _beforeLevel; } }

    //trans
    public bool     isTransMaxCount { get { return GameDB.MaxTranscendenceCount <= _transCount; } }
    public bool     isLeaderSkill   { get { return (0 < _leaderSkill); } }
    /// <summary>
    /// Setting it does not recompute combatPower, even though transLevel and transCount feed
    /// ChangeAbility; a later path such as ChangeCombatPower picks the change up.
    /// </summary>
    public int      transCount      { 
        get { 
            return _transCount;
        } set {
            if (_transCount != value) {
                _transCount = value;
            }
        }
    }
    public int      transLevel      { 
        get { 
            // Derived from transCount and the current level through Helper_Actor on every read.
            return Helper_Actor.GetTransLevel(_transCount, _actorLevel); 
        } 
    }

    //awake
    public int      awakenLevel     { 
        get { 
            return _awakenLevel; 
        } 
        // Same pattern as actorLevel: act on change only, recompute power, then raise
        // eventChangedAwakeLevel.
        set {
            if (_awakenLevel != value) {
                int before      = _awakenLevel;
                _awakenLevel    = value;

                // change ability.
                ChangeAbility();

                // event.
                if (eventChangedAwakeLevel != null)
                    eventChangedAwakeLevel(this, before, _awakenLevel);
            }
        }
    }
    public int      awakenPoint     {
        get { 
            return _awakenPoint; 
        } 
        set {
            // Points raise eventChangedAwakePoint but do not touch combat power.
            if (_awakenPoint != value) {
                int before      = _awakenPoint;
                _awakenPoint    = value;

                // event.
                if (eventChangedAwakePoint != null)
                    eventChangedAwakePoint(this, before, _awakenPoint);
            }
        }
    }

    public int  leaderSkill { 
        get { 
            return _leaderSkill;
        } 
        set {
            // Zero is ignored, so this setter can never clear the skill; Clear, InitData and
            // ChangeActorGrade write the field directly. Any other value, even the current one, is
            // stored and raises eventChangedLeaderSkill.
            if(0 != value) {
                _leaderSkill         = value;
                if(null != eventChangedLeaderSkill) {
                    eventChangedLeaderSkill();
                }
            }
        }
    }

    public bool IsTransSkill         { get { return (0 < _transSkill); } }
    public int  transSkill           { 
        get { 
            return _transSkill; 
        } 
        set {
            // Zero is ignored here too, so IsTransSkill cannot be turned off through this setter.
            if(0 != value) {
                _transSkill         = value;
            }
        }
    }
    /// <summary>
    /// Capped at the max: level 29 of 30 gives 30, and 30 of 30 stays 30.
    /// </summary>
    public int actorNextLevel { get { return (_actorLevel < actorMaxLevel) ? (_actorLevel + 1) : actorMaxLevel; } }
    
    //exp.
    public int   actorExp           { get { return _actorExp; } }
    /// <summary>
    /// Copies current level and exp bounds into the before fields; ChangeExp calls it first so old
    /// and new values can be shown side by side.
    /// </summary>
    public void SetBeforData()
    {
        _beforeLevel    = _actorLevel;
        _beforeExp      = _actorExp;
        _beforeMinExp   = _actorMinExp;
        _beforeMaxExp   = _actorMaxExp;
    }
    public int   beforeExp          { get { return _beforeExp; } }
    public int   actorMinExp        { get { return _actorMinExp; } }
    public int   beforeMinExp       { get { return _beforeMinExp; } }
    public int   actorMaxExp        { get { return _actorMaxExp; } }
    public int   beforeMaxExp       { get { return _beforeMaxExp; } }

    // get combine exp.
    public int  GetCombineExp(ActorData _main_data = null) {
        // With a main hero the helper computes the value from both heroes; without one, the
        // script's flat CombineExp is used, which needs actorScript to be set.
        if (_main_data != null)
            return Helper_Actor.GetActorCombineExp(_main_data, this);

        return actorScript.CombineExp;
    }
    
    //extra.
    public int actorBundleID        { get { return (_actorScript != null) ? (int)(_actorScript.ID * 0.1f) : 0; } }
    public bool isCurBattleTeamMember {
        get {
            if (_regTeamGroupData != null)
                return _regTeamGroupData.IsCurTeamMember ();

            return false;
        }
    }
    /// <summary>
    /// True if the hero is in the normal team or any of the five defense team types checked by
    /// isDefenseMember.
    /// </summary>
    public bool isBattleTeamMember  { get { return (isTeamMember || isDefenseMember); } }
    public bool isTeamMember        { get { return IsTeamMember(BattleTeamType.Normal); } }
    public bool isDefenseMember     { get { return (IsTeamMember(BattleTeamType.TeamArenaDefense) || IsTeamMember(BattleTeamType.SingleArenaDefense) || IsTeamMember(BattleTeamType.GuildSiegeDefense) || IsTeamMember(BattleTeamType.SingleArenaMinorDefense)  || IsTeamMember(BattleTeamType.WorldTeamArenaDefense)); } }
    /// <summary>
    /// True when the hero sits in any of these seven team types.
    /// </summary>
    public bool isNotTeamMember     { get { return (IsTeamMember(BattleTeamType.Expedition) || IsTeamMember(BattleTeamType.TeamArena) || IsTeamMember(BattleTeamType.SingleArena) || IsTeamMember(BattleTeamType.GuildSiege) || IsTeamMember(BattleTeamType.GuildRaid) || IsTeamMember(BattleTeamType.SingleArenaMinor) || IsTeamMember(BattleTeamType.WorldTeamArena)); } }
    public bool isExploreTeamMember { get; set; }
    
    //awake.
    public bool     isAwakeMaxLevel {
        get {
            // Awakening counts as maxed at level 5 or above.
            return (5 <= _awakenLevel);
        }
    }

    //- extra search info.
    public bool isMaxLevel {
        get {
            // Exact equality with actorMaxLevel.
            return (_actorLevel == actorMaxLevel) ? true : false;
        }
    }

    public bool IsLockActor { get; set; }

    public bool IsTeamLeader { get { return _IsTeamLeader; } set { _IsTeamLeader = value; } }
    
    /// <summary>
    /// -1 when the hero has no team record.
    /// </summary>
    public int SlotIndex {
        get {
            if (_regTeamGroupData != null)
                return _regTeamGroupData.GetCurSlotIndex();
            
            return -1;
        }
    }
    
    //- script links.
    public GDS_Actor actorScript { get { return _actorScript; } }

    //- public method.

    //-----------------------------------------------------------------------
    // initialize.
    //-----------------------------------------------------------------------
    public bool LobbyLookEqual(ActorData that){
        // Equality for lobby display only: serial, script reference, awaken level and point,
        // level, grade, exp and leader skill; equipment, transcendence and combat power are not
        // compared.
        if(null == that) return false;
        if(_actorSerialID != that._actorSerialID) return false;
        if(_actorScript != that._actorScript) return false;
        if(_awakenLevel != that._awakenLevel) return false;
        if(_awakenPoint != that._awakenPoint) return false;
        if(actorLevel != that.actorLevel) return false;
        if(actorGrade != that.actorGrade) return false;
        if(actorExp != that.actorExp) return false;
        if(_leaderSkill != that.leaderSkill) return false;
        return true;
    }
    /// <summary>
    /// Resets identity, the before snapshot, awakening, lock and team-leader state; the inventories
    /// are emptied in place rather than replaced.
    /// </summary>
    public void Clear() {
        _actorSerialID          = 0;
        _actorScript            = null;
        _actorLimitExp          = 0;

        _beforeExp              = 0;
        _beforeLevel            = 0;
        _beforeMinExp           = 0;
        _beforeMaxExp           = 0;

        _awakenLevel            = 0;
        _awakenPoint            = 0;
        _leaderSkill            = 0;
        IsLockActor             = false;

        _awake_inven.Init (0, null, null);
        _rune_inven.Init(null);
        // An empty list empties the slots; a new inventory would stay on the static events.
        _accessoryInven.Equip(new System.Collections.Generic.List<DefHeroDetail.Accessory>());

        _awake_inven.InitLeaderSkill(0);
        _IsTeamLeader = false;
        _combatPower = 0;
        _guildactorSerialID = 0;
    }

    /// <summary>
    /// Fills the hero from the server's data; level and its exp bounds follow from exp and the script.
    /// </summary>
    public void InitData(ulong _serial, GDS_Actor _script, int _exp, int _awaken_level, int _leader_skill, int _trans_count, bool _is_lock) {
        // Fields are written directly, bypassing the setters, so no change events fire during
        // init.
        _actorSerialID  = _serial;
        _actorScript    = _script;
        _actorExp       = _exp;
        _awakenLevel    = _awaken_level;
        _leaderSkill    = _leader_skill;
        _transCount     = _trans_count;
        IsLockActor     = _is_lock;

        // The level must come from the exp table before ChangeAbility, which reads _actorLevel.
        ChangeActorMaxLevel();

        ChangeAbility();
    }

    /// <summary>
    /// New total exp (after feeding): the level follows from the exp table up to the max level; the
    /// values before are kept for the result display.
    /// </summary>
    public void ChangeExp(int _exp) {
        // Snapshot first so the before fields hold the pre-change values.
        SetBeforData();

        int before      = _actorExp;
        _actorExp       = _exp;

        // FIndActorLevel also writes the new exp bounds into _actorMinExp and _actorMaxExp through
        // its out parameters.
        int level       = Helper_Actor.FIndActorLevel(_actorScript.ExpTable, _actorExp, out _actorMinExp, out _actorMaxExp);
        // Clamped at actorMaxLevel: if the table gives 32 and the max is 30, the level becomes 30.
        // Going through the property recomputes power and raises eventChangedLevel only if the
        // level actually moved, so that event fires before eventChangedExp.
        actorLevel      = (actorMaxLevel < level) ? actorMaxLevel : level;

        if (eventChangedExp != null)
            eventChangedExp(this, before, _actorExp);
    }

    public void ChangeActorGrade(GDS_Actor new_actor_script, int _leader_skill) {
        // A null script leaves everything unchanged. Otherwise exp restarts at 0 and the level is
        // read back from the new script's table; no events are raised.
        if (new_actor_script != null) {
            _actorScript    = new_actor_script;
            _leaderSkill    = _leader_skill;
            _actorExp       = 0;

            ChangeActorMaxLevel();

            ChangeAbility();
        }
    }

    public void ChangeActorMaxLevel() {
        // The limit comes from actorMaxLevel, which depends on the script and transCount, so both
        // must be set first. The before fields are then set equal to the current values, so no
        // change shows afterward.
        _actorLimitExp  = Helper_Actor.FindActorLimitExp(actorMaxLevel, _actorScript.ExpTable);
        _actorLevel     = Helper_Actor.FIndActorLevel(_actorScript.ExpTable, _actorExp, out _actorMinExp, out _actorMaxExp);

        _beforeLevel    = _actorLevel;
        _beforeExp      = _actorExp;
        _beforeMinExp   = _actorMinExp;
        _beforeMaxExp   = _actorMaxExp;
    }

    // awake.
    public void ResetAwakeSkill() {
        // Clears the awakening slots, recomputes power, then notifies.
        _awake_inven.Clear();
        ChangeAbility();

        if (eventResetAwakeSkill != null)
            eventResetAwakeSkill(this);
    }

    public void SetAwakeSkill(int slotIndex, int awakeSkillID, int _skill_grade) {
        // Power and the event follow only when the inventory accepts the skill; the event carries
        // the slot's new contents.
        if (_awake_inven.SetAwakeSkill(slotIndex, awakeSkillID, _skill_grade)) {
            ChangeAbility();

            if (eventChangedAwakeSkill != null)
                eventChangedAwakeSkill(this, slotIndex, _awake_inven.awakeSlots[slotIndex]);
        }
    }

    // rune & accessory inven.
    public bool Equip(RuneData runeData) {
        // Each equip or unequip recomputes power only when the inventory reports a change, and
        // returns that result.
        if (_rune_inven.Equip(runeData)) {
            ChangeAbility();
            
            return true;
        }
        return false;
    }

    public bool Equip(AccessoryData accessoryData) {
        if (_accessoryInven.Equip(accessoryData))
        {
            ChangeAbility();

            return true;
        }
        return false;
    }

    public bool Unequip(RuneData runeData) {
        if (_rune_inven.Unequip(runeData)) {
            ChangeAbility();

            return true;
        }
        return false;
    }

    public bool Unequip(AccessoryData accessoryData) {
        if (_accessoryInven.Unequip(accessoryData))
        {
            ChangeAbility();

            return true;
        }
        return false;
    }

    // extra.
    public void ChangeCombatPower() {
        // ChangeCombatPower and ReInitAbility both only rerun ChangeAbility.
        ChangeAbility();
    }

    public void ReInitAbility() {
        ChangeAbility();
    }
    
    // private method.
    private void ChangeAbility() {
        // Power from the script, level, trans level and count, and the awakening, rune and
        // accessory slots; the float result is truncated to int.
        _combatPower = (int)GameCalculation.GetCombatPower(_actorScript, _actorLevel, transLevel, transCount, 
                                                           _awake_inven.awakeSlots, 
                                                           _rune_inven.EquipSlots,
                                                           _accessoryInven.EquipSlots,
                                                           0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Null until the first RegisteTeamMember and again after the hero leaves its last team; the
    /// team queries treat null as no membership.
    /// </summary>
    public  RegTeamGroupData _regTeamGroupData = null;

    public void UnregisteTeamMember (BattleTeamType _team_type, int _team_index)
    {
        // Frees only the given team slot; when the hero is in no team afterwards, the record is
        // released and dropped.
        if (_regTeamGroupData != null) 
        {
            // 팀에서 빼준다.
            if (_regTeamGroupData.IsTeamMember (_team_type, _team_index)) 
            {
                _regTeamGroupData.FreeSlotIndex (_team_type, _team_index);

                if (!_regTeamGroupData.IsTeamMember ()) 
                {
                    _regTeamGroupData.Release ();
                    _regTeamGroupData = null;
                }
            }
        }
    }

    // 팀에 등록한다 : 처음 등록될 때 팀 기록을 만든다.
    public void RegisteTeamMember (BattleTeamType _team_type, int _team_index, int _slot_index)
    {
        if (_regTeamGroupData == null)
            _regTeamGroupData = new RegTeamGroupData();

        SetTeamMember(_team_type, _team_index, _slot_index);
    }

    // 팀에 속하게 한다.
    public void SetTeamMember (BattleTeamType _team_type, int _team_index, int _slot_index)
    {
        // Does nothing without a record, so RegisteTeamMember must have created one first.
        if (_regTeamGroupData != null)
            _regTeamGroupData.SetSlotIndex (_team_type, _team_index, _slot_index);
    }

    // 팀에 속해 있나.
    public bool IsTeamMember (BattleTeamType _team_type)
    {
        // Without a record the hero is in no team.
        if (_regTeamGroupData != null)
            return _regTeamGroupData.IsTeamMember (_team_type);

        return false;
    }

    // 팀에 속해 있나.
    public bool IsTeamMember (BattleTeamType _team_type, int _team_index)
    {
        if (_regTeamGroupData != null)
            return _regTeamGroupData.IsTeamMember (_team_type, _team_index);

        return false;
    }
}
