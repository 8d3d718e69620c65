/*
 * Uses the base class's info toggle under a separate PlayerPrefs key, so the sub hero's row keeps
 * its own shown or hidden state; 0 means shown.
 */
using UnityEngine;

public class SubHeroAccessorySlotGroup : HeroAccessorySlotGroup {
	
	public void OnClickSubAccessoryInfo()
	{
		PlayerPrefs.SetInt("sub_hero_open_accessory_info", this.IsSubOpenAccessoryInfo() ? 1 : 0);
		AccessoryInfoList();
	}

	private bool IsSubOpenAccessoryInfo()
	{
		return PlayerPrefs.GetInt("sub_hero_open_accessory_info", 0) == 0 ? true : false;
	}

	public void AccessoryInfoList()
	{
		SetAccessoryInfoList(IsSubOpenAccessoryInfo());

		if( null != accessoryInfoOnOff )
		{
			accessoryInfoOnOff.SetActive(IsSubOpenAccessoryInfo());
		}
	}
}
