/*
 * Holds a five-slot battle team and the position bonus that a full team earns. BattleTeamData
 * keeps the members as ActorData, with a parallel array of their serials; empty slots are null in
 * the list and ActorDataMgr.EmptyActorSerial in the array. Its Init, Clear and RemoveTeamMember
 * call BattleTeamAbility.SetMembers. That call clears the bonus and copies each member's actor
 * script. Only when all five slots are filled does it look up the position-bonus row matching the
 * team's melee and range counts and fill one ability per slot.
 */
using System.Collections.Generic;

using ProtoDefine.GameProtocol;


public partial class                            BattleTeamAbility
{
    private GDS_ClientDefine.GDS_PositionBonus  bonus_script = null;
    /// <summary>
    /// One script per team slot; a null entry marks an empty slot and blocks the bonus.
    /// </summary>
    private GDS_ClientDefine.GDS_Actor[]        actors = new GDS_ClientDefine.GDS_Actor[5];

    public Ability[]                            abilSlots = new Ability[5];

    #region Method
    public BattleTeamAbility()
    {
    }

    /// <summary>
    /// Resets all five slots and the bonus row, so a team that is not full ends up with no
    /// abilities.
    /// </summary>
    public void                                 Clear()
    {
        bonus_script = null;

        for(int i = 0; i < 5; ++i)
        {
            abilSlots[i].eAbilType = GDE_AbilityType.None;
            abilSlots[i].fAbilValue = 0.0f;

            actors[i] = null;
        }
    }

    /// <summary>
    /// An index outside 0..4 gives None and 0 rather than failing.
    /// </summary>
    public void                                 GetAbility(int index, ref GDE_AbilityType eAbilType, ref float fAbilValue)
    {
        eAbilType = GDE_AbilityType.None;
        fAbilValue = 0.0f;

        if((index >= 0) && (index < abilSlots.Length))
        {
            eAbilType = abilSlots[index].eAbilType;
            fAbilValue = abilSlots[index].fAbilValue;
        }
    }

    /// <summary>
    /// Returns the value of the first slot with that type, or 0 when no slot has it; values of the
    /// same type in other slots are not summed.
    /// </summary>
    public float                                GetAbility(GDE_AbilityType eAbilType)
    {
        for(int i = 0; i < 5; ++i)
        {
            if(abilSlots[i].eAbilType == eAbilType)
            {
                return abilSlots[i].fAbilValue;
            }
        }
        return 0.0f;
    }

    /// <summary>
    /// Slot i of the list fills slot i of the team; entries that are null or have no script stay
    /// empty.
    /// </summary>
    public void                                 SetMembers(List<ActorData> actorList)
    {
        Clear();

        if(null == actorList)
        {
            return;
        }

        int actorCnt = actorList.Count;
        for(int i = 0; i < actorCnt; ++i)
        {
            if((null != actorList[i]) && (null != actorList[i].actorScript))
            {
                actors[i] = actorList[i].actorScript;
            }
        }

        if(false == IsFullMembers())
        {
            return;
        }

        SetFullMemberBonusAbility();
    }

    /// <summary>
    /// A non-null actor is copied directly, so a null actorScript still leaves that slot null.
    /// </summary>
    public void                                 SetMembers(List<Actor> actorList)
    {
        Clear();

        if(null == actorList)
        {
            return;
        }

        int actorCnt = actorList.Count;
        for(int i = 0; i < actorCnt; ++i)
        {
            if(null != actorList[i])
            {
                actors[i] = actorList[i].actorScript;
            }
        }

        if(false == IsFullMembers())
        {
            return;
        }

        SetFullMemberBonusAbility();
    }

    /// <summary>
    /// Entries past the fifth are ignored.
    /// </summary>
    public void                                 SetMembers(ActorData[] _actor_array)
    {
        Clear();

        if(null == _actor_array)
        {
            return;
        }

        int actorMax = actors.Length;
        int actorCnt = _actor_array.Length;
        for(int i = 0; i < actorCnt; ++i)
        {
            if(actorMax <= i)
            {
                break;
            }

            if((null != _actor_array[i]) && (null != _actor_array[i].actorScript))
            {
                actors[i] = _actor_array[i].actorScript;
            }
        }

        if(false == IsFullMembers())
        {
            return;
        }

        SetFullMemberBonusAbility();
    }

