/*
 * Shows the results of a batch of explorations. On opening it waits until no network request is
 * pending, copies ExploreTeamDataMgr's reward list, totals the gold, binds each result to a reward
 * slot item and starts the reward animation. Closing runs through the ButtonClickEvent handler:
 * with auto-sell on, the window first sells the received runes and closes on the sale reply;
 * otherwise it closes at once. The auto-sell setting is saved on close only if it changed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ProtoDefine;
using UnityEngine;
using UnityEngine.UI;


public partial class SubWindow_ExplorationBatchClear : SubWindow
{
    private const string STR_ANIMATION_BASE_NAME = "BatchClearAni_Type_";
    /// <summary>
    /// Ten serves two purposes: it is the result count above which scroll handling is used, and it
    /// is the suffix of the clip WaitScrollAnimation waits for.
    /// </summary>
    private const int N_SCROLL_ANIM_COUNT = 10;

    public RewardListUI rewardListUi;
    public Animator rewardAnimtor;
    public Toggle autoSellRuneToggle;
    public Button okButton;
    public Button skipAnimButton;

    public LocalizeString totalGoldLocalize;

    ///스크롤을 사용하는 보상아이템 추가되었을때
    public ScrollRect scrollRect;

    /// <summary>
    /// A copy of the manager's list, made once the network is idle, so later changes to that list
    /// do not alter what this window shows or sells.
    /// </summary>
    private List<ExploreRewardInfo> _listRewardInfo;
    private readonly List<ExploreBatchListItem> _listBatchItems = new List<ExploreBatchListItem>();
    private readonly List<RuneData> _listSellDataList = new List<RuneData>();
    private bool _bIsUseScrollAnim;
    private IEnumerator _processEndAnimationWait;
    private IEnumerator _processScrollAnimationWait;
    private bool _bOriAutoSellRune;

    protected override SubWindowType GetWindowType() { return SubWindowType.explorationBatchClear; }
    protected override WindowType GetParentType() { return WindowType.explorationPreparelist; }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        yield return StartCoroutine(GetRewardSlotLoad());
        SetRewardInit();
        if (autoSellRuneToggle != null) autoSellRuneToggle.isOn = DataStorage.PlayInfo.LoadExploreAutoSellRune() == 1;
        AcitveSkipButton(true);
        rewardAnimtor.SetTrigger("Start");
        RuneDataMgr.eventSellRuneListReward += RevAutoSellRune;
        ButtonClickEvent.eventButtonClick += OnButtonClick;
        // Taken after the stored setting is applied to the toggle, so that OnProcess_Close saves
        // only a change the player made in this window.
        _bOriAutoSellRune = autoSellRuneToggle.isOn;
        
        yield return null;
    }
    
    protected override System.Collections.IEnumerator OnProcess_Close()
    {
        RuneDataMgr.eventSellRuneListReward -= RevAutoSellRune;
        ButtonClickEvent.eventButtonClick -= OnButtonClick;
        if (_bOriAutoSellRune != autoSellRuneToggle.isOn)
        {
            DataStorage.PlayInfo.SaveExploreAutoSellRune(autoSellRuneToggle.isOn ? 1 : 0);
        }
        yield return null;
    }

    private void SetRewardInit()
    {
        AddBatchListItem();
        SetBatchListInit();
    }

    private void AddBatchListItem()
    {
        if (rewardListUi == null || rewardListUi.RewardslotGroup == null)
            return;

        if (_listBatchItems != null || _listBatchItems.Count > 0)
        {
            _listBatchItems.Clear();
        }
        
        var listRewardItems = rewardListUi.RewardslotGroup.rewardList;

        if (listRewardItems == null) return;

        // Collects the ExploreBatchListItem of each reward slot in order; slots without one are
        // skipped, so list positions can differ from slot positions.
        for (int i = 0; i < listRewardItems.Count; i++)
        {
            RewardItem rewardItem = listRewardItems[i];

            if (rewardItem == null) continue;

            ExploreBatchListItem batchItem =  rewardItem.gameObject.GetComponent<ExploreBatchListItem>();

            if (batchItem == null) continue;

                _listBatchItems.Add(batchItem);
            
        }
        

    }

    private void SetBatchListInit()
    {
        for (int i = 0; i < _listBatchItems.Count; i++)
        {
            // Items past the end of the results are hidden; e.g. 12 items and 7 results show items
            // 0 to 6 and hide 7 to 11.
            var isItem = i < _listRewardInfo.Count;

            _listBatchItems[i].gameObject.SetActive(isItem);

            if(isItem == false) continue;
            _listBatchItems[i].ItemInit(_listRewardInfo[i].isSuccess);
            ProtoDefine.GameProtocol.DefReward reward = _listRewardInfo[i].reward;
            // The param is passed and the flag set only when the reward type number equals 10;
            // rune abilities are wrapped only when the reward carries any.
            _listBatchItems[i].RewardSetting((GDE_RewardType)reward.type, reward.value, 
                reward.type == N_SCROLL_ANIM_COUNT ? (int)reward.param : 0, 
                reward.type == N_SCROLL_ANIM_COUNT, 
                reward.abilitys.Count > 0 ? new RuneAbilityInfo(reward.value, reward.abilitys) : null);
        }
    }

    /// <summary>
    /// Waits until the animator plays the named clip, then waits for that clip's length, and then
    /// calls OnClickSkipAnim; with no clip info it calls OnClickSkipAnim at once.
    /// </summary>
    private IEnumerator WaitAnimationEnd(string animationName)
    {
        if (GetCurrentAnimationClipInfo() == null)
        {
            OnClickSkipAnim();
            yield break;
        }

        while (GetCurrentAnimationClipInfo().name != animationName)
        {
            yield return null;
        }

        yield return new WaitForSeconds(GetCurrentAnimationClipInfo().length);

        OnClickSkipAnim();
    }

    private IEnumerator WaitScrollAnimation()
    {
        if (GetCurrentAnimationClipInfo() == null)
        {
            OnClickSkipAnim();
            yield break;
        }

        while (GetCurrentAnimationClipInfo().name != STR_ANIMATION_BASE_NAME + N_SCROLL_ANIM_COUNT)
        {
            yield return null;
        }

        yield return new WaitForSeconds(GetCurrentAnimationClipInfo().length);

        if (scrollRect != null && scrollRect.verticalScrollbar != null && scrollRect.verticalScrollbar.value > 0)
        {
            scrollRect.verticalScrollbar.value = 0;
        }
    }

    private AnimationClip GetCurrentAnimationClipInfo()
    {
        // Reads layer 0 only and takes the last entry of its clip info as the current clip.
        if (rewardAnimtor.GetCurrentAnimatorClipInfo(0) == null)
            return null;

        var current = rewardAnimtor.GetCurrentAnimatorClipInfo(0).Last().clip;
        
        return current;
    }

    /// <summary>
    /// Stops both waiting coroutines first so that neither can send a second AnyTouch later. It
    /// then sends AnyTouch, resets the scrollbar when scroll handling is in use, and hides the skip
    /// button.
    /// </summary>
    public void OnClickSkipAnim()
    {
        if (_processEndAnimationWait != null)
        {
            StopCoroutine(_processEndAnimationWait);
            _processEndAnimationWait = null;
        }
        if (_processScrollAnimationWait != null)
        {
            StopCoroutine(_processScrollAnimationWait);
            _processScrollAnimationWait = null;
        }
        rewardAnimtor.SetTrigger("AnyTouch");
        if (_bIsUseScrollAnim && scrollRect != null && scrollRect.verticalScrollbar != null && scrollRect.verticalScrollbar.value > 0)
        {
            scrollRect.verticalScrollbar.value = 0;
        }
        AcitveSkipButton(false);
    }

    private void OnClickMessageBox_Success(bool ok = true)
    {
        CloseWindow();
    }
    
    private void OnButtonClick(GameObject _obj)
    {
        if (autoSellRuneToggle.isOn)
        {
            AutoSellRune();
        }
        else
        {
            CloseWindow();
        }   
    }

    private void AcitveSkipButton(bool active)
    {
        if (skipAnimButton != null)
        {
            skipAnimButton.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// 모든 완료 응답이 올 때까지 기다렸다가 받은 결과를 보인다.
    /// </summary>
    private IEnumerator GetRewardSlotLoad()
    {
        // Polls each frame until NetworkMgr reports no request in flight, so the reward list is
        // complete before it is copied.
        while (NetworkMgr.GetInstance().isRequestingStatus())
            yield return null;

        _listRewardInfo = new List<ExploreRewardInfo>(ExploreTeamDataMgr.Instance.rewardInfoList);

        int gold = 0;
        // Sums only gold rewards; e.g. gold results of 100 and 250 among rune results give a total
        // of 350.
        for (int i = 0; i < _listRewardInfo.Count; ++i)
        {
            if ((int)GDE_RewardType.Gold == _listRewardInfo[i].reward.type)
                gold += _listRewardInfo[i].reward.value;
        }
        if (null != totalGoldLocalize)
            totalGoldLocalize.SetParam(gold.ToString());

        // More than 10 results turn scroll handling on; exactly 10 does not.
        _bIsUseScrollAnim = N_SCROLL_ANIM_COUNT < _listRewardInfo.Count;
    }

    /// <summary>
    /// 받은 룬 중 가진 것을 모두 판다. 팔 룬이 없으면 그냥 닫는다.
    /// </summary>
    private void AutoSellRune()
    {
        _listSellDataList.Clear();
        for (int i = 0; null != _listRewardInfo && i < _listRewardInfo.Count; ++i)
        {
            ProtoDefine.GameProtocol.DefReward reward = _listRewardInfo[i].reward;
            // A rune reward counts only if RuneDataMgr still finds it by param, so runes it cannot
            // find are left out of the sale.
            RuneData rune = ((int)GDE_RewardType.Rune == reward.type) ? RuneDataMgr.Instance.FindRune(reward.param) : null;
            if (null != rune)
                _listSellDataList.Add(rune);
        }

        // With nothing to sell, no request is sent and the window closes at once, because no sale
        // reply would come to close it.
        if (0 < _listSellDataList.Count)
            RuneDataMgr.Instance.TrySellRune(_listSellDataList);
        else
            CloseWindow();
    }

    /// <summary>
    /// 판매 응답이 오면 닫는다.
    /// </summary>
    private void RevAutoSellRune(List<ProtoDefine.GameProtocol.DefReward> _rewards)
    {
        _listSellDataList.Clear();
        CloseWindow();
    }
}
