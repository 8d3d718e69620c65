/*
 * A guild mark that can also show or hide a check marker, for a selectable slot.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;

public class GuildMarkSlot : GuildMark {

	public GameObject	checkObj;

	public void SetActiveCheck(bool _active)
	{
		UIMgr.SetActive(checkObj, _active);
	}
}
