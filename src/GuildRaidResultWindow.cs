using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GuildRaidResultWindow : MainWindow
{
    /// <summary>
    /// Result screen after a guild raid: time used, damage dealt and the boss health left.
    /// </summary>
    public ActorSlotUI bossSlot;

    public Text time;   // 길드레이드 소모 시간
    public Text dmg;    // 길드레이드 딜량
    public Text hpRatio;    // 남은 HP 비율

    public GameObject replayBtn;    // 재도전
    public GameObject guildBtn;     // 복귀

    public ActorScoreSlotGroupUI playerScoreGroup;

    protected override WindowType GetWindowType()
    {
        return WindowType.guildRaidResult;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        // BattleHandler 가져오기
        BattleHandle_GuildRaid curBattle = UIMgr.Instance.battleHandle as BattleHandle_GuildRaid;

        // 현재 Stage 가져오기
        BattleStage curstage = BattleMgr.instance.GetCurrentStage();
        
        // 소모 시간 계산
        TimeSpan ts = new TimeSpan(curBattle.playSeconds * BattleMgr.TICKS_PER_SECOND);
        // playSeconds is turned into ticks for TimeSpan; for example, 90 seconds gives 1:30.
        time.text = PolTimeFormat.GetFormat2(ts);

        // 딜량 출력
        dmg.text = curBattle.totalDmg.ToString();

        // 첫 페이즈 최대 HP
        FakeActorDataBoss firstPhaseActor=curstage.GetFakeActor(1000) as FakeActorDataBoss;
        // The first phase boss is looked up under key 1000 and later phases under 1000 plus the
        // phase number.
        int maxHp = firstPhaseActor.maxHP;

        // 남아있는 Hp 퍼센트 계산
        float percentHp = 0;

        // Phase2, 3 일때 HP 비율과 texture ID, count, total Hp값 가져오기       
        for(int i=2; i<=3; i++)
        {
            FakeActorDataBoss fakeActor=curstage.GetFakeActor(1000+i) as FakeActorDataBoss;
            if (fakeActor!=null)
            {
                int count = fakeActor.summonsCount;
                int totalHp = fakeActor.totalHp;

                // Each later phase adds totalHp times summonsCount; phases missing from the stage
                // add nothing.
                percentHp += (float)(totalHp * count);
            }
        }

        // The first phase adds maxHP times its current HP, which are then summed with the later
        // phases.
        percentHp += (float)(maxHp * firstPhaseActor.curHP);

        // 퍼센트 계산
        percentHp = percentHp / other_data.spawnBaseHpShare;

        // 체력 비율 출력
        hpRatio.text = "체력 " + percentHp.ToString("F2") + "% 남음, ";

        // 스코어 출력
        playerScoreGroup.InitActorScoreSlotGroupUI();

        // 재도전 버튼과 복귀 버튼 이벤트 추가
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // 재도전 버튼과 복귀 버튼 이벤트 제거
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;

        yield return null;
    }
}
