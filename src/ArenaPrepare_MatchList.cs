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
    private IEnumerator _processRefreshRemainTime;

    #region Monobehavior
    /// <summary>
    /// The event is subscribed only while enabled so a hidden list ignores updates.
    /// </summary>
    private void OnEnable()
    {
        BattleHandle_Arena.eventMatchList += OnUpdateMatchList;

        UpdateMyScore();

        // The countdown runs only while UpdateRefreshRemainTime reports time remaining.
        if (UpdateRefreshRemainTime())
            StartProcess_RefreshRemainTime();
    }

    private void OnDisable()
    {
        if (null != _processRefreshRemainTime)
        {
            // StopCoroutine needs the stored enumerator; clearing it afterwards allows a restart
            // on the next enable.
            StopCoroutine(_processRefreshRemainTime);
            _processRefreshRemainTime = null;
        }

        BattleHandle_Arena.eventMatchList -= OnUpdateMatchList;
    }
    #endregion

    #region Refresh Process
    private void StartProcess_RefreshRemainTime()
    {
        // Guard so at most one countdown coroutine runs.
        if (null == _processRefreshRemainTime)
        {
            _processRefreshRemainTime = OnProcess_RefreshRemainTime();
            StartCoroutine(_processRefreshRemainTime);
        }
    }

    /// <summary>
    /// Polls once per second, then clears the field when the timer has ended.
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
