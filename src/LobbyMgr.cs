using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Keeps the lobby's view state and relays lobby moves and other
/// players' heroes to static events.
/// </summary>
public class LobbyMgr
{
	private static LobbyMgr _instance = null;
	public static LobbyMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new LobbyMgr();
			return _instance;
		}
	}

	public static event Action<LobbyThemeType>	eventChangedLobbyTheme;
	public static event Action	eventMoveLobbyView;
	public static event Action<LobbyViewMoveType>	eventMoveDefaultLobbyView;
	public static event Action	eventMoveHeroDungeon;
	public static event Action<ulong, List<DefHeroDetail>>	eventOtherPlayerHero;

	/// <summary>
	/// The view a main window holds the lobby in; null while no window holds it.
	/// </summary>
	public LobbyViewType? lobbyViewActiveType { get; set; }

	/// <summary>
	/// The other player of the last team reply, whose lobby may be visited.
	/// </summary>
	public readonly OtherPlayerLobbyData otherPlayerLobbyData = new OtherPlayerLobbyData();

	/// <summary>
	/// The lobby theme chosen in the options (already saved) takes over the lobby.
	/// </summary>
	public void ChangeLobbyTheme(LobbyThemeType _theme)
	{
		if (eventChangedLobbyTheme != null)
			eventChangedLobbyTheme(_theme);
	}

	/// <summary>
	/// The lobby view is back at its default place.
	/// </summary>
	public void MoveLobbyView()
	{
		if (eventMoveLobbyView != null)
			eventMoveLobbyView();
	}

	/// <summary>
	/// Moves the lobby view one step to the left or right.
	/// </summary>
	public void MoveDefaultLobbyView(LobbyViewMoveType _move_type)
	{
		if (eventMoveDefaultLobbyView != null)
			eventMoveDefaultLobbyView(_move_type);
	}

	/// <summary>
	/// Moves the lobby view to the hero dungeon at its right end.
	/// </summary>
	public void MoveHeroDungeon()
	{
		if (eventMoveHeroDungeon != null)
			eventMoveHeroDungeon();
	}

	public void TryOtherPlayerTeam(ulong _account_uid)
	{
		C2S_OtherPlayerTeam req = new C2S_OtherPlayerTeam();
		req.accountUid = _account_uid;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_OtherPlayerTeam(S2C_OtherPlayerTeam _res)
	{
		otherPlayerLobbyData.SetData(_res);

		if (eventOtherPlayerHero != null)
			eventOtherPlayerHero(_res.accountUid, _res.heros);
	}
}
