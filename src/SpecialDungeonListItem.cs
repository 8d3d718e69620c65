/*
 * Drives one slot of the dungeon group list. Init shows the group's name and, for raid-type
 * groups, its icon, locks the slot once its end time has passed, and applies the current
 * selection. Selection events from both handles then switch the on and off visuals. Clicks and
 * selection events read _dungeonData and _dugeonType, so they rely on Init having run. Clicking a
 * raid or special slot makes its group the handle's selection and picks that group's current map
 * for battle; a hero slot opens the hero dungeon sub window.
 */
using UnityEngine;

public class SpecialDungeonListItem : MonoBehaviour
{
	public GameObject m_onType;
	public GameObject m_offType;
	public GameObject m_blockTypeDugeon;
	public GameObject m_Lock;

	public UIAssetIcon m_onImg;
	public UIAssetIcon m_offImg;

	public LocalizeString m_onMapName;
	public LocalizeString m_offMapName;

	public LocalizeString m_barText;

	private DungeonData _dungeonData;
	private SpeciaDungeonListItemType _dugeonType;

	private int tempMin;

	/// <summary>
	/// Set in Init; while true, OnClickItem ignores clicks.
	/// </summary>
	private bool isLock;

	void OnEnable()
	{
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonGroup += OnActiveSelect;
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonGroup += OnActiveSelect;
	}

	void OnDisable()
	{
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonGroup -= OnActiveSelect;
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonGroup -= OnActiveSelect;
	}

	void SetLock(bool isLock)
	{
		if (m_Lock != null)
			UIMgr.SetActive(m_Lock, isLock);
	}

	public void OnActiveSelect(DungeonData dungeonData)
	{
		if (m_onType != null)
		{
			// Hero slots show the on visual whenever any group is selected; other slots show it
			// only for the same DungeonData instance, since DungeonData has no equality override.
			// A null selection hides both visuals.
			UIMgr.SetActive(m_onType, dungeonData != null && (_dungeonData == dungeonData || _dugeonType == SpeciaDungeonListItemType.hero));
		}

		if (m_offType != null)
		{
			// The exact complement of the on visual, except that a null selection hides both.
			UIMgr.SetActive(m_offType, dungeonData != null && (_dungeonData != dungeonData && _dugeonType != SpeciaDungeonListItemType.hero));
		}
	}

	void OnActiveBlock(bool active)
	{
		if (m_blockTypeDugeon != null)
		{
			m_blockTypeDugeon.SetActive(active);
		}
	}

	/// <summary>
	/// 던전 그룹 하나: 이름, 아이콘, 남은 시간 표시.
	/// </summary>
	public void Init(DungeonData _data)
	{
		_dungeonData = _data;
		_dugeonType = _data.eListType;

		if (null != m_onMapName)
			m_onMapName.SetLocaleKey(_data.strInName);
		if (null != m_offMapName)
			m_offMapName.SetLocaleKey(_data.strInName);

		// Only raid-type groups load an icon; other types keep the images the slot already has.
		GDS_ClientDefine.GDS_SpecialDungeon script = (SpeciaDungeonListItemType.raid == _dugeonType) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_SpecialDungeon>(_data.iScriptID) : null;
		if (null != script)
		{
			if (null != m_onImg)
				m_onImg.LoadImage(script.SlotIconPath);
			if (null != m_offImg)
				m_offImg.LoadImage(script.SlotIconPath);
		}

		// An end time of 0 or less means no end; with lEndTime 1000 the slot locks once
		// GameTime.Time reaches 1000.
		isLock = 0 < _data.lEndTime && _data.lEndTime <= GameTime.Time;
		SetLock(isLock);
		OnActiveBlock(false);
		// Applies the selection now, because the selection event may have fired before this slot
		// was bound.
		OnActiveSelect(GetSelectedGroup());
	}

	DungeonData GetSelectedGroup()
	{
		// Special-type slots read the AncientGodRaid handle's selection; every other type, hero
		// included, reads the SpecialDungeon handle.
		if (SpeciaDungeonListItemType.special == _dugeonType)
			return ((BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid)).selectDugeonGroup;

		return ((BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon)).selectDugeonGroup;
	}

	/// <summary>
	/// 특수 던전, 고대신 던전은 그 그룹을 고르고 (같은 그룹이어도 다시 골라 그 맵 목록을 다시 그린다) 그 고른 맵을
	/// 현재 전투로 한다. 영웅 던전은 영웅 던전 창을 연다.
	/// </summary>
	public void OnClickItem()
	{
		if (null == _dungeonData || isLock)
			return;

		DungeonData map = null;
		switch (_dugeonType)
		{
			case SpeciaDungeonListItemType.raid:
				BattleHandle_SpecialDungeon raidHandle = (BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon);
				raidHandle.selectDugeonGroup = null;
				raidHandle.selectDugeonGroup = _dungeonData;
				// Read after this group is assigned, so map is whatever the handle holds once the
				// group is selected.
				map = raidHandle.selectDugeonData;
				break;
			case SpeciaDungeonListItemType.special:
				BattleHandle_AncientGodRaid ancientHandle = (BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid);
				ancientHandle.selectDugeonGroup = null;
				ancientHandle.selectDugeonGroup = _dungeonData;
				map = ancientHandle.selectDugeonData;
				break;
			case SpeciaDungeonListItemType.hero:
				UIMgr.OpenSubWindow(SubWindowType.heroDungeon);
				break;
		}
		// Hero slots leave map null, so no battle map is picked for them.
		if (null != map)
			BattleHandle.SelectMap(map.iMapID);
	}
}