    /// <summary>
    /// Ends with all slots empty and no bonus, exactly as Clear leaves them.
    /// </summary>
    public void                                 SetMembers(BattlePosition battlePosition)
    {
        Clear();
    }

    /// <summary>
    /// Invalid ability types and indexes outside the slots are skipped, leaving that slot as Clear
    /// left it.
    /// </summary>
    void                                        SetAbility(int index, GDE_AbilityType eAbilType, float fAbilValue)
    {
        if(Helper_Ability.IsValidAbilityType(eAbilType))
        {
            if((index >= 0) && (index < abilSlots.Length))
            {
                abilSlots[index] = new Ability(eAbilType, fAbilValue);
            }
        }
    }

    /// <summary>
    /// The bonus row is the one whose melee and range counts match the full team's; each of its
    /// five slots gives the ability of the same team position.
    /// </summary>
    void                                        SetFullMemberBonusAbility()
    {
        // Runs only after IsFullMembers, so every actors entry is non-null here. Example: three
        // melee heroes out of five give meleeCnt 3, and the row with MeleeCount 3 and RangeCount 2
        // is used.
        int meleeCnt = 0;
        for(int i = 0; i < actors.Length; ++i)
        {
            if(Helper_Actor.IsMeleeClass(actors[i].ClassType))
            {
                ++meleeCnt;
            }
        }

        // The first matching row in the sheet's order is taken. If no row matches, the abilities
        // stay as Clear left them and bonus_script stays null.
        foreach(GDS_ClientDefine.GDS_PositionBonus bonus in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_PositionBonusMgr>().DataList.Values)
        {
            if((bonus.MeleeCount == meleeCnt) && (bonus.RangeCount == actors.Length - meleeCnt))
            {
                bonus_script = bonus;
                SetAbility(0, bonus.Slot1AbilityType, bonus.Slot1Ability);
                SetAbility(1, bonus.Slot2AbilityType, bonus.Slot2Ability);
                SetAbility(2, bonus.Slot3AbilityType, bonus.Slot3Ability);
                SetAbility(3, bonus.Slot4AbilityType, bonus.Slot4Ability);
                SetAbility(4, bonus.Slot5AbilityType, bonus.Slot5Ability);
                return;
            }
        }
    }

    bool                                        IsFullMembers()
    {
        for(int i = 0; i < actors.Length; ++i)
        {
            if(null == actors[i])
            {
                return false;
            }
        }
        return true;
    }
    #endregion
}

public class                                    BattleTeamData
{
    public List<ActorData>                      actorList = new List<ActorData>();
    /// <summary>
    /// Parallel to actorList: slot i holds that member's actorSerialID or EmptyActorSerial.
    /// </summary>
    public ulong[]                              actor_serial_ids = new ulong[5];
    /// <summary>
    /// Scratch buffer shared by GetCurrentTempArray and GetClearedTempArray.
    /// </summary>
    ulong[]                                     actor_serial_ids_for_change_index = new ulong[5];

    private int                                 _teamIndex = 0;
    private BattleTeamAbility                   _teamAbility = new BattleTeamAbility();
    
#region Property
    public BattleTeamAbility                    teamAbility
    {
        get { return _teamAbility; }
    }

    public int                                  teamIndex
    {
        get { return _teamIndex; }
    }
#endregion

#region PUBLIC METHOD
    /// <summary>
    /// The five null slots are created only on the first call. Calling Init again keeps the
    /// members, changes only the team index, and then recomputes the bonus.
    /// </summary>
    public void                                 Init(int team_index)
    {
        this._teamIndex = team_index;
        if (actorList.Count == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                actorList.Add(null);
                this.actor_serial_ids[i] = ActorDataMgr.EmptyActorSerial;
            }
        }

