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
        // 현재 Stage 가져오기 : 보스의 체력은 길드레이드 스테이지가 가진다
        BattleStage_GuildRaid curstage = BattleMgr.instance.GetCurrentStage() as BattleStage_GuildRaid;

        if (null != curstage)
        {
            // 소모 시간 계산 : 90초는 1:30
            TimeSpan ts = TimeSpan.FromSeconds(curstage.totalPlayTime);
            time.text = string.Format("{0}:{1:00}", (int)ts.TotalMinutes, ts.Seconds);

            long maxHp = curstage.GetBossMaxHP();
            long curHp = curstage.GetCurBossHP();

            // 딜량 출력 : 팀이 준 피해 (서버가 레이드 보스의 체력에서 빼는 양)
            dmg.text = BattleHandle.GetCurrentBattleHandler<BattleHandle>().battleScore.playerGroup.totalAttackDamage.ToString();

            // 남아있는 Hp 퍼센트 계산
            float percentHp = (0 < maxHp) ? (curHp * 100f / maxHp) : 0f;

            // 체력 비율 출력
            hpRatio.text = "체력 " + percentHp.ToString("F2") + "% 남음, ";
        }

        // 스코어 출력
        playerScoreGroup.InitActorScoreSlotGroupUI();

        // 재도전 버튼과 복귀 버튼 이벤트 추가
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;

        yield return null;
    }

    /// <summary>
    /// 보상 등 하위 창이 닫히면 복귀 버튼과, 도전 횟수가 남았을 때 재도전 버튼을 보인다
    /// </summary>
    void OnClosedSubWindow(SubWindowType _sub_window_type)
    {
        UIMgr.SetActive(replayBtn, 0 < GuildRaidMgr.Instance.remainCount);
        UIMgr.SetActive(guildBtn, true);
    }

    protected override IEnumerator OnProcess_Close()
    {
        // 재도전 버튼과 복귀 버튼 이벤트 제거
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;

        yield return null;
    }
}
