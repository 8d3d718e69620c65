using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class GuildSiegeSub_AttackList : SubWindow
{
	public GuildSiegeAttackItemList[] attackInfoArray;
	public GameObject emptyMsg;
	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeAttackList; }
	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Init runs before the handlers are attached, so the first fill never races an incoming event.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		Init ();

		GuildWarMgr.eventEntryAttackMember	+= OnEntryAttackMember;
		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog += OnReceivedBeforeMatchGuildTowerLog;
		yield return null;
	}

	/// <summary>
	/// Detaches exactly the handlers attached in OnProcess_Open; a closed window must not keep
	/// receiving manager events.
	/// </summary>
	protected override IEnumerator OnProcess_Close()
	{
		GuildWarMgr.eventEntryAttackMember	-= OnEntryAttackMember;
		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog -= OnReceivedBeforeMatchGuildTowerLog;
		yield return null;
	}

	void SetEmptyMsg(int _data_count)
	{
		if (null != emptyMsg)
		{
			bool active = (0 == _data_count);
			UIMgr.SetActive (emptyMsg, active);
		}
	}

	/// <summary>
	/// Once attack members are entered the target list is stale, so the window closes instead of
	/// refreshing.
	/// </summary>
	void OnEntryAttackMember()
	{
		CloseWindow ();
	}
}
