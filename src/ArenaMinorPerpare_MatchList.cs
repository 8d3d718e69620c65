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

    /// <summary>
    /// Subscription is tied to enable state so a hidden list does not react to match list updates.
    /// </summary>
    private ScrollContent_ArenaMatchListItem _scrollContent;
    private IEnumerator _processRefreshRemainTime;

    #region Monobehavior
    private void OnEnable()
    {
        BattleHandle_ArenaMinor.eventMatchList += OnUpdateMatchList;

        // Score and timer are refreshed on every enable because values may have changed while
        // hidden.
        UpdateMyScore();

        // The countdown coroutine starts only when UpdateRefreshRemainTime reports time still
        // remaining.
        if (UpdateRefreshRemainTime())
            StartProcess_RefreshRemainTime();
    }

    private void OnDisable()
    {
        if (null != _processRefreshRemainTime)
        {
            // StopCoroutine needs the same IEnumerator instance, so the field is kept until here
            // and then cleared to allow a restart.
            StopCoroutine(_processRefreshRemainTime);
            _processRefreshRemainTime = null;
        }

        BattleHandle_ArenaMinor.eventMatchList -= OnUpdateMatchList;
    }
    #endregion

    #region Refresh Process
    private void StartProcess_RefreshRemainTime()
    {
        // The null check prevents a second countdown from running alongside the first.
        if (null == _processRefreshRemainTime)
        {
            _processRefreshRemainTime = OnProcess_RefreshRemainTime();
            StartCoroutine(_processRefreshRemainTime);
        }
    }

    /// <summary>
    /// Ticks once per second until UpdateRefreshRemainTime returns false, then clears the field so
    /// the next enable can start a new countdown.
    /// </summary>
    private IEnumerator OnProcess_RefreshRemainTime()
    {
        while (UpdateRefreshRemainTime())
        {
            yield return new WaitForSeconds(1.0f);
        }

        _processRefreshRemainTime = null;
    }
    #endregion
}
