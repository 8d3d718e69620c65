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
        // Assigns the parameter only; the base constructor has already stored the passed type.
        type = MacroType.Defense;
    }

	public override void Init(List<MacroSlot> macroSlots)
	{
		// Highlight is re-enabled on every Init.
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
        // Slots are appended, not replaced; PlayerList keeps earlier entries unless cleared
        // elsewhere.
        PlayerList.AddRange(macroSlots);

		InitSkillSlot();
    }
}
