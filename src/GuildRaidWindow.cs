using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UE =UnityEngine;

public partial class GuildRaidWindow : MainWindow
{
    /// <summary>
    /// Guild raid main screen with boss, rank and reward tabs plus reward box displays.
    /// </summary>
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

    /// <summary>
    /// A single cached wait object is reused so every loading display lasts one second without a
    /// new allocation.
    /// </summary>
    WaitForSeconds                      WAIT_LOADING_UI = new WaitForSeconds(1.0f);



    protected override void InitWindow()
    {           
        ToggleInit();
    }

    protected override WindowType GetWindowType()
    {
        return WindowType.guildRaid;
    }

    protected override IEnumerator OnProcess_Open()
    {        
        // Subscribed on open and removed on close, so the static events reach this window only
        // while it is open.
        GuildRaidMgr.eventUpdateGuildRaidInfo         += UpdateGuildRaidInfo;
        ToggleGroupUI.eventClickToggle               += OnClickToggle;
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
        // Stops any loading coroutine still running; the line above has already hidden the loading
        // UI.
        StopAllCoroutines();
        yield return null;
    }


    

    /// <summary>
    /// Shows the loading UI for one second and then hides it.
    /// </summary>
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
            tapToggleGroup.SetDefaultToggleIndex((int)0);
        }
    }

    //============================================================
    //Tap버튼 체인지
    //============================================================
    void OnClickToggle(int _preIndex, int _curIndex, ToggleGroupUI _groupUI)
    {
        // ToggleGroupUI.eventClickToggle is static and fires for every toggle group, so clicks
        // from other groups are dropped.
        if(tapToggleGroup != _groupUI)
        {
            return;
        }
        // Negative indices and indices at or past the tab count are ignored.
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
                // Exactly one tab object stays active: the one whose index matches.
                for (int i = toggleObject.Count, j = 0; j < i; ++j)
                {
                    UIMgr.SetActive(toggleObject[j], _index == j);
                }
            }
        }
    }
    #endregion
}
