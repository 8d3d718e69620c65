using UnityEngine;
using UnityEngine.UI;

public partial class EnemyTeamCombatPower : MonoBehaviour
{
	public Text combatText;

	private bool _isLocal = false;

	private void OnSelectedMap()
	{
		// A new map rebuilds the enemy power with the same _isLocal value as before.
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
}
