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
}
