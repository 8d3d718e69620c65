/*
 * Shows two leader skill slots for the current battle team, one from a melee member and one from a
 * ranged member. Init reads the team from BattleTeamMgr, scans its slots in order for the first
 * member of each kind that has a leader skill, and fills each slot from the skill data sheet. It
 * runs on enable and again on every team member, team index or redeploy event while enabled.
 */
using ProtoBuf;
using ProtoDefine;
using UnityEngine;

public partial class CombatLeaderSkillBonus : MonoBehaviour
{
	public LobbyLederSkillSlot melleLeaderSkillSlot;
	public LobbyLederSkillSlot rangeLeaderSkillSlot;

	public SpriteList LeaderSkillAreaSpriteList;

	/// <summary>
	/// Team read by the latest Init; FindLeaderSkill scans it.
	/// </summary>
	BattleTeam _team;


	#region Function - Event Messages
	void OnEnable()
	{
		Init();
		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
		BattleTeamMgr.eventReloadDeployTeam += OnReloadDeployTeam;
	}

	void OnDisable()
	{
		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
		BattleTeamMgr.eventReloadDeployTeam -= OnReloadDeployTeam;
	}
	#endregion Function - Event Messages

	void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		this.Init();
	}

	void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _index = 0)
	{
		this.Init();
	}

	void OnReloadDeployTeam()
	{
		Init();
	}

	/// <summary>
	/// The leader skills leading the current team: the first melee and the first ranged member with
	/// one.
	/// </summary>
	public void Init()
	{
		_team = BattleTeamMgr.GetCurrentBattleTeam();

		SetLeaderSkill(melleLeaderSkillSlot, FindLeaderSkill(true));
		SetLeaderSkill(rangeLeaderSkillSlot, FindLeaderSkill(false));
	}

	ActorData FindLeaderSkill(bool _is_melee)
	{
		if (_team == null)
			return null;

		for (int i = 0, count = _team.GetSlotMaxCount(); i < count; ++i)
		{
			ActorData member = _team.GetMember(i);
			// Only a positive leaderSkill counts, and the member's class decides which of the two
			// slots it can lead.
			if (member != null && 0 < member.leaderSkill && Helper_Actor.IsMeleeClass(member.actorClass) == _is_melee)
				return member;
		}
		return null;
	}

	void SetLeaderSkill(LobbyLederSkillSlot _slot, ActorData _leader)
	{
		if (null == _slot)
			return;

		GDS_ClientDefine.GDS_Skill skill = (_leader != null) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_leader.leaderSkill) : null;
		// With no leader, or no sheet row for its skill, the slot gets a null skill, the flag
		// false and grade 0.
		_slot.Init(skill, null != skill, (_leader != null) ? _leader.actorGrade : 0, true, true);
	}
}
