/*
 * Handles the endless tower battle: the boss id, boss scale, enemies and event groups are read
 * from the current mob script. A fight starts only if a tower ticket remains, the inventory has
 * room, stamina suffices and the team is valid, checked in that order. TryBattleConditionEnd
 * raises the per-instance eventBattleConditionEnd with the ended condition type.
 */
using System;
using System.Collections.Generic;

using GDS_EndlessTower = GDS_ClientDefine.GDS_EndlessTower;


public partial class BattleHandle_EndlessTower : BattleHandle
{
    /// <summary>
    /// An instance event, unlike the static events of the arena and daily handles.
    /// </summary>
    public event Action<ConditionType> eventBattleConditionEnd;

    //------------------------------------------------------------------
    public GDS_EndlessTower curEndlessTowerScript { get; private set; }
    public int curFloor { get; private set; }

    public BattleHandle_EndlessTower()
        : base(GDE_MapType.EndlessTower)
    {
    }

    public void TryBattleConditionEnd(ConditionType eType)
    {
        if (eventBattleConditionEnd != null)
            eventBattleConditionEnd(eType);
    }

    /// <summary>
    /// Without a mob script there is no boss actor and 0 is returned.
    /// </summary>
    public override int GetBossActorID()
    {
        if (curMapMobScript != null)
            return curMapMobScript.BossActor;

        return 0;
    }

    public override float GetBossActorScale()
    {
        if (curMapMobScript != null)
            return curMapMobScript.BossScale;

        // Without a mob script the scale defaults to 1.0.
        return 1.0f;
    }

    public override bool isValidSelectedMap()
    {
        var cur_map_type = curMapType;
        // The map counts as selected only when curMapType lies strictly between None and End and
        // this handle is fixed to EndlessTower.
        if (GDE_MapType.None < cur_map_type && GDE_MapType.End > cur_map_type)
            return fixedMapType == GDE_MapType.EndlessTower;

        return false;
    }

    public override int GetBattleEventGroupID(int _field_index)
    {
        return Helper_BattleStage.GetBattleEventID(curMapMobScript, _field_index);
    }

    public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result)
    {
        return Helper_BattleStage.FindFieldEnemyPosIndex(curMapMobScript, _field_index, out _result);
    }

    protected override bool IsAble_StartBattleCondition()
    {
        // 하루 제한 횟수가.
        if (!CheckLimitCount())
            return false;

        if (!IsAble_NoOverflowInventory())
            return false;

        if (!IsAble_CostStamina())
            return false;

        if (!IsAble_TeamMemberCount())
            return false;

        return true;
    }


    /// <summary>
    /// 하루 입장 제한: 무한의 탑 입장권(AccountMgr.endlessTowerTicket)이 남아 있어야 들어간다.
    /// </summary>
    bool CheckLimitCount()
    {
        // Example: one remaining ticket passes and zero fails.
        return 0 < AccountMgr.Instance.endlessTowerTicket;
    }
}
