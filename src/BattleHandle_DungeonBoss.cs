/*
 * Handles the boss fight reached from the special dungeon. Enemies are always pulled from the
 * FrontBoss field slot, whatever index is requested. Starting needs stamina and a valid team, with
 * no inventory check, and continuing costs gems from SpecialDungeonContinue.
 */
using System.Collections.Generic;

public sealed class BattleHandle_DungeonBoss : BattleHandle
{
    public int curBossType;
    public GDE_DifficultyType curDiffType;

    public BattleHandle_DungeonBoss()
        : base(GDE_MapType.DungeonBoss)
    {

    }

    public override bool IsValidDependencyMapType(GDE_MapType _map_type)
    {
        // Only SpecialDungeon counts as a valid parent map type.
        return _map_type == GDE_MapType.SpecialDungeon;
    }

    public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result)
    {
        // The passed field index is ignored when finding enemies but is still used for event
        // groups.
        var fixed_field_index = (int)GDE_FieldPosIndexType.FrontBoss;
        return Helper_BattleStage.FindFieldEnemyPosIndex(curMapMobScript, fixed_field_index, out _result);
    }

    public override int GetBattleEventGroupID(int _field_index)
    {
        return Helper_BattleStage.GetBattleEventID(curMapMobScript, _field_index);
    }

    public override int GetBossActorID()
    {
        if (curMapMobScript != null)
            return curMapMobScript.BossActor;

        return 0;
    }

    protected override bool IsAble_StartBattleCondition()
    {
        if (!IsAble_CostStamina())
            return false;

        if (!IsAble_TeamMemberCount())
            return false;

        return true;
    }

    public override void GetContinuePrice(out GDE_PriceType _price_type, out int _value)
    {
        _price_type = GDE_PriceType.Gem;
        _value = GameDB.ShopConst.SpecialDungeonContinue;
    }
}
