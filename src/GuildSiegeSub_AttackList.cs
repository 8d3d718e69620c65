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

	/// <summary>
	/// The guilds that may be attacked, one per item; items past the list are hidden.
	/// </summary>
	void Init()
	{
		System.Collections.Generic.List<GWarGuildInfo> matching_list = GuildWarMgr.Instance.matchingList;

		if (null != attackInfoArray)
		{
			for (int i = 0; i < attackInfoArray.Length; ++i)
			{
				if (null == attackInfoArray[i])
				{
					continue;
				}

				bool is_active = i < matching_list.Count;
				UIMgr.SetActive (attackInfoArray[i].gameObject, is_active);
				if (is_active)
				{
					attackInfoArray[i].Init (matching_list[i], true);
				}
			}
		}

		SetEmptyMsg (matching_list.Count);
	}

	/// <summary>
	/// The towers of the guild looked at arrived: they open in the other tower window.
	/// </summary>
	void OnReceivedBeforeMatchGuildTowerLog()
	{
		GuildWarMgr war = GuildWarMgr.Instance;
		GuildSiegeSub_OtherTower.data.SetData (war.beforeMatchGuildInfo, war.beforeMatchTowerList, false);
		UIMgr.OpenSubWindow (SubWindowType.guildSiegeOther);
	}

	/// <summary>
	/// A touched guild of the list shows its towers.
	/// </summary>
	public void OnClickAttackInfo(int _index)
	{
		if (0 <= _index && _index < GuildWarMgr.Instance.matchingList.Count)
		{
			GuildWarMgr.Instance.TryGWarBeforeMatchTowerLog (GuildWarMgr.Instance.matchingList[_index]);
		}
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
	/// Once attack members are entered the target list and the towers it opened are stale, so both
	/// close instead of refreshing (the siege window opens under them).
	/// </summary>
	void OnEntryAttackMember()
	{
		UIMgr.CloseSubWindow (SubWindowType.guildSiegeOther);
		CloseWindow ();
	}
}
