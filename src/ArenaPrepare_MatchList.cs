/*
 * Drives the arena opponent list panel. While enabled it listens to
 * BattleHandle_Arena.eventMatchList, keeps the latest list and lets the scroll content pull each
 * row's data through the callback set in Awake. On Start it asks for the first list, or, when
 * TryPVPMatchList_First returns false, shows the handle's current list. Each update refreshes the
 * score and streak display and starts a one-second countdown coroutine toward the next list
 * refresh; the coroutine clears itself at zero and is stopped on disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using ProtoDefine;

public partial class ArenaPrepare_MatchList : MonoBehaviour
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
    /// Running countdown or null. StartProcess_RefreshRemainTime checks it so only one coroutine
    /// runs at a time.
    /// </summary>
    private IEnumerator _processRefreshRemainTime;

    #region Monobehavior
    private void OnEnable()
    {
        // Paired with the removal in OnDisable so the panel reacts to list changes only while
        // visible.
        BattleHandle_Arena.eventMatchList += OnUpdateMatchList;

        UpdateMyScore();

        if (UpdateRefreshRemainTime())
            StartProcess_RefreshRemainTime();
    }

    private void OnDisable()
    {
        if (null != _processRefreshRemainTime)
        {
            StopCoroutine(_processRefreshRemainTime);
            // Reset so a later enable or list update can start a new countdown.
            _processRefreshRemainTime = null;
        }

        BattleHandle_Arena.eventMatchList -= OnUpdateMatchList;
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
        // One label update per second until no time remains, after which the field clears itself.
        while (UpdateRefreshRemainTime())
        {
            yield return new WaitForSeconds(1.0f);
        }

        _processRefreshRemainTime = null;
    }
    #endregion

    /// <summary>
    /// Empty until a list arrives, so early row callbacks change nothing.
    /// </summary>
    private List<ArenaMatchListData> _matchList = new List<ArenaMatchListData>();

    private void Awake()
    {
        if (null != metchEnemyScrollRect)
        {
            // The scroll content requests row data through OnUpdateMatchListItem instead of
            // receiving the list.
            _scrollContent = metchEnemyScrollRect.content.GetComponent<ScrollContent_ArenaMatchListItem>();
            if (null != _scrollContent)
                _scrollContent.eventItemUpdate = OnUpdateMatchListItem;
        }
    }

    private void Start()
    {
        // 처음 보일 때 상대 목록: 받은 것이 없으면 처음 목록을 묻는다
        BattleHandle_Arena handle = (BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena);
        if (false == handle.TryPVPMatchList_First())
            OnUpdateMatchList(handle.matchList);
    }

    private void OnUpdateMatchList(List<ArenaMatchListData> _list)
    {
        // Stored by reference; TryListUpdate receives only the count, and rows read entries back
        // by index.
        _matchList = _list;
        if (null != _scrollContent)
            _scrollContent.TryListUpdate(_list.Count);

        UpdateMyScore();
        if (UpdateRefreshRemainTime())
            StartProcess_RefreshRemainTime();
    }

    private void OnUpdateMatchListItem(int _index, ArenaMatchListItem _item)
    {
        // Out-of-range indexes are ignored, leaving that row as it was.
        if (0 <= _index && _index < _matchList.Count)
            _item.Init(_matchList[_index]);
    }

    private void UpdateMyScore()
    {
        // Direct cast to BattleHandle_Arena; its score and win streak fill the two displays.
        BattleHandle_Arena handle = (BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena);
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
        System.TimeSpan remain = new System.TimeSpan(ArenaDataMgr.Instance.GetMatchRefreshRemainTick(GDE_MapType.Arena));
        if (null != refreshRemainTimeText)
            refreshRemainTimeText.text = string.Format("{0:D2}:{1:D2}", (int)remain.TotalMinutes, remain.Seconds);

        // False at zero or below, which ends the countdown loop.
        return 0 < remain.Ticks;
    }
}
