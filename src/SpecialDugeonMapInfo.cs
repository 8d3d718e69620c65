/*
 * Shows the boss icon of the special dungeon map picked in either of two battle handles, listening
 * to their static selection events only while enabled.
 */
using UnityEngine;

public partial class SpecialDugeonMapInfo : MonoBehaviour
{
    public ActorSlot actorSlot;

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

    /// <summary>
    /// 고른 던전의 보스 영웅.
    /// </summary>
    void SetUI(DungeonData _data)
    {
        if (null == _data || null == actorSlot || null == actorSlot.actorImage)
            return;

        GDS_ClientDefine.GDS_MapMobInfo mob = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(_data.iBossMapID);
        // A positive boss ID on the data wins; otherwise the map's mob info supplies the boss.
        // With neither, the icon is left unchanged.
        int bossID = (0 < _data.iBossID) ? _data.iBossID : ((null != mob) ? mob.BossActor : 0);
        if (0 < bossID)
            actorSlot.actorImage.LoadActorIcon(bossID, false);
    }
}
