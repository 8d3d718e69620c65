/*
 * Drives one row of a group's map list. Init binds a DungeonData, shows its name and difficulty
 * label and marks the row selected when it matches the handle's current map. While enabled, the
 * row follows map-selection events from both handles. A click on an open row stores it as the
 * current map of the handle its list type belongs to and picks its map for battle.
 */
using UnityEngine;

public partial class SpecialDungeonMapListItem : MonoBehaviour
{
	public LocalizeString mapName;
	public LocalizeString difficultyText;
	public GameObject selectObj;
	public GameObject blindObj;

	private DungeonData _dungeonData;
	
	void OnEnable()
	{
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonMap += OnActiveSelect;
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonMap += OnActiveSelect;
	}

	void OnDisable()
	{
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonMap -= OnActiveSelect;
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonMap -= OnActiveSelect;
	}

	public void SetActiveBlind(bool _active)
	{
		if (null != blindObj)
		{
			blindObj.SetActive(_active);
		}
	}

	public void Init(DungeonData _data)
	{
		_dungeonData = _data;

		if (null != mapName)
			mapName.SetLocaleKey(_data.strInName);
		if (null != difficultyText)
			difficultyText.SetLocaleKey(GetDifficultyKey(_data.eDiffType));

		OnActiveSelect(GetSelectedMap());
	}

	public static string GetDifficultyKey(GDE_DifficultyType _diff_type)
	{
		// The key comes from the enum name in lower case, e.g. Hard gives "ui_difficulty_hard".
		return "ui_difficulty_" + _diff_type.ToString().ToLower();
	}

	DungeonData GetSelectedMap()
	{
		// Special-type rows read the AncientGodRaid handle; every other type, and a row with no
		// data, reads the SpecialDungeon handle.
		if (null != _dungeonData && SpeciaDungeonListItemType.special == _dungeonData.eListType)
			return ((BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid)).selectDugeonData;

		return ((BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon)).selectDugeonData;
	}

	void OnActiveSelect(DungeonData _data)
	{
		// Compares instances, so only the very DungeonData this row holds is marked; a null pick
		// clears the mark.
		UIMgr.SetActive(selectObj, null != _data && _data == _dungeonData);
	}

	/// <summary>
	/// 열린 던전을 누르면 그 던전을 고르고 그 맵을 현재 전투로 한다.
	/// </summary>
	public void OnClickItem()
	{
		// A blinded row takes no click; its blind state comes from SetActiveBlind in the list's
		// scroll callback.
		if (null == _dungeonData || (null != blindObj && blindObj.activeSelf))
			return;

		if (SpeciaDungeonListItemType.special == _dungeonData.eListType)
			((BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid)).selectDugeonData = _dungeonData;
		else
			((BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon)).selectDugeonData = _dungeonData;

		BattleHandle.SelectMap(_dungeonData.iMapID);
	}
}