        this._teamAbility.SetMembers(actorList);
    }

    /// <summary>
    /// Reads only the serial array, so the result follows the serials rather than actorList.
    /// </summary>
    public bool                                 IsEmptyTeamMember()
    {
        for (int i = 0; i < this.actor_serial_ids.Length; i++)
        {
            if (this.actor_serial_ids[i] != ActorDataMgr.EmptyActorSerial)
                return false;
        }

        return true;
    }

    /// <summary>
    /// The member is told its team and slot before it is stored; the serial array is then updated
    /// from the stored entry. Passing null empties the slot. An index at or beyond the list size
    /// changes nothing.
    /// </summary>
    void                                        SetTeamMember(int _team_index, int slot_index, ActorData actor_data)
    {
        if (slot_index < actorList.Count)
        {
            if (actor_data != null)
            {
                actor_data.RegisteTeamMember(BattleTeamType.Normal, _team_index, slot_index);
            }
            this.actorList[slot_index] = actor_data;

            this.actor_serial_ids[slot_index] = this.actorList[slot_index] == null ? ActorDataMgr.EmptyActorSerial : this.actorList[slot_index].actorSerialID;
        }
    }

    /// <summary>
    /// Empties the slots in place, keeping the list at five entries so slot indexes stay valid.
    /// </summary>
    public void                                 Clear()
    {
        int max = this.actorList.Count;

        if (max > 0) 
        {
            for (int i = 0; i < max; i++)
            {
                this.actorList[i] = null;
                this.actor_serial_ids[i] = ActorDataMgr.EmptyActorSerial;
            }
        }

        this._teamAbility.SetMembers(actorList);
    }

    /// <summary>
    /// Every slot holding this same object is emptied, and the bonus is recomputed after each one.
    /// </summary>
    public void                                 RemoveTeamMember(ActorData actorData)
    {
        if (actorData != null)
        {
            int max = actorList.Count;
            for (int i = 0; i < max; i++)
            {
                if (this.actorList[i] == actorData)
                {
                    this.actorList[i] = null;
                    this.actor_serial_ids[i] = ActorDataMgr.EmptyActorSerial;
                    this._teamAbility.SetMembers(actorList);
                }
            }
        }
    }

    public int                                  GetValidActorCount() 
    {
        int amount = 0;
        if (this.actorList != null)
        {
            for (int i = 0; i < actorList.Count; i++)
            {
                if (actorList[i] != null)
                    amount++;
            }
        }
        return amount;
    }

    public ActorData                            GetTeamMember(int slot_index)
    {
        if (slot_index < actorList.Count)
            return actorList[slot_index];
        return null;
    }

    public bool                                 IsTeamMember(ActorData actor_Data)
    {
        if (actor_Data != null)
        {
            var temp = actorList.Find( (ActorData data) => 
            { 
                return (actor_Data == data);
            });

            if (temp != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both methods write into and return the same array, so a caller's array is overwritten by the
    /// next call to either one.
    /// </summary>
    public ulong[]                              GetCurrentTempArray()
    {
        for (int i = 0; i < 5; i++)
        {
            actor_serial_ids_for_change_index[i] = actor_serial_ids[i];
        }

        return actor_serial_ids_for_change_index;
    }

    public ulong[]                              GetClearedTempArray()
    {
        for (int i = 0; i < 5; i++)
        {
            actor_serial_ids_for_change_index[i] = ActorDataMgr.EmptyActorSerial;
        }

        return actor_serial_ids_for_change_index;
    }

    /// <summary>
    /// Compares actorClass only; null slots are skipped.
    /// </summary>
    public bool                                 IsTeamMemberSameClass(GDE_ActorClass acotr_Class)
    {
        var findResult = actorList.Find( (data) => 
        { 
            return ((null != data) && (acotr_Class == data.actorClass));
        });

        if (findResult == null)
            return false;
        return true;
    }

    public bool                                 IsTeamMemberSameBundle(int bundleID)
    {
        var findResult = actorList.Find( (data) => 
        { 
            return ((null != data) && (bundleID == Helper_Actor.GetBundleID(data.actorScript.ID)));
        });

        if (findResult == null)
            return false;
        return true;
    }
    /// <summary>
    /// slot must lie inside actorList; an empty slot returns false.
    /// </summary>
    public bool IsTargetSlotSameBundle(int slot, int bundleID)
    {
        if (null == actorList[slot])
            return false;
        if (Helper_Actor.GetBundleID(actorList[slot].actorScript.ID) != bundleID)
            return false;

        return true;
    }

    /// <summary>
    /// Counts occupied slots, the same way GetValidActorCount does.
    /// </summary>
    public int                                  GetMemberCount()
    {
        int memberCnt = 0;

        int actorCnt = actorList.Count;
        if(actorCnt > 0)
        {
            for(int i = 0; i < actorCnt; ++i)
            {
                if(null != actorList[i])
                {
                    ++memberCnt;
                }
            }
        }

        return memberCnt;
    }
#endregion
}
