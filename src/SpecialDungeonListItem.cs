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

	/// <summary>
	/// The parameter shadows the isLock field, so this call never changes the field.
	/// </summary>
	void SetLock(bool isLock)
	{
		if (m_Lock != null)
			UIMgr.SetActive(m_Lock, isLock);
	}

	/// <summary>
	/// Hero entries always show the on state; other entries show it only when they hold the
	/// selected data. A null selection hides both states.
	/// </summary>
	public void OnActiveSelect(DungeonData dungeonData)
	{
		if (m_onType != null)
		{
			UIMgr.SetActive(m_onType, dungeonData != null && (_dungeonData == dungeonData || _dugeonType == SpeciaDungeonListItemType.hero));
		}

		if (m_offType != null)
		{
			// Exactly one of on and off is shown for a non-null selection, never both.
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
}
