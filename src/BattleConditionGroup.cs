/*
 * Routes a condition to the banner whose index equals the type's numeric value; types at or past
 * the array length are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleConditionGroup : MonoBehaviour
{
	[SerializeField] private BattleCondition[]		ConditionGroup;


	public void StartBattleCondition(ConditionType _eType, string _strConditionDisc)
	{
		if ((int)_eType < ConditionGroup.Length)
		{
			ConditionGroup[(int)_eType].Init(_eType, _strConditionDisc);
		}
	}
}
