/*
 * Fills the macro slot panel from the heroes in a battle and sets the macro on/off toggles from
 * the stored play setting. Init builds PlayerList before calling the base Init, which runs
 * InitToggle; a null actor list leaves the panel untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MacroActorInfo_Play : MacroActorInfo
{
	MacroSlot _macroSlot;
	protected MacroActorInfo_Play(MacroType type):base(type)
	{
		type = MacroType.PlaySkill;
	}

	public override void Init (List<Actor> actorLists)
	{
		if (null != actorLists) {
			InitSetMacroSKillSlot(actorLists);
			base.Init(actorLists);
		}
	}

	protected override void InitToggle()
	{
		base.InitToggle();
		bool _isMacro = DataStorage.PlayInfo.LoadMacro();
		// The slots are grayed while the stored macro setting is off.
		MacroSetslot(!_isMacro);


		for(int i = 0, max = Toggles.Count; i < max; i++)
		{
			if(null != Toggles[i])
			{
				Toggles[i].isOn = false;
			}
		}

		Toggle temp = null;
		// All toggles are switched off first, so at most one ends up on: toggle 0 for macro on,
		// toggle 1 for macro off.
		temp = GetToggle(_isMacro ? 0 : 1);
		if(null != temp)
		{
			temp.isOn = true;
		}
	}

	/// <summary>
	/// The slots take the heroes fighting, in order.
	/// </summary>
	void InitSetMacroSKillSlot(List<Actor> actorLists)
	{
		// Null actors and actors without a script are skipped, so the remaining heroes fill
		// consecutive entries; InitSkillSlot then places the first of them in the last slot.
		PlayerList.Clear();

		for (int i = 0, max = actorLists.Count; i < max; i++)
		{
			Actor actor = actorLists[i];
			if (null == actor || null == actor.actorScript)
			{
				continue;
			}

			MacroSlot slot = new MacroSlot();
			slot.Init(actor.actorScript, actor.actorServerSerial);
			PlayerList.Add(slot);
		}

		InitSkillSlot();
	}
}
