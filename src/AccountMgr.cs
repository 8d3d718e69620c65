using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the logged-in account and relays its changes to static events.
/// </summary>
public class AccountMgr
{
	private static AccountMgr _instance = null;
	public static AccountMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new AccountMgr();
			return _instance;
		}
	}

	public static event Action<int, int>	eventChangedAccountLevel;
	public static event Action<string>	eventChangedNickName;
	public static event Action<bool>	eventCheckNickName;
	public static event Action<int>	eventChangedMaxActorSlotCount;
	public static event Action<int>	eventChangedSpecialPoint;
	public static event Action<int>	eventChangedStamina;
	public static event Action<int>	eventChangedArenaTicket;
	public static event Action<int>	eventChangedArenaTicketLastRefreshTime;
	public static event Action<int>	eventChangedArenaMTicket;
	public static event Action<int>	eventChangedArenaMTicketLastRefreshTime;
	public static event Action<int>	eventChangedTeamArenaTicket;
	public static event Action<int>	eventChangedWorldTeamArenaTicket;
	public static event Action<int>	eventChangedEndlessTowerTicket;
	public static event Action<int>	eventChangedGuildRaidTicket;

	public ulong	accountUid { get; private set; }
	public string	nickName { get; private set; }
	public int	level { get; private set; }
	public int	exp { get; private set; }
	public int	stamina { get; private set; }
	public int	maxActorSlotCount { get; private set; }
	// mode tickets; the refresh times are the seconds left until the next ticket
	public int	arenaTicket { get; private set; }
	public int	arenaTicketRefreshTime { get; private set; }
	public int	arenaMTicket { get; private set; }
	public int	arenaMTicketRefreshTime { get; private set; }
	public int	teamArenaTicket { get; private set; }
	public int	worldTeamArenaTicket { get; private set; }
	public int	endlessTowerTicket { get; private set; }

	/// <summary>
	/// Takes the account of the login reply. Events fire only for values that differ from the held ones.
	/// </summary>
	public void InitAccount(DefAccount _account)
	{
		if (_account == null)
			return;

		accountUid = _account.accountUid;
		exp = _account.exp;
		SetNickName(_account.nickname);
		SetLevel(_account.level);
		SetStamina(_account.stamina);
		SetMaxActorSlotCount(_account.maxHeroSlot);

		Account.TUTORIAL.Clear();
		if (_account.tutorials != null)
			Account.TUTORIAL.AddRange(_account.tutorials);
	}

	/// <summary>
	/// The login snapshot: the account here, its heroes, currencies, items and saved teams with their managers.
	/// </summary>
	public void Recv_AccountLogin(S2C_AccountLogin _res)
	{
		InitAccount(_res.account);
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		ActorDataMgr.Instance.InitActors(_res.heroes);
		_res.teams.ForEach(BattleTeamMgr.Instance.Recv_SaveBattleTeam);

		// The equipment, the shop's purchase state, today's attendance, the contents on/off and the guild follow the login.
		RuneDataMgr.Instance.TryRuneList();
		AccessoryDataMgr.Instance.TryAccessoryList();
		ShopMgr.Instance.TryShopLimitList();
		GameEventMgr.Instance.TryAttendanceInfo();
		ContentsUnlockChecker.Instance.TryContentsOnOff();
		GuildMgr.Instance.TryGuildInfo();
	}

	/// <summary>
	/// Takes the mode tickets of the user state reply; each ticket's event fires with its value.
	/// </summary>
	public void InitTicket(DefPlayerTicket _ticket)
	{
		if (_ticket == null)
			return;

		arenaTicket = _ticket.arena;
		arenaTicketRefreshTime = _ticket.arenaRefreshTime;
		arenaMTicket = _ticket.arenaMinor;
		arenaMTicketRefreshTime = _ticket.arenaMinorRefreshTime;
		teamArenaTicket = _ticket.teamArena;
		worldTeamArenaTicket = _ticket.worldTeamArena;
		endlessTowerTicket = _ticket.endlessTower;
		// the guild raid's tickets are the tries GuildRaidMgr keeps
		GuildRaidMgr.Instance.remainCount = _ticket.guildRaid;

		if (eventChangedArenaTicket != null)
			eventChangedArenaTicket(arenaTicket);
		if (eventChangedArenaTicketLastRefreshTime != null)
			eventChangedArenaTicketLastRefreshTime(arenaTicketRefreshTime);
		if (eventChangedArenaMTicket != null)
			eventChangedArenaMTicket(arenaMTicket);
		if (eventChangedArenaMTicketLastRefreshTime != null)
			eventChangedArenaMTicketLastRefreshTime(arenaMTicketRefreshTime);
		if (eventChangedTeamArenaTicket != null)
			eventChangedTeamArenaTicket(teamArenaTicket);
		if (eventChangedWorldTeamArenaTicket != null)
			eventChangedWorldTeamArenaTicket(worldTeamArenaTicket);
		if (eventChangedEndlessTowerTicket != null)
			eventChangedEndlessTowerTicket(endlessTowerTicket);
		SendEvent_ChangedGuildRaidTicket(_ticket.guildRaid);
	}

	/// <summary>
	/// The guild raid's tickets are kept by GuildRaidMgr, which reports them here.
	/// </summary>
	public static void SendEvent_ChangedGuildRaidTicket(int _ticket)
	{
		if (eventChangedGuildRaidTicket != null)
			eventChangedGuildRaidTicket(_ticket);
	}

	public void SetLevel(int _level)
	{
		if (level == _level)
			return;

		int before = level;
		level = _level;

		if (eventChangedAccountLevel != null)
			eventChangedAccountLevel(before, level);
	}

	public void SetNickName(string _nick_name)
	{
		if (nickName == _nick_name)
			return;

		nickName = _nick_name;

		if (eventChangedNickName != null)
			eventChangedNickName(nickName);
	}

	public void SetStamina(int _stamina)
	{
		if (stamina == _stamina)
			return;

		stamina = _stamina;

		if (eventChangedStamina != null)
			eventChangedStamina(stamina);
	}

	public void SetMaxActorSlotCount(int _count)
	{
		if (maxActorSlotCount == _count)
			return;

		maxActorSlotCount = _count;

		if (eventChangedMaxActorSlotCount != null)
			eventChangedMaxActorSlotCount(maxActorSlotCount);
	}

	public void TryCheckNickName(string _nick_name)
	{
		C2S_CheckNickName req = new C2S_CheckNickName();
		req.nickname = _nick_name;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_CheckNickName(S2C_CheckNickName _res)
	{
		if (eventCheckNickName != null)
			eventCheckNickName(_res.isUsable);
	}

	/// <summary>
	/// _mail_uid names the mail whose ticket pays for the change (NickNameType.mail); 0 otherwise.
	/// </summary>
	public void TryChangeNickName(string _nick_name, NickNameType _change_type, ulong _mail_uid)
	{
		C2S_ChangeNickName req = new C2S_ChangeNickName();
		req.nickname = _nick_name;
		req.changeType = (int)_change_type;
		req.mailUid = _mail_uid;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_ChangeNickName(S2C_ChangeNickName _res)
	{
		SetNickName(_res.nickname);
	}

	public void TryExpandHeroSlot(int _add_count, int _gem)
	{
		C2S_ExpandHeroSlot req = new C2S_ExpandHeroSlot();
		req.addCount = _add_count;
		req.gem = _gem;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_ExpandHeroSlot(S2C_ExpandHeroSlot _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		SetMaxActorSlotCount(_res.maxHeroSlot);
	}

	/// <summary>
	/// A finished tutorial is kept on the account, so the lobby does not start it again.
	/// </summary>
	public void TryTutorialComplete(int _tutorial_id)
	{
		C2S_TutorialComplete req = new C2S_TutorialComplete();
		req.tutorialId = _tutorial_id;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_TutorialComplete(S2C_TutorialComplete _res)
	{
		Account.TUTORIAL.Clear();
		Account.TUTORIAL.AddRange(_res.tutorials);
	}
}
