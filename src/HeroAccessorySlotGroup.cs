/*
 * Fills a hero's row of accessory slots and toggles their level and grade info. For each slot,
 * Init uses the player's own accessory found by serial. Failing that, it uses the ability info
 * with its sheet row, and with neither it shows the slot's lock state. For a BattleActorData,
 * ability infos are placed by their own slot index. The info toggle is kept in PlayerPrefs so it
 * persists, and every fill reapplies it.
 */
using UnityEngine;

public class HeroAccessorySlotGroup : MonoBehaviour {

	public HeroAccessorySlot[]	accessorySlotArray		= null;
	public GameObject			accessoryInfoOnOff		= null;


	public void	OnClickAccessoryInfo()
	{
		// A stored 0, the default, means shown. Writing 1 when shown and 0 when hidden flips the
		// state, and the calls that follow read the new value: a first click stores 1 and hides
		// the info.
		PlayerPrefs.SetInt("hero_open_accessory_info", this.IsOpenAccessoryInfo() ? 1 : 0);
		SetAccessoryInfoList(IsOpenAccessoryInfo());
		SetAccessoryInfoOnOff();
	}

	private void SetAccessoryInfoOnOff()
	{
		if( null != accessoryInfoOnOff )
		{
			accessoryInfoOnOff.SetActive(IsOpenAccessoryInfo());
		}
	}

	protected void SetAccessoryInfoList(bool _active)
	{
		if( null != accessorySlotArray && 0 < accessorySlotArray.Length )
		{
			for (int i = 0, count		= accessorySlotArray.Length; i < count; ++i)
			{
				accessorySlotArray[i].SetAccessoryInfo(_active);
			}
		}
	}

	private bool IsOpenAccessoryInfo()
	{
		return PlayerPrefs.GetInt("hero_open_accessory_info", 0) == 0 ? true : false;
	}

	/// <summary>
	/// 슬롯에 착용한 유물 정보를 등록
	/// </summary>
	/// <param name="_index">착용한 슬롯의 유물 타입 인덱스</param>
	private void	SetEquipSlot(int _index, AccessoryData _accessory_data)
	{
		// Only indices 0 to 3 are filled; others are ignored.
		if( _index < 0 || 4 <= _index )
			return;

		if( null != accessorySlotArray[_index] )
		{
			accessorySlotArray[_index].Init(_accessory_data);
			accessorySlotArray[_index].SetAccessoryInfo(IsOpenAccessoryInfo());
		}
	}

	private void	SetEquipSlot(AccessoryAbilityInfo _ability_info, GDS_ClientDefine.GDS_Accessory _accessory_script)
	{
		// The slot comes from the ability info's own slot index, not from its position in the
		// list.
		if( _ability_info.AccessorySlotIndex < 0 || 4 <= _ability_info.AccessorySlotIndex)
			return;

		if( null != accessorySlotArray[_ability_info.AccessorySlotIndex] )
		{
			accessorySlotArray[_ability_info.AccessorySlotIndex].Init(_ability_info, _accessory_script);
			accessorySlotArray[_ability_info.AccessorySlotIndex].SetAccessoryInfo(IsOpenAccessoryInfo());
		}
	}

	private void	SetEquipSlot(int slotIndex)
	{
		if( null != accessorySlotArray[slotIndex] )
		{
			accessorySlotArray[slotIndex].SetLock();
			accessorySlotArray[slotIndex].SetAccessoryInfo(IsOpenAccessoryInfo());
		}
	}

	/// <summary>
	/// 슬롯 초기화.
	/// </summary>
	private void	CloseEquipSlot()
	{
		for (int i = 0, count = accessorySlotArray.Length; i < count; ++i)
		{
			accessorySlotArray[i].Clear();
		}
	}

	//===============================================================
	//--- Unity Functions(Public)
	//===============================================================

	private void OnEnable()
	{
		SetAccessoryInfoOnOff();
	}

	/// <summary>
	/// Shows the accessories the hero has equipped; an empty slot shows whether it is still locked.
	/// </summary>
	public void Init(ActorData _data)
	{
		CloseEquipSlot();

		if( _data == null )
			return;

		// Stops at the shorter of the slot array and the hero's equip slots.
		for (int i = 0; i < accessorySlotArray.Length && i < _data.AccessoryInven.EquipSlots.Length; ++i)
		{
			AccessoryAbilityInfo ability_info = _data.AccessoryInven.EquipSlots[i];
			// A serial found among the player's own accessories takes priority over the ability
			// info.
			AccessoryData accessory_data = (ability_info != null) ? AccessoryDataMgr.Instance.FindAccessory(ability_info.AccessorySerialID) : null;

			if( accessory_data != null )
				SetEquipSlot(i, accessory_data);
			else if( ability_info != null )
				SetEquipSlot(ability_info, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Accessory>(ability_info.AccessoryID));
			else
				SetEquipSlot(i);
		}
	}

	/// <summary>
	/// Another player's hero: its accessories as ability infos only.
	/// </summary>
	public void Init(BattleActorData _data)
	{
		CloseEquipSlot();

		if( _data.equipAccessoryList == null )
			return;

		for (int i = 0; i < _data.equipAccessoryList.Count; ++i)
		{
			AccessoryAbilityInfo ability_info = _data.equipAccessoryList[i];
			if( ability_info != null )
				SetEquipSlot(ability_info, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Accessory>(ability_info.AccessoryID));
		}
	}
}
