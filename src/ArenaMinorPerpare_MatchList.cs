/*
 * Drives the minor-arena opponent list panel. While enabled it listens to
 * BattleHandle_ArenaMinor.eventMatchList, keeps the latest list and lets the scroll content pull
 * each visible row's data through a callback wired in Awake. Start either requests the first list
 * or, when TryPVPMatchList_First returns false, shows the list the handle already holds. Every
 * list update also redraws the player's score and streak and starts a one-second countdown
 * coroutine. That coroutine shows the time left until the next refresh and ends itself at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using ProtoDefine;

public partial class ArenaMinorPerpare_MatchList : MonoBehaviour
{
    /// <summary> 매치 적 목록 스크롤 </summary>
    public ScrollRect metchEnemyScrollRect;
	/// <summary> 연승 확률 Description </summary>
    public ArenaWinningStreakDesc winningStreakDesc;
	/// <summary> 현재 점수 </summary>
    public Text myScoreText;
	/// <summary> 갱신 남은 시간 </summary>
    public Text refreshRemainTimeText;

    private ScrollContent_ArenaMatchListItem _scrollContent;
    /// <summary>
    /// Holds the running countdown, or null when none runs. The null check in
    /// StartProcess_RefreshRemainTime relies on it so repeated list updates never start a second
    /// coroutine.
    /// </summary>
    private IEnumerator _processRefreshRemainTime;

    #region Monobehavior
    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a hidden panel ignores new lists until it
        // is shown again.
        BattleHandle_ArenaMinor.eventMatchList += OnUpdateMatchList;

        UpdateMyScore();

        // The coroutine is started only while time remains; a zero remainder just leaves "00:00"
        // on the label.
        if (UpdateRefreshRemainTime())
            StartProcess_RefreshRemainTime();
    }

    private void OnDisable()
    {
        if (null != _processRefreshRemainTime)
        {
            StopCoroutine(_processRefreshRemainTime);
            // Cleared so the next OnEnable or list update can start a fresh countdown.
            _processRefreshRemainTime = null;
        }

        BattleHandle_ArenaMinor.eventMatchList -= OnUpdateMatchList;
    }
    #endregion

    #region Refresh Process
    private void StartProcess_RefreshRemainTime()
    {
        if (null == _processRefreshRemainTime)
        {
            _processRefreshRemainTime = OnProcess_RefreshRemainTime();
            StartCoroutine(_processRefreshRemainTime);
        }
    }

    private IEnumerator OnProcess_RefreshRemainTime()
    {
        // Redraws the label every second until the remaining ticks reach zero, then clears the
        // field itself.
        while (UpdateRefreshRemainTime())
        {
            yield return new WaitForSeconds(1.0f);
        }

        _processRefreshRemainTime = null;
    }
    #endregion

    /// <summary>
    /// Starts empty, so row callbacks that arrive before the first list leave the rows untouched.
    /// </summary>
    private List<ArenaMatchListData> _matchList = new List<ArenaMatchListData>();

    private void Awake()
    {
        if (null != metchEnemyScrollRect)
        {
            // Rows are not filled directly; the scroll content asks for each row's data through
            // OnUpdateMatchListItem.
            _scrollContent = metchEnemyScrollRect.content.GetComponent<ScrollContent_ArenaMatchListItem>();
            if (null != _scrollContent)
                _scrollContent.eventItemUpdate = OnUpdateMatchListItem;
        }
    }

    private void Start()
    {
        // 처음 보일 때 상대 목록: 받은 것이 없으면 처음 목록을 묻는다
        BattleHandle_ArenaMinor handle = (BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor);
        if (false == handle.TryPVPMatchList_First())
            OnUpdateMatchList(handle.matchList);
    }

    private void OnUpdateMatchList(List<ArenaMatchListData> _list)
    {
        // The handle's list is kept by reference. The scroll content only receives the count and
        // reads entries back by index.
        _matchList = _list;
        if (null != _scrollContent)
            _scrollContent.TryListUpdate(_list.Count);

        UpdateMyScore();
        if (UpdateRefreshRemainTime())
            StartProcess_RefreshRemainTime();
    }

    private void OnUpdateMatchListItem(int _index, ArenaMatchListItem _item)
    {
        // Indexes outside the stored list are ignored and the row keeps its old contents.
        if (0 <= _index && _index < _matchList.Count)
            _item.Init(_matchList[_index]);
    }

    private void UpdateMyScore()
    {
        // The handle is cast directly to the minor-arena type; its current score and win streak
        // feed the two displays.
        BattleHandle_ArenaMinor handle = (BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor);
        if (null != myScoreText)
            myScoreText.text = handle.curScore.ToString();
        if (null != winningStreakDesc)
            winningStreakDesc.Init(handle.winningStreak);
    }

    /// <summary>
    /// 상대 목록을 다시 받을 때까지 남은 시간 (분:초). 남아 있으면 true.
    /// </summary>
    private bool UpdateRefreshRemainTime()
    {
        // Remaining time comes from ArenaDataMgr as ticks for the ArenaMinor map.
        System.TimeSpan remain = new System.TimeSpan(ArenaDataMgr.Instance.GetMatchRefreshRemainTick(GDE_MapType.ArenaMinor));
        if (null != refreshRemainTimeText)
            refreshRemainTimeText.text = string.Format("{0:D2}:{1:D2}", (int)remain.TotalMinutes, remain.Seconds);

        // A remainder of zero or less returns false, which stops the countdown coroutine.
        return 0 < remain.Ticks;
    }
}
