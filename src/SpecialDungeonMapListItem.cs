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
		// Subscribes to both handles so the highlight follows the selection from either dungeon
		// kind.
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
}
