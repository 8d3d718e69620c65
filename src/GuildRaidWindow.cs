/*
 * Guild raid lobby with tabs. Opening subscribes to raid-info, tab and slot-touch events, shows
 * the first tab, draws from the manager's current data and asks the server for fresh info. Each
 * info update redraws the remaining count, reward boxes, boss pages and rank tab. Boss pages are
 * built from game data sorted by stage: the current boss is marked, earlier stages show as dead,
 * and the slider moves to the current page. Touching a boss cell slides to its page. Closing
 * removes the handlers, hides the loading UI and stops this component's coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UE =UnityEngine;

public partial class GuildRaidWindow : MainWindow
{
    public GameObject                   LoadingUI;
    public ToggleGroupUI                tapToggleGroup;        // 토글사용       
    public List<GameObject>             toggleObject;          // 형태 변경    

    [SerializeField]
    GuildRaidSub_BossInfo               subBossWin;
    [SerializeField]
    GuildRaidSub_RankInfo               subRankWin;
    [SerializeField]
    GuildRaidSub_RewardInfo             subRewardWin;


    public Text                         remainCount;
    public GameObject                   rewardEnable;       // 보상권 보유 이미지
    public GameObject                   rewardDisable;      // 보상권 미보유 이미지
    public GameObject[]                 rewardBoxs;         // 보상 상자 구성요소
    public GameObject[]                 rewardBoxs_Open;    // 상자 여는 UI 구성요소
    public GameObject[]                 rewardBoxs_Effect;  // 상자 관련 이펙트 구성요소
    public GameObject[]                 rewardBoxsNum;      // 상자 관련 갯수 보여지는 구성요소

    WaitForSeconds                      WAIT_LOADING_UI = new WaitForSeconds(1.0f);



    protected override void InitWindow()
    {           
        // The default tab index is set once here. Init chooses the visible tab object on every
        // open.
        ToggleInit();
    }

    protected override WindowType GetWindowType()
    {
        return WindowType.guildRaid;
    }

    protected override IEnumerator OnProcess_Open()
    {        
        GuildRaidMgr.eventUpdateGuildRaidInfo         += UpdateGuildRaidInfo;
        ToggleGroupUI.eventClickToggle               += OnClickToggle;
        // TouchSlotUI.eventClick is static, so any slot's touch arrives here. OnClickBossList
        // keeps only slots that belong to boss cells.
        TouchSlotUI.eventClick += OnClickBossList;       
        Init();

        UIMgr.SetActive(LoadingUI, false);
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        GuildRaidMgr.eventUpdateGuildRaidInfo         -= UpdateGuildRaidInfo;
        ToggleGroupUI.eventClickToggle               -= OnClickToggle;
        TouchSlotUI.eventClick -= OnClickBossList;

        UIMgr.SetActive(LoadingUI, false);
        // Stops coroutines started on this window only. The slider runs its own.
        StopAllCoroutines();
        yield return null;
    }


    

    /// <summary>
    /// Opens on the boss tab with what the manager holds, and asks the server for the raid's state.
    /// </summary>
    void Init()
    {
        OnChangeToggle(0);
        // Draws whatever the manager already holds, before the server answers. The answer is drawn
        // when eventUpdateGuildRaidInfo is raised.
        UpdateGuildRaidInfo();
        GuildRaidMgr.Instance.TryGuildRaidInfo();
    }

    void UpdateGuildRaidInfo()
    {
        GuildRaidMgr raid = GuildRaidMgr.Instance;

        if (null != remainCount)
        {
            remainCount.text = raid.remainCount.ToString();
        }

        // With rewardBoxCount 2 and five box objects, the first two of each array are shown.
        bool hasReward = 0 < raid.rewardBoxCount;
        UIMgr.SetActive(rewardEnable, hasReward);
        UIMgr.SetActive(rewardDisable, !hasReward);
        SetActiveArray(rewardBoxs, raid.rewardBoxCount);
        SetActiveArray(rewardBoxs_Open, raid.rewardBoxCount);
        SetActiveArray(rewardBoxs_Effect, raid.rewardBoxCount);
        SetActiveArray(rewardBoxsNum, raid.rewardBoxCount);

        UpdateBossInfo();

        if (null != subRankWin)
        {
            subRankWin.UpdateInfo();
        }
    }

    // 보상 상자 수만큼 앞에서부터 보인다
    void SetActiveArray(GameObject[] _objs, int _count)
    {
        if (null == _objs)
        {
            return;
        }

        for (int i = 0; i < _objs.Length; ++i)
        {
            // Counts above the array length show every object. Zero or less hides them all.
            UIMgr.SetActive(_objs[i], i < _count);
        }
    }

    //============================================================
    //보스 탭 : 이번 시즌 보스들(단계 순), 지금 보스 선택, 잡은 보스 사망 표시
    //============================================================
    void UpdateBossInfo()
    {
        if (null == subBossWin)
        {
            return;
        }

        GuildRaidBossInfo curBoss = GuildRaidMgr.Instance.curBossInfo;
        // A null bossRaidInfo counts as break time. No boss is then current or dead, and every
        // cell uses step 1.
        bool isBreakTime = null == curBoss.bossRaidInfo;
        UIMgr.SetActive(subBossWin.BreakTime, isBreakTime);

        if (null != subBossWin.InfoUI)
        {
            subBossWin.InfoUI.Init();
        }

        if (null != subBossWin.bossTitle && null != curBoss.boss)
        {
            subBossWin.bossTitle.text = LocalizeMgr.GetLocalizeString(curBoss.boss.InName);
        }

        if (null == subBossWin.BossGroup)
        {
            return;
        }

        // Copies the sheet's values into a new list, so sorting does not touch the sheet.
        List<GDS_ClientDefine.GDS_GuildRaidBoss> bossList = new List<GDS_ClientDefine.GDS_GuildRaidBoss>(
            GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GuildRaidBossMgr>().DataList.Values);
        // Sorted by Stage, so cell i and slider page i hold the i-th stage's boss.
        bossList.Sort((x, y) => x.Stage.CompareTo(y.Stage));

        int curIndex = 0;
        // Stops at the shorter of cells and bosses. Extra cells keep whatever they showed before.
        for (int i = 0; i < subBossWin.BossGroup.Length && i < bossList.Count; ++i)
        {
            GuildRaidBossInfo cellInfo = new GuildRaidBossInfo();
            bool isCur = !isBreakTime && bossList[i].ID == curBoss.bossRaidInfo.ID;
            // Only the current boss gets curBoss.step; the others get step 1. All of them use the
            // current boss level.
            Helper_GuildRaid.SetBossInfo(cellInfo, bossList[i].ID, isCur ? curBoss.step : 1, curBoss.bossLv, 0, 0);

            // A boss is dead when its stage is below the current boss's stage.
            bool isDead = !isBreakTime && bossList[i].Stage < curBoss.bossRaidInfo.Stage;
            if (isCur)
            {
                // If nothing matches, as in break time, curIndex stays 0 and the slider shows the
                // first page.
                curIndex = i;
            }

            if (null != subBossWin.BossGroup[i])
            {
                subBossWin.BossGroup[i].init(cellInfo.boss, curBoss.bossLv, isCur, isDead);
            }
        }

        if (null != subBossWin.AutoSlider)
        {
            subBossWin.AutoSlider.GoStep(curIndex);
        }
    }

    //============================================================
    //보스 목록 터치 : 그 보스 페이지로 이동
    //============================================================
    void OnClickBossList(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        if (null == subBossWin || null == subBossWin.BossGroup || null == subBossWin.AutoSlider)
        {
            return;
        }

        for (int i = 0; i < subBossWin.BossGroup.Length; ++i)
        {
            GuildRaidBossGroupCell cell = subBossWin.BossGroup[i];
            // Matches by GameObject identity between the touched slot and each cell's actor slot.
            if (null != cell && null != cell.actorslot && cell.actorslot.gameObject == _slot_ui.gameObject)
            {
                // GoStep ignores indices at or past the slider's dot count.
                subBossWin.AutoSlider.GoStep(i);
                return;
            }
        }
    }

    IEnumerator ShowLoadinUI()
    {
        UIMgr.SetActive(LoadingUI, true);
        yield return WAIT_LOADING_UI;
        UIMgr.SetActive(LoadingUI, false);
    }


    #region 토글버
    //============================================================
    //Tap버튼 초기화
    //============================================================
    void ToggleInit()
    {
        if (null != tapToggleGroup)
        {
            tapToggleGroup.SetDefaultToggleIndex(0);
        }
    }

    //============================================================
    //Tap버튼 체인지
    //============================================================
    void OnClickToggle(int _preIndex, int _curIndex, ToggleGroupUI _groupUI)
    {
        // Clicks from other ToggleGroupUI instances, which share the static event, are ignored.
        if(tapToggleGroup != _groupUI)
        {
            return;
        }
        // Indices outside the tab objects are ignored.
        if (-1 < _curIndex && _curIndex < toggleObject.Count)
        {
            OnChangeToggle(_curIndex);
        }
    }

    void OnChangeToggle(int _index)
    {
        if (null != toggleObject)
        {
            if (toggleObject.Count > _index)
            {
                for (int i = toggleObject.Count, j = 0; j < i; ++j)
                {
                    UIMgr.SetActive(toggleObject[j], _index == j);
                }
            }
        }
    }
    #endregion
}
