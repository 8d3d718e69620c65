using UnityEngine;

/// <summary>
/// equip slot group manage script;
/// </summary>
public partial class HeroRuneSlotGroup : MonoBehaviour
{
	public HeroRuneSlot[] runeSlotArray;
	public GameObject runeInfoOnOff;

	#region public function;
	/// <summary>
	/// on click rune infomation;
	/// * set rune infomation on/off;
	/// </summary>
	public void OnClickRuneInfo()
	{
		// The stored flag is inverted: 0 means info is open, so storing 1 when it was open turns
		// it off, then the UI reads the new state.
		PlayerPrefs.SetInt("hero_open_rune_info", IsOpenRuneInfo() ? 1 : 0);
		SetRuneInfoList(IsOpenRuneInfo());
		SetRuneInfoOnOff();
	}

	// safe on-off image;
	void SetRuneInfoOnOff()
	{
		if (null != runeInfoOnOff)
			runeInfoOnOff.SetActive(IsOpenRuneInfo());
	}

	protected void SetRuneInfoList(bool _active)
	{
		if (runeSlotArray != null && 0 < runeSlotArray.Length)
		{
			int arrayLength = runeSlotArray.Length;
			for (int i = 0; i < arrayLength; i++)
			{
				runeSlotArray[i].SetRuneInfo(_active);
			}
		}
	}

	bool IsOpenRuneInfo()
	{
		// Default 0 means rune info starts open for a new player.
		return PlayerPrefs.GetInt("hero_open_rune_info", 0) == 0;
	}
	#endregion;

	#region private function;
	// set equip slot on event process; RuneData parameter;
	void SetEquipSlot(int _index, RuneData _rune_data)
	{
		// Only slot indexes 0 to 3 are accepted; the array must have at least four elements.
		if (_index < 0 || 4 <= _index)
			return;

		if (null != runeSlotArray[_index])
		{
			runeSlotArray[_index].Init(_rune_data);
			runeSlotArray[_index].SetRuneInfo(IsOpenRuneInfo());
		}

	}

	/// <summary>
	/// set equip slot parameter with RuneAbilityInfo class type;
	/// </summary>
	/// <param name="_ability_info"></param>
	/// <param name="_rune_script"></param>
	void SetEquipSlot(RuneAbilityInfo _ability_info, GDS_ClientDefine.GDS_Rune _rune_script)
	{
		// Same 0 to 3 range as the index overload, taken from the ability info's slot index.
		if (_ability_info.runeSlotIndex < 0 || 4 <= _ability_info.runeSlotIndex)
			return;

		if(null != runeSlotArray[_ability_info.runeSlotIndex])
		{
			runeSlotArray[_ability_info.runeSlotIndex].Init(_ability_info, _rune_script);
			runeSlotArray[_ability_info.runeSlotIndex].SetRuneInfo(IsOpenRuneInfo());
		}
	}

	void CloseEquipSlot()
	{
		// Elements are not null-checked here, unlike SetEquipSlot.
		for (int i = 0; i < runeSlotArray.Length; i++)
		{
			runeSlotArray[i].Clear();
		}
	}
	#endregion;

	#region virtual - public function;
	// safe on-off image;
	void OnEnable()
	{
		SetRuneInfoOnOff();
	}
	#endregion;

	#region init function;
	/// <summary>
	/// Shows the runes the hero has equipped; empty slots are cleared.
	/// </summary>
	public void Init(ActorData _data)
	{
		CloseEquipSlot();

		if (_data == null)
			return;

		for (int i = 0; i < runeSlotArray.Length && i < _data.RuneInven.EquipSlots.Length; i++)
		{
			RuneAbilityInfo ability_info = _data.RuneInven.EquipSlots[i];
			RuneData rune_data = (ability_info != null) ? RuneDataMgr.Instance.FindRune(ability_info.RuneSerialID) : null;

			if (rune_data != null)
				SetEquipSlot(i, rune_data);
			else if (ability_info != null)
				SetEquipSlot(ability_info, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(ability_info.RuneID));
		}
	}

	/// <summary>
	/// Another player's hero: its runes as ability infos only.
	/// </summary>
	public void Init(BattleActorData _data)
	{
		CloseEquipSlot();

		if (_data.equipRuneList == null)
			return;

		for (int i = 0; i < _data.equipRuneList.Count; i++)
		{
			RuneAbilityInfo ability_info = _data.equipRuneList[i];
			if (ability_info != null)
				SetEquipSlot(ability_info, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(ability_info.RuneID));
		}
	}
	#endregion;
}
