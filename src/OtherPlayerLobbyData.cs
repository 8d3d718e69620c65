using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;
using UnityEngine;

/// <summary>
/// Holds another player's lobby data for viewing. Clear empties only the team list, leaving
/// userData and isOn unchanged.
/// </summary>
public class OtherPlayerLobbyData
{
	public Boolean							isOn			= false;

	public BattleUserAccountData			userData		= new BattleUserAccountData();
	public List<BattleActorData> 			actorTeamList	= new List<BattleActorData>();

	public OtherPlayerLobbyData () {}

	public void Clear ()
	{
		actorTeamList.Clear();
	}

	/// <summary>
	/// Takes the player and team of the reply; each hero stands in the lobby slot of its place in
	/// the team.
	/// </summary>
	public void SetData (S2C_OtherPlayerTeam _res)
	{
		isOn = true;
		userData.InitData(_res);

		Clear();
		for (int i = 0; i < _res.heros.Count; ++i)
		{
			BattleActorData actor = new BattleActorData();
			actor.InitData(_res.heros[i], i, null);
			actorTeamList.Add(actor);
		}
	}
}
