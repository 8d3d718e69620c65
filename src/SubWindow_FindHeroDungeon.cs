/*
 * Notice shown when the player's own hero dungeon is found. It loads the dungeon's boss icon
 * through the map mob sheet and closes itself after three seconds.
 */
using System.Collections;
using ProtoDefine;
using UnityEngine;


public partial class SubWindow_FindHeroDungeon : SubWindow
{
    public ActorSlot actorSlot;
    public LocalizeString descText;

    protected override SubWindowType GetWindowType() { return SubWindowType.findHeroDungeon; }

    protected override void InitWindow()
    {
        if (null != descText)
        {
            descText.SetLocaleKey("ui_herodungeon_discovery_msgbox_desc");
        }
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        yield return null;
    }
    
    protected override IEnumerator OnProcess_Close()
    {
        // Stops the auto-close timer, so closing by hand does not lead to a second CloseWindow
        // later.
        StopAllCoroutines();

        yield return null;
    }

    IEnumerator Onprocess_AutoClose()
    {
        float _factor = 0f;
        // Counts unscaled time, so the close still comes after three real seconds when the time
        // scale is changed or set to zero.
        while (_factor < 3f)
        {
            _factor += Time.unscaledDeltaTime;
            yield return null;
        }

        CloseWindow();
    }

    /// <summary>
    /// 발견한 내 영웅 던전의 보스 영웅을 보이고, 3초 뒤 스스로 닫힌다.
    /// </summary>
    void Init()
    {
        BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
        DungeonData data = handle.GetMyHeroData();
        // With no dungeon data the mob is null and no icon is loaded, but the timer still starts.
        GDS_ClientDefine.GDS_MapMobInfo mob = (null != data) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(data.iMapID) : null;
        if (null != actorSlot && null != actorSlot.actorImage && null != mob)
        {
            actorSlot.actorImage.LoadActorIcon(mob.BossActor, false);
        }

        StartCoroutine(Onprocess_AutoClose());
    }
}
