using System;
using System.Collections;

using UnityEngine;
using GDS_ClientDefine;
using UnityEngine.UI;


public partial class DailyDungeonWindow : MainWindow
{
    // 일일 던전에서 선택한 적 팀편성 MAIN UI,
    public EnemyTeamUI enemyTeamUI;

    // 난이도 갱신.
    public DailyDungeonLevelUI dailyDungeonLevelUI;
    
    // 2022.1.9[12:32] 일일 2 시간 Group으로 분할
    // 2022.1.25[14:30] 일일2 던전  -> 내부 완료
    public DailyDungeonGroup dailyDungeonUI;

    // 보상 리스트
    public RewardGroup rewardGroup;

    // 돌입 버튼.
    public Button startBtn;
    public GameObject clearObj;

    protected override WindowType GetWindowType()
    {
        return WindowType.dailyDungeon;
    }

    /// <summary>
    /// 2021.01.07 투토리얼 ID에 맞는 오브젝트에 하이라이트 오브젝트 생성.
    /// </summary>
    public GameObject TutorialGameObject_1;

    /// <summary>
    /// 2021.01.07 투토리얼 ID에 맞는 오브젝트에 하이라이트 오브젝트 생성.
    /// </summary>
    public GameObject TutorialGameObject_2;


    protected override void InitWindow()
    {
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes, then opens on today's day (its change event fills the window and marks the days).
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        BattleHandle_Daily.eventChangedDay += this.OnChangedDay;
        BattleHandle_Daily.eventChangedDifficulty += this.OnChangedDifficulty;
        ((BattleHandle_Daily)BattleHandle.GetBattleHandler(GDE_MapType.Daily)).curSelectDayOfWeek = BattleHandle_Daily.today;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // Unsubscribed on close; this must match wherever these handlers are added, or a closed
        // window would keep rebuilding its data.
        BattleHandle_Daily.eventChangedDay -= this.OnChangedDay;
        BattleHandle_Daily.eventChangedDifficulty -= this.OnChangedDifficulty;

        yield return null;
    }

    #region # ETC Function

    void OnChangedDay(DayOfWeek _day)
    {
        this.TryDailyData();
    }

    void OnChangedDifficulty(DailyDungeonDiff _diff)
    {
        this.TryDailyData();
    }

    void TryDailyData()
    {
        // Toggle 변경 시 연동 처리
        this.SetMapID();

        // 슬롯 갯수는 고정이며 신규 Update 하는 함수,
        if (null != this.enemyTeamUI)
        {
            // Enemy slots are rebuilt with fixed arguments on every day or difficulty change.
            this.enemyTeamUI.Init(2, true);
        }

        if (null != this.rewardGroup)
            InitDailyRewardList();
    }

    //# 2022.11.21 add
    void AddReward(int _index, GDE_RewardType _reward_type, int _reward_val, int _reward_count = 1)
    {
        if (null == this.rewardGroup)
            return;

        switch (_reward_type)
        {
            case GDE_RewardType.Actor:
                {
                    rewardGroup.AddRewardActor(_index, _reward_val, 0);
                }
                break;

            // rune
            case GDE_RewardType.Rune:
                {
                    rewardGroup.AddRewardRune(_index, _reward_val, null);
                }
                break;

            case GDE_RewardType.Item:
                {
                    rewardGroup.AddRewardItem(_index, _reward_val, _reward_count, false);
                }
                break;

            // Any type other than Actor, Rune or Item goes to a default slot that holds only the
            // type and value, so the count is dropped.
            default:            // NormalSlot
                {
                    rewardGroup.AddRewardDefault(_index, _reward_type, _reward_val);
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// 선택한 요일과 난이도의 맵을 현재 전투로 고른다. 난이도가 없으면 마지막으로 한 난이도.
    /// </summary>
    void SetMapID()
    {
        BattleHandle_Daily handle = (BattleHandle_Daily)BattleHandle.GetBattleHandler(GDE_MapType.Daily);
        if (DailyDungeonDiff.none == handle.dailyDungeonDiff)
        {
            handle.InitLastDungeonDiff();
            handle.dailyDungeonDiff = handle.lastDungeonDiff;
        }

        GDS_DailyDungeon script = DailyDungeonLevelUI.FindDailyScript(handle.curSelectDayOfWeek);
        int mapID = DailyDungeonLevelUI.GetMapID(script, handle.dailyDungeonDiff);
        BattleHandle.SelectMap(mapID);

        bool isClear = AdventureDataMgr.Instance.IsClearMap(mapID);
        UIMgr.SetActive(clearObj, isClear);
        UIMgr.SetInteractiveButton(startBtn, 0 < mapID);
    }

    /// <summary>
    /// 맵의 보상: 골드, 룬 두 개, 첫 클리어 보상.
    /// </summary>
    void InitDailyRewardList()
    {
        rewardGroup.ClearReward();

        BattleHandle_Daily handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_Daily>();
        GDS_Map map = (null != handle) ? handle.curMapScript : null;
        if (null == map)
            return;

        int index = 0;
        if (0 < map.RewardGold)
            AddReward(index++, GDE_RewardType.Gold, map.RewardGold);
        if (0 < map.RewardRuneID1)
            AddReward(index++, GDE_RewardType.Rune, map.RewardRuneID1);
        if (0 < map.RewardRuneID2)
            AddReward(index++, GDE_RewardType.Rune, map.RewardRuneID2);
        if (0 < map.FirstClearRewardID && false == AdventureDataMgr.Instance.IsClearMap(map.ID))
            AddReward(index++, map.FirstClearRewardType, map.FirstClearRewardID, map.FirstClearRewardCount);
    }
}
