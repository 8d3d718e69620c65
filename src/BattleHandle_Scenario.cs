/*
 * Battle rules for scenario maps: enemies, battle events and the boss come from the current map's
 * mob script. Starting a battle needs inventory room, stamina and a passing team member check, and
 * continuing costs gems.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

public sealed class BattleHandle_Scenario : BattleHandle
{
	// Static Variable.
	public static event Action eventCloseFirstClear;

	public BattleHandle_Scenario() : base(GDE_MapType.Scenario) { }

	#region Event 관련
	public void SetEventCloseFirstClear()
	{
		if (null != eventCloseFirstClear)
			eventCloseFirstClear();
	}
	#endregion

	public bool FindCartoon(out string _enter_battle_cartoon, out string _finish_battle_cartoon)
	{
		if (null != curMapScript)
		{
			// A sheet value of "0" means no cartoon and becomes null; any other string is returned
			// as is.
			_enter_battle_cartoon = string.Compare(curMapScript.CartoonStart, "0") != 0 ? curMapScript.CartoonStart : null;
			_finish_battle_cartoon = string.Compare(curMapScript.CartoonEnd, "0") != 0 ? curMapScript.CartoonEnd : null;

			return true;
		}

		// Without a current map, both outputs are null and false is returned.
		_enter_battle_cartoon = null;
		_finish_battle_cartoon = null;

		return false;
	}

	public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result)
	{
		return Helper_BattleStage.FindFieldEnemyPosIndex(curMapMobScript, _field_index, out _result);
	}

	public override int GetBattleEventGroupID(int _field_index)
	{
		return Helper_BattleStage.GetBattleEventID(curMapMobScript, _field_index);
	}

	public override int GetBossActorID()
	{
		return null != curMapMobScript ? curMapMobScript.BossActor : 0;
	}

	public override float GetBossActorScale()
	{
		// Scale falls back to 1.0 and the boss ID to 0 when there is no mob script.
		return null != curMapMobScript ? curMapMobScript.BossScale : 1.0f;
	}

	protected override void OnChangedCurMap(int _map_id)
	{
	}

	protected override bool IsAble_StartBattleCondition()
	{
		// Checks stop at the first failure; unlike the hero dungeon, there is no entry limit
		// check.
		if (false == IsAble_NoOverflowInventory())
			return false;

		if (false == IsAble_CostStamina())
			return false;

		if (false == IsAble_TeamMemberCount())
			return false;

		return true;
	}

	public override void GetContinuePrice(out GDE_PriceType _price_type, out int _value)
	{
		_price_type = GDE_PriceType.Gem;
		_value = GameDB.ShopConst.ScenarioContinue;
	}
}
