using UnityEngine;

public partial class SpecialDugeonMapInfo : MonoBehaviour
{
    public ActorSlot actorSlot;

    public void OnEnable()
    {
        // The panel listens to both the raid and the special dungeon selection events, so either
        // map selection updates the same UI.
        BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonMap += SetUI;
        BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonMap += SetUI;
    }

    public void OnDisable()
    {
        BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonMap -= SetUI;
        BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonMap -= SetUI;
    }
}
