/*
 * Toggles the sub hero's rune info list and keeps the choice in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;


public class SubHeroRuneSlotGroup : HeroRuneSlotGroup
{
	public void OnClickSubRuneInfo()
	{
		// A stored 0, or no key at all, means open; the click writes 1 when the list is open and 0
		// when it is closed, so each click flips it. Example: on first use nothing is stored, so
		// the list is open, and a click stores 1 and closes it.
		PlayerPrefs.SetInt("sub_hero_open_rune_info",IsSubOpenRuneInfo() ? 1 : 0);
		RuneInfoList();
	}

	private bool IsSubOpenRuneInfo()
	{
		return PlayerPrefs.GetInt("sub_hero_open_rune_info",0) == 0;
	}

	public void RuneInfoList()
	{
		SetRuneInfoList(IsSubOpenRuneInfo());
		if (null != runeInfoOnOff)
		{
		    runeInfoOnOff.SetActive(IsSubOpenRuneInfo());
		}
	}
}
