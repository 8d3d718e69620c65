/*
 * Fills the macro slot panel for the single-arena defense team. Init records the serials of the
 * defense team's members, appends the given macro slots to PlayerList and draws them, then drops
 * every slot whose hero is not in that team. The serial list has to be built before the removal
 * step, because that step reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MacroActorInfo_Defense : MacroActorInfo
{
	int _targetIndex;
	List<ulong> _actorSerialList = new List<ulong>();
	bool _isHighLight = true;
	List<MacroSlot>.Enumerator _playlistEnumerator = default(List<MacroSlot>.Enumerator);
	List<ulong> _exceptList = new List<ulong>();
	List<ulong>.Enumerator exceptEnumerator = default(List<ulong>.Enumerator);

	protected MacroActorInfo_Defense(MacroType type):base(type)
    {
        type = MacroType.Defense;
    }

	public override void Init(List<MacroSlot> macroSlots)
	{
		_isHighLight = true;

		InitTeamSerialInfo();
		if (null != macroSlots)
		{
            InitSetMacroSKillSlot(macroSlots);
		}
		InitTeamUnregisterTeam();
	}

	void InitSetMacroSKillSlot(List<MacroSlot> macroSlots)
	{
		if (null == macroSlots)
		{
			return;
		}



		if (null == PlayerList)
		{
			PlayerList = new List<MacroSlot>();
		}
        // AddRange appends after whatever PlayerList already holds.
        PlayerList.AddRange(macroSlots);

		InitSkillSlot();
    }

	/// <summary>
	/// The serials of the arena defense team's members.
	/// </summary>
	void InitTeamSerialInfo()
	{
		_actorSerialList.Clear();

		BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.SingleArenaDefense, 0);
		if (null == team)
		{
			return;
		}

		// Empty team positions return null and are skipped, so the list holds only filled members.
		for (int i = 0, max = team.GetSlotMaxCount(); i < max; i++)
		{
			ActorData member = team.GetMember(i);
			if (null != member)
			{
				_actorSerialList.Add(member.actorSerialID);
			}
		}
	}

	/// <summary>
	/// Heroes that left the defense team leave the macro slots as well.
	/// </summary>
	void InitTeamUnregisterTeam()
	{
		_exceptList.Clear();

		// With no defense team the serial list is empty, so every slot is marked for removal here.
		for (int i = 0, max = PlayerList.Count; i < max; i++)
		{
			ulong serial = PlayerList[i].GetSerialID();
			if (false == _actorSerialList.Contains(serial))
			{
				_exceptList.Add(serial);
			}
		}

		// Slots are redrawn only when something was removed; otherwise the draw done in
		// InitSetMacroSKillSlot stands.
		if (0 < _exceptList.Count)
		{
			PlayerList.RemoveAll(slot => _exceptList.Contains(slot.GetSerialID()));
			InitSkillSlot();
		}
	}
}
