/*
 * Chooses which skill-slot group to show from the number of player actors and keeps the team
 * energy display in sync. The group at index (player count - 1) is used, so each entry in
 * skillSlotGroupList serves one team size. Init releases the previous group, builds the new one,
 * sets up the energy balls and subscribes to the stage's energy event. OnEnable and OnDisable
 * subscribe and unsubscribe around activation.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle Scene Script
/// - control skill slot groups
/// </summary>
public class BattleSkillSlotGroupController : MonoBehaviour
{
    public BattleEnergyBallUI energyBallUI;
    public List<BattleSkillSlotGroup> skillSlotGroupList;

    BattleStage _battleStage;
    /// <summary>
    /// A value of -1 means no group is shown. Otherwise it equals the player count minus 1 and also
    /// serves as the highest valid slot index.
    /// </summary>
    int _curGroupIndex = -1;

    public void Init(BattleStage _battle_stage)
    {
        // Release runs before the new stage is stored, so it unsubscribes from the old stage's
        // event.
        Release();
        _battleStage = _battle_stage;
        InitSkillSlot();
        InitTeamEnergyBall();
        RegisteEvent();
    }

    public void Release()
    {
        ReleaseSkillSlot();
        UnregisteEvent();
        _battleStage = null;
    }

    void OnEnable()
    {
        RegisteEvent();
        UpdateTeamEnergyBall();
    }

    void OnDisable()
    {
        UnregisteEvent();
    }

    void RegisteEvent()
    {
        if (null != _battleStage)
        {
            _battleStage.eventChangedTeamEnergy     += OnChangeTeamEnergy;
        }
    }

    void UnregisteEvent()
    {
        if (null != _battleStage)
        {
            _battleStage.eventChangedTeamEnergy     -= OnChangeTeamEnergy;
        }
    }

    /// <summary>
    /// Slot indexes 0 through _curGroupIndex rebind in place. A larger index for a friend actor
    /// rebuilds everything via Init, which picks the group for the larger team. Example: with 2
    /// players (group 1), index 2 for a joining friend triggers Init. With no group shown, every
    /// call runs Init.
    /// </summary>
    public void SetActorSkillSlot(int _slot_index, Actor _actor)
    {
        if (_curGroupIndex > -1)
        {
            int maxSlotCount = _curGroupIndex + 1;
            if (_slot_index > -1 && _slot_index < maxSlotCount)
            {
                skillSlotGroupList[_curGroupIndex].SetActor(_slot_index, _actor);
            }
            else if (_actor.isFriendActor)
            {
                Init(_battleStage);
            }
        }
        else
        {
            Init(_battleStage);
        }
    }

    void InitSkillSlot()
    {
        if (null != skillSlotGroupList && null != _battleStage)
        {
            List<Actor> playerActors = _battleStage.GetActorList(ActorType.Player);

            if (null != playerActors)
            {
                int groupCount = skillSlotGroupList.Count;

                // Example: 3 players give index 2, the third group. Zero players, or a count
                // beyond the list, end with -1.
                _curGroupIndex = playerActors.Count - 1;

                if (_curGroupIndex >= 0 && _curGroupIndex < groupCount)
                {
                    BattleSkillSlotGroup group = skillSlotGroupList[_curGroupIndex];

                    if (null != group)
                    {
                        group.Init(playerActors);
                        return;
                    }
                }
            }
        }

        _curGroupIndex = -1;
    }

    void ReleaseSkillSlot()
    {
        if (null != skillSlotGroupList)
        {
            int count = skillSlotGroupList.Count;
            if (_curGroupIndex > -1 && _curGroupIndex < count)
            {
                skillSlotGroupList[_curGroupIndex].Release();
                _curGroupIndex = -1;
            }
        }
    }

    void InitTeamEnergyBall()
    {
        if (null != energyBallUI)
        {
            // Sets up the energy balls at 0 against GameDB.TeamMaxEnergy and the active-skill
            // cost, then shows the stage's current energy.
            energyBallUI.Init(0.0f, GameDB.TeamMaxEnergy, GameDB.ActiveSkillEnergyCost);
            UpdateTeamEnergyBall();
        }
    }

    void UpdateTeamEnergyBall()
    {
        if (null != _battleStage && null != energyBallUI)
        {
            energyBallUI.SetEnergy(_battleStage.Player_Energy, false);
        }
    }

    /// <summary>
    /// Only Player energy changes are shown, and other actor types are ignored.
    /// </summary>
    void OnChangeTeamEnergy(ActorType actorType, float curr_energy)
    {
        if (ActorType.Player == actorType && null != energyBallUI)
        {
            energyBallUI.SetEnergy(curr_energy, false);
        }
    }
}
