/*
 * Handles the event hero dungeon: enemies and the boss id come from the current mob script, start
 * conditions are inherited, and continuing costs gems from SpecialDungeonContinue.
 */
using System.Collections.Generic;

public class BattleHandle_EventHeroDungeon : BattleHandle
{
    public BattleHandle_EventHeroDungeon() : base(GDE_MapType.Event_HeroDungeon)
    {
    }

    public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result)
    {
        return Helper_BattleStage.FindFieldEnemyPosIndex(curMapMobScript, _field_index, out _result);
    }

    public override int GetBossActorID()
    {
        if (curMapMobScript != null)
            return curMapMobScript.BossActor;

        return 0;
    }

    public override void GetContinuePrice(out GDE_PriceType _price_type, out int _value)
    {
        _price_type = GDE_PriceType.Gem;
        _value = GameDB.ShopConst.SpecialDungeonContinue;
    }
}
