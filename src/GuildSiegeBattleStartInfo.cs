/*
 * Shows a siege tower's defender, their deployed heroes and the defense log, all from a tower log
 * passed to Init. The log is kept so the scroll view can fill rows from it on demand, and so the
 * start button can hand it to the siege prepare window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeBattleStartInfo : MonoBehaviour
{
    // status
    public GameObject emptyMsg;

    // top
    public GuildMemberUI attackMemberUI;
    
    // center
    public ActorDeploymentGroupUI deplymentGroupUI;

    // bottom
    public Button startBtn;
    public ScrollContent_GuildSiegeOtherHistoryListItem scrollContent; // scroll view

    // prev data
    private GWarTowerLog _towerLog;

    public void Init(GWarTowerLog _tower_log)
    {
        // Stored even when null; a null log leaves every widget as it was.
        _towerLog = _tower_log;

        if (null != _towerLog)
        {
            InitDeplyment();
            InitLog();
        }
    }

    private void OnScrollUpdateListItem(int _item_index, GuildSiegeOtherHistoryListItem _instance)
    {
        // Rows outside the log's range and null entries are skipped.
        if (null != _towerLog.logs && 0 <= _item_index && _item_index < _towerLog.logs.Count)
        {
            GWarTowerLog.GWarDefenseLog _log = _towerLog.logs[_item_index];
            if (null != _log)
            {
                _instance.Init(
                    _log.gwarPlayer,
                    _log.playResult,
                    _log.kill
                    );
            }
        }
    }

    /// <summary>
    /// The start button: the tower's defender is attacked from the siege prepare window.
    /// </summary>
    public void OnClickStart()
    {
        // The log is placed in the window's static field before the window is opened, so it is
        // already in place once the window opens.
        GuildSiegePrepareWindow.towerLog = _towerLog;
        UIMgr.OpenWindow(WindowType.guildSiegePrepare);
    }

    // method

    #region Method private: 
    private void InitDeplyment()
    {
        if (null != attackMemberUI)
        {
            attackMemberUI.Init(_towerLog.accountSerial, _towerLog.profileHeroID, _towerLog.level, _towerLog.ninkName, 0, _towerLog.arenaGrade, _towerLog.arenaScore, false);
        }

        if (null != deplymentGroupUI)
        {
            deplymentGroupUI.Init(_towerLog.heros);
        }
    }

    private void InitLog()
    {
        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_towerLog.logs.Count);
        }

        SetEmptyMsg(_towerLog.logs.Count);
    }

    private void SetEmptyMsg(int _data_count)
    {
        if (null != emptyMsg)
        {
            bool isEmpty = (0 == _data_count);
            // The empty message shows only when the log has no entries.
            UIMgr.SetActive(emptyMsg, isEmpty);
        }
    }

    #endregion

    // event unity message

    #region Event unity message: 
    private void Awake()
    {
        if (null != scrollContent)
        {
            // Bound once here; the list that Init refreshes fills its rows through this callback.
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }
    }
    #endregion
}
