using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoDefine;

public partial class SingleArenaWindow : MainWindow
{
    public List<GameObject> _ParticleChat;
    public int mapID = 1101;
    private int _lastPlayGrade = 0;

    protected override WindowType GetWindowType()
    {
        return WindowType.singleArena;
    }

    protected override void InitWindow()
    {
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        BattleHandle_Arena.eventSelectedRecordData += OnSelectedRecordData;
        UIMgr.eventOpenSubWindow += OnOpenSubWindow;
        UIMgr.eventClosedSubWindow += OnCloseSubWindow;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // 기록 리스트 선택 이벤트 해지
        BattleHandle_Arena.eventSelectedRecordData -= OnSelectedRecordData;

        UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
        UIMgr.eventClosedSubWindow -= OnCloseSubWindow;

        yield return null;
    }

    private IEnumerator OnProcess_ResetSeason()
    {
        while (true)
            yield return null;
    }

    void OnOpenSubWindow(SubWindowType _subWindowType)
    {
        // Opening a sub-window hides the chat particles, and closing it restores them.
        SetActive(false);
    }
    void OnCloseSubWindow(SubWindowType _subWindowType)
    {
        SetActive(true);
    }

    void SetActive(bool _active)
    {
        // Nothing happens if the list is unassigned, and empty slots are skipped.
        if (_ParticleChat == null)
            return;

        int nCount = _ParticleChat.Count;
        for (int i = 0; i < nCount; ++i)
        {
            if (null != _ParticleChat[i])
                _ParticleChat[i].SetActive(_active);
        }
    }

    /// <summary>
    /// 대전: 아레나 맵을 현재 전투로 하고 상대 고르기 창을 연다.
    /// </summary>
    public void OnClickBattle()
    {
        SingleArenaPrepareWindow.isRevengeMode = false;
        SingleArenaPrepareWindow.isFriendshipBattle = false;
        BattleHandle.SelectMap(mapID);
        UIMgr.OpenWindow(WindowType.singleArenaPrepare);
    }

    /// <summary>
    /// 방어: 방어 창을 열고 방어 팀을 지금 팀으로 한다 (열린 창의 목록과 자리가 그 팀을 그리고 고친다).
    /// </summary>
    public void OnClickDefense()
    {
        UIMgr.OpenWindow(WindowType.singleArenaDefense);
        BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.SingleArenaDefense, 0);
    }

    /// <summary>
    /// 기록에서 복수를 고르면 그 상대와의 복수 준비 창을 연다.
    /// </summary>
    void OnSelectedRecordData(ArenaRecordListData _record_data, BattleActorDataGroup _actor_group)
    {
        if (null == _record_data || null == _actor_group)
            return;

        SingleArenaPrepareWindow.isRevengeMode = true;
        SingleArenaPrepareWindow.isFriendshipBattle = false;
        BattleHandle.SelectMap(mapID);
        UIMgr.OpenWindow(WindowType.singleArenaPrepare);
    }
}
