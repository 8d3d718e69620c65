/*
 * Shows the combat power of the enemies on the selected map's first field. Init calculates the
 * value and keeps its flag. While the component is enabled, each map-selection event runs Init
 * again with the same flag.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class EnemyTeamCombatPower : MonoBehaviour
{
	public Text combatText;

	private bool _isLocal = false;

	private void OnSelectedMap()
	{
		Init(_isLocal);
	}

	private void OnEnable()
	{
		AdventureDataMgr.eventSelectedMap += OnSelectedMap;
	}

	private void OnDisable()
	{
		AdventureDataMgr.eventSelectedMap -= OnSelectedMap;
	}

	/// <summary>
	/// 선택한 맵 첫 전장 적 팀의 전투력을 보인다.
	/// </summary>
	public void Init(bool _is_local)
	{
		_isLocal = _is_local;

		int power = 0;
		BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
		System.Collections.Generic.List<BattleActorData> enemies;
		// Shows 0 when there is no battle handle or no enemy list is found for field 0.
		if (null != handle && handle.FindFieldEnemy(0, out enemies) && null != enemies)
		{
			BattleActorDataGroup group = new BattleActorDataGroup();
			group.actorList = enemies;
			power = group.GetCombatPower();
		}

		if (null != combatText)
			combatText.text = power.ToString();
	}
}
