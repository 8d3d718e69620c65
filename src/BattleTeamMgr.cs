using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Holds one team group per battle team type and which team of which type is current.
/// </summary>
public class BattleTeamMgr
{
	private static BattleTeamMgr _instance = null;
	public static BattleTeamMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new BattleTeamMgr();
			return _instance;
		}
	}

	public static event Action<BattleTeamType>	eventChangedBattleTeamMember;
	public static event Action<BattleTeamType, int>	eventChangedBattleTeamIndex;
	public static event Action<bool>	eventChangedDeployTeam;
	public static event Action	eventReloadDeployTeam;

	private readonly Dictionary<BattleTeamType, BattleTeamGroup> _groups = new Dictionary<BattleTeamType, BattleTeamGroup>();

	public BattleTeamType currentTeamType { get; private set; }
	public int currentTeamIndex { get; private set; }

	/// <summary>
	/// The group is made on first use; types without a group give null.
	/// </summary>
	public BattleTeamGroup GetTeamGroup(BattleTeamType _team_type)
	{
		BattleTeamGroup group;
		if (!_groups.TryGetValue(_team_type, out group))
		{
			group = BattleTeamGroup.MakeGroup(_team_type);
			_groups.Add(_team_type, group);
		}
		return group;
	}

	/// <summary>
	/// A hero that leaves the account leaves every team it sits in.
	/// </summary>
	public void UnregisteMember(ActorData _actor_data)
	{
		foreach (BattleTeamGroup group in _groups.Values)
		{
			if (group != null)
				group.DoUnregisteMember(_actor_data);
		}
	}

	public BattleTeam GetBattleTeam(BattleTeamType _team_type, int _team_index)
	{
		BattleTeamGroup group = GetTeamGroup(_team_type);
		return (group != null) ? group.GetTeamData(_team_index) : null;
	}

	public static BattleTeam GetCurrentBattleTeam()
	{
		return Instance.GetBattleTeam(Instance.currentTeamType, Instance.currentTeamIndex);
	}

	public void ChangeBattleTeamIndex(BattleTeamType _team_type, int _team_index)
	{
		currentTeamType = _team_type;
		currentTeamIndex = _team_index;

		if (eventChangedBattleTeamIndex != null)
			eventChangedBattleTeamIndex(_team_type, _team_index);
	}

	/// <summary>
	/// The team formation (deploy) mode of the prepare windows starts or ends.
	/// </summary>
	public static void SendEvent_ChangedDeployTeam(bool _is_deploy)
	{
		if (eventChangedDeployTeam != null)
			eventChangedDeployTeam(_is_deploy);
	}

	/// <summary>
	/// The deploy team was changed on the client (not saved yet): what shows it draws it again.
	/// </summary>
	public static void SendEvent_ReloadDeployTeam()
	{
		if (eventReloadDeployTeam != null)
			eventReloadDeployTeam();
	}

	public void TrySaveBattleTeam(BattleTeamType _team_type, int _team_index, ulong[] _actor_serials)
	{
		C2S_SaveBattleTeam req = new C2S_SaveBattleTeam();
		req.teamType = (int)_team_type;
		req.teamIndex = _team_index;
		req.heroUids.AddRange(_actor_serials);
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The saved members replace the team's slots in order; a serial the account lacks leaves its slot empty.
	/// </summary>
	public void Recv_SaveBattleTeam(S2C_SaveBattleTeam _res)
	{
		BattleTeamType team_type = (BattleTeamType)_res.teamType;
		BattleTeam team = GetBattleTeam(team_type, _res.teamIndex);
		if (team == null)
			return;

		team.ClearTeam();
		for (int i = 0; i < _res.heroUids.Count; ++i)
			team.SetTeamMember(i, ActorDataMgr.Instance.GetActorData(_res.heroUids[i]));
		team.ReflashTeamAbility();

		if (eventChangedBattleTeamMember != null)
			eventChangedBattleTeamMember(team_type);
	}
}
