/*
 * Lets the player pick guild members for a guild war attack or defense entry and sends the picks
 * to GuildWarMgr. The opener sets the static data before opening. Opening clears the picks, builds
 * the member list from my guild filtered by that data, sorts it, fills the scroll view and
 * subscribes to sort-dropdown and GuildWarMgr events. Picks live in _selectSerialList and are
 * passed to each row so it shows its selected state. An entry reply, a defense-member season
 * update or an arriving tower log closes the window, and closing clears the data and unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using G = ProtoDefine.GameProtocol;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using System;

public partial class GuildSiegeSub_Member : SubWindow 
{
	/// <summary>
	/// Opener's input; held in a static field, so SetData and Clear called on data change the field
	/// itself.
	/// </summary>
	public struct	GuildSiegeMemberData
	{
		public GuildSiegeMemberSettingType memberType;
		public List<ulong>					serialList;
		public ulong						guildSerial;

		public void SetData(GuildSiegeMemberSettingType _member_type, List<ulong> _serial_list, ulong _guild_serial)
		{
			memberType = _member_type;
			serialList = _serial_list;
			guildSerial = _guild_serial;
		}

		public void Clear()
		{
			// Empties the list object given to SetData, which the caller may still hold;
			// memberType is left as it is.
			if (null != serialList && 0 < serialList.Count)
			{
				serialList.Clear ();
			}
			guildSerial = 0;
		}
	}

	public static GuildSiegeMemberData data;

	public DropDownMenuUI	dropdownUI;
	public RotationArrowUpDown	arrowAlign;
	public LocalizeString				titleText;
	public LocalizeString				descText;
	public ScrollContent_GuildSiegeMemberListItem scrollContent;
	public GameObject emptyMsg;
	public Text	selectCountText;

	/// <summary>
	/// Current sort key and direction; _isUP false means highest first.
	/// </summary>
	private AlignType _alignType	= AlignType.Contribute;
	private bool	_isUP			= false;

	private enum AlignType
	{
		Contribute = 0,					//공헌도
		ArenaGrade = 1,					//아레나 등급
	}
		
	/// <summary>
	/// Kept between opens, so InitGuildMemberList clears it before refilling.
	/// </summary>
	List<GuildMember> _guildMemberList = new List<GuildMember>();


	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeMember; }
	protected override void InitWindow()
	{
		if (null != scrollContent)
		{
			scrollContent.eventItemUpdate = OnScrollUpdateListItem;
		}
	}

	protected override IEnumerator OnProcess_Open ()
	{
		// Picks from an earlier open are dropped.
		_selectSerialList.Clear ();
		InitGuildMemberList ();
		InitText ();

		if (null != scrollContent)
		{
			scrollContent.TryListUpdate (_guildMemberList.Count);
		}

		SetEmptyMsg (_guildMemberList.Count);
		SetSelectCount ();

		if (null != dropdownUI)
		{
			dropdownUI.eventClickBtn += OnClickAlign;
		}

		GuildWarMgr.eventEntryDefenseMember			+= OnEntryDefenseMember;
		GuildWarMgr.eventUpdatedSeasonInfo			+= OnUpdatedSeasonInfo;
		GuildWarMgr.eventEntryAttackMember			+= OnEntryAttackMember;
		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog += OnReceivedBeforeMatchGuildTowerLog;
		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		data.Clear();

		if (null != dropdownUI)
		{
			dropdownUI.eventClickBtn -= OnClickAlign;
		}

		GuildWarMgr.eventEntryDefenseMember			-= OnEntryDefenseMember;
		GuildWarMgr.eventUpdatedSeasonInfo			-= OnUpdatedSeasonInfo;
		GuildWarMgr.eventEntryAttackMember			-= OnEntryAttackMember;
		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog -= OnReceivedBeforeMatchGuildTowerLog;
		yield return null;
	}

	void InitText()
	{
		if(null != titleText)
		{
			string key = (data.memberType == GuildSiegeMemberSettingType.Attack) ? "ui_guildwar_attack_member" : "ui_guildwar_defence_member";
			titleText.SetLocaleKey (key);
		}

		if (null != descText)
		{
			string key = (data.memberType == GuildSiegeMemberSettingType.Attack) ? "ui_guildwar_attack_member_select_desc" : "ui_guildwar_defence_member_select_desc";
			descText.SetLocaleKey (key);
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


	void OnEntryAttackMember()
	{
		CloseWindow ();
	}

	void OnEntryDefenseMember()
	{
		CloseWindow ();
	}

	/// <summary>
	/// Another guild's towers opening over this list make the picks stale.
	/// </summary>
	void OnReceivedBeforeMatchGuildTowerLog()
	{
		CloseWindow ();
	}

	/// <summary>
	/// Defenders are picked among the members the opener listed (those with a defense team).
	/// </summary>
	void InitDefence()
	{
		AddMembers (false);
	}

	/// <summary>
	/// Attackers are picked among the listed members, or among all of my guild without a list.
	/// </summary>
	void InitAttack()
	{
		AddMembers (true);
	}

	void AddMembers(bool _all_without_list)
	{
		MyGuildInfo my_guild = GuildMgr.Instance.myGuildInfo;
		if (null == my_guild)
		{
			return;
		}

		// An empty list counts as no list. Example: with serials {A, B} both modes add only A and
		// B; with no list, attack adds every member and defense adds none.
		bool has_list = null != data.serialList && 0 < data.serialList.Count;
		foreach (GuildMember member in my_guild.members.Values)
		{
			if (has_list ? data.serialList.Contains (member.accountSerialID) : _all_without_list)
			{
				_guildMemberList.Add (member);
			}
		}
	}

	/// <summary>
	/// Picked members over the most a guild war takes.
	/// </summary>
	void SetSelectCount()
	{
		if (null != selectCountText)
		{
			selectCountText.text = string.Format ("{0}/{1}", _selectSerialList.Count, GameDB.Guild.GuildWarMaxMember);
		}
	}

	void OnUpdatedSeasonInfo(GWarSeasonUpdate _update_type)
	{
		switch (_update_type)
		{
		case GWarSeasonUpdate.EntryDefenseMember:
			CloseWindow ();
			break;
		}
	}

	/// <summary>
	/// Account serials picked so far; AddSelectSerialList keeps it free of duplicates.
	/// </summary>
	List<ulong>		_selectSerialList = new List<ulong>();

	/// <summary>
	/// The picked members go to attack the guild looked at, or to defend.
	/// </summary>
	public void OnClickOK()
	{
		if (data.memberType == GuildSiegeMemberSettingType.Attack)
		{
			// A copy is sent, so later picks don't change the list handed to the request.
			GuildWarMgr.Instance.TryGWarEntryAttack (new List<ulong> (_selectSerialList));
		}
		else
		{
			GuildWarMgr.Instance.TryGWarEntryDefense (new List<ulong> (_selectSerialList));
		}
	}

	void AlignMemberData()
	{
		if (0 < _guildMemberList.Count)
		{
			if (_alignType == AlignType.Contribute)
			{
				// The first sort after building is always highest first on the current key.
				// List.Sort is not stable, so members with equal values may change order.
				_guildMemberList.Sort ((x,y) => y.guildwarPointLast.CompareTo(x.guildwarPointLast));
			}
			else if (_alignType == AlignType.ArenaGrade)
			{
				_guildMemberList.Sort ((x,y) => y.arenaGrade.CompareTo(x.arenaGrade));
			}
		}
	}


	void InitGuildMemberList()
	{
		_guildMemberList.Clear ();



		switch (data.memberType)
		{
		case GuildSiegeMemberSettingType.Defence:
			InitDefence ();
			break;
		case GuildSiegeMemberSettingType.Attack:
			InitAttack ();
			break;
		}

		AlignMemberData ();
	}

	void OnScrollUpdateListItem(int _item_index, GuildSiegeMemberListItem _instance)
	{
		GuildMember member_data = GetGuildMember (_item_index);

		if (null != member_data)
		{
			// Rows are reused while scrolling, so each row is told again whether its member is
			// picked.
			bool is_same = IsSameSelectedList (member_data.accountSerialID);

			bool is_align_arena_grade = AlignType.ArenaGrade == _alignType;

			// The row reports add or remove through OnSelectGuildMember, which also updates the
			// count label.
			_instance.Init (member_data, is_same, OnSelectGuildMember, is_align_arena_grade);
		}
	}

	void OnSelectGuildMember(bool _is_add, ulong _serial_id)
	{
		if (_is_add)
		{
			AddSelectSerialList (_serial_id);
		}
		else
		{
			RemoveSelectSerialList (_serial_id);
		}

		SetSelectCount ();
	}

	void AddSelectSerialList(ulong _account_serial)
	{
		if (!_selectSerialList.Contains (_account_serial))
		{
			_selectSerialList.Add (_account_serial);
		}
	}

	void RemoveSelectSerialList(ulong _account_serial)
	{
		if (_selectSerialList.Contains (_account_serial))
		{
			_selectSerialList.Remove (_account_serial);
		}
	}

	bool IsSameSelectedList(ulong _serial_id)
	{
		if (0 < _selectSerialList.Count && _selectSerialList.Contains (_serial_id))
		{
			return true;
		}

		return false;
	}

	GuildMember GetGuildMember(int _index)
	{
		if (0 <= _index && _index < _guildMemberList.Count)
		{
			return _guildMemberList [_index];
		}

		return null;
	}

	void OnClickAlign(int _index)
	{
		// The dropdown index is cast to AlignType (0 contribution, 1 arena grade), and the current
		// direction is kept.
		AlignData ((AlignType) _index, _isUP);
	}

	public void OnClickAlignArrow()
	{
		if (null != arrowAlign)
		{
			// The direction flips only when the arrow is set; without it the click does nothing.
			_isUP = !_isUP;

			arrowAlign.SetRotationArrow ();
			AlignData (_alignType, _isUP);
		}
	}

	void AlignData(AlignType _align_type, bool _is_up)
	{
		// Stored first so that OnScrollUpdateListItem knows whether rows show arena grade; a key
		// matching no case is stored and the list is redrawn in its current order.
		_alignType = _align_type;

		switch (_align_type)
		{
		case AlignType.ArenaGrade:
			if (_is_up)
			{
				_guildMemberList.Sort ((x,y) => x.arenaGrade.CompareTo(y.arenaGrade));
			}
			else
			{
				_guildMemberList.Sort ((x,y) => y.arenaGrade.CompareTo(x.arenaGrade));
			}
			break;
		case AlignType.Contribute:
			if (_is_up)
			{
				_guildMemberList.Sort ((x,y) => x.guildwarPointLast.CompareTo(y.guildwarPointLast));
			}
			else
			{
				_guildMemberList.Sort ((x,y) => y.guildwarPointLast.CompareTo(x.guildwarPointLast));
			}
			break;
		}

		// Redraws the rows in the new order.
		if (null != scrollContent)
		{
			scrollContent.TryListUpdate (_guildMemberList.Count);
		}
	}
}
