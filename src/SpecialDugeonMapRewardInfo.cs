/*
 * Shows the rewards of a dungeon map picked through either battle handle's map-selection event.
 * Only the reward group that matches the picked entry's list type is shown and refilled, and the
 * first-clear reward item is set from the map sheet. OnEnable and OnDisable pair the
 * subscriptions, so SetUI runs only while the object is active. m_eCurType carries the last picked
 * list type into SetActiveType.
 */
using System.Collections.Generic;
using UnityEngine;
using GDS_Rune = GDS_ClientDefine.GDS_Rune;

public partial class SpecialDugeonMapRewardInfo : MonoBehaviour
{
	public RewardGroup m_specialDugeonRewardType; // 특수던전 보상타입
	public RewardGroup m_raidDugeonRewardType;
	public RewardItem m_firstClearRewardItem;
	
	/// <summary>
	/// List type of the last entry passed to SetUI; SetActiveType shows the group that matches it
	/// and hides the other.
	/// </summary>
	private SpeciaDungeonListItemType m_eCurType;
	private List<GDS_Rune> m_listFindRuneList = new List<GDS_Rune>();
	private List<GDS_Rune> m_listAddBestRuneList = new List<GDS_Rune>();
	private Dictionary<GDE_RewardType, List<int>> tempDicRewardItem = new Dictionary<GDE_RewardType, List<int>>();

	public void OnEnable()
	{
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonMap += SetUI;
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonMap += SetUI;
	}

	public void OnDisable()
	{
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonMap -= SetUI;
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonMap -= SetUI;
	}
	
	void SetActiveType()
	{
		if (null != m_specialDugeonRewardType)
		{
			m_specialDugeonRewardType.gameObject.SetActive(SpeciaDungeonListItemType.special == m_eCurType);
		}
		
		if (null != m_raidDugeonRewardType)
		{
			m_raidDugeonRewardType.gameObject.SetActive(SpeciaDungeonListItemType.raid == m_eCurType);
		}
	}

	void SetFirstClearReward(GDS_ClientDefine.GDS_Map mapScript)
	{
		if (null != m_firstClearRewardItem)
		{
			Helper_Item.SetReward(m_firstClearRewardItem, mapScript.FirstClearRewardType, mapScript.FirstClearRewardID);
		}
	}

	/// <summary>
	/// 고른 던전의 보상: 특수 던전은 떨어지는 룬들, 고대신 던전은 맵의 룬과 골드. 첫 클리어 보상.
	/// </summary>
	void SetUI(DungeonData _data)
	{
		if (null == _data)
			return;

		m_eCurType = _data.eListType;
		SetActiveType();

		// Looked up before the branches because the special branch and the first-clear step both
		// need it; a null result skips both, while the raid branch does not depend on it.
		GDS_ClientDefine.GDS_Map mapScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(_data.iMapID);
		if (SpeciaDungeonListItemType.raid == m_eCurType && null != m_raidDugeonRewardType)
		{
			// The group is cleared first and then refilled from slot 0 for the new dungeon.
			m_raidDugeonRewardType.ClearReward();
			GDS_ClientDefine.GDS_SpecialDungeon script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_SpecialDungeon>(_data.iScriptID);
			if (null != script)
			{
				// Only positive IDs get a slot, and index advances only for those, so slots stay
				// packed: drops {5, 0, 7, 0, 0} fill slots 0 and 1.
				int[] runes = { script.DropRune1, script.DropRune2, script.DropRune3, script.DropRune4, script.DropRune5 };
				int index = 0;
				for (int i = 0; i < runes.Length; ++i)
				{
					if (0 < runes[i])
						m_raidDugeonRewardType.AddRewardRandomRune(index++, runes[i]);
				}
			}
		}
		else if (SpeciaDungeonListItemType.special == m_eCurType && null != m_specialDugeonRewardType && null != mapScript)
		{
			m_specialDugeonRewardType.ClearReward();
			int index = 0;
			if (0 < mapScript.RewardRuneID1)
				m_specialDugeonRewardType.AddRewardRandomRune(index++, mapScript.RewardRuneID1);
			if (0 < mapScript.RewardRuneID2)
				m_specialDugeonRewardType.AddRewardRandomRune(index++, mapScript.RewardRuneID2);
			// Gold takes the slot after whatever runes were added, e.g. slot 1 when only
			// RewardRuneID1 is positive.
			if (0 < mapScript.RewardGold)
				m_specialDugeonRewardType.AddRewardDefault(index++, GDE_RewardType.Gold, mapScript.RewardGold);
		}

		// Runs for either list type, after the group is refilled.
		if (null != mapScript)
			SetFirstClearReward(mapScript);
	}
}
