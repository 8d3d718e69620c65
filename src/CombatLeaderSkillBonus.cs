using ProtoBuf;
using ProtoDefine;
using UnityEngine;

public partial class CombatLeaderSkillBonus : MonoBehaviour
{
	public LobbyLederSkillSlot melleLeaderSkillSlot;
	public LobbyLederSkillSlot rangeLeaderSkillSlot;

	public SpriteList LeaderSkillAreaSpriteList;

	/// <summary>
	/// Team that the leader skill slots describe.
	/// </summary>
	BattleTeam _team;


	#region Function - Event Messages
	void OnEnable()
	{
		// Any change to team members, team index or deployment rebuilds the bonus display through
		// Init.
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
}
