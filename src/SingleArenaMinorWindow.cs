using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoDefine;

// 관장전은 ArenaWindow와 거의 동일
// ArenaMinorMyRankUI, ArenaMinorRankListGroupUI, ArenaMinorSeasonTimer, BattleHandle_ArenaMinor, ArenaScrollListType 참조
public partial class SingleArenaMinorWindow : MainWindow
{
    public List<GameObject> _ParticleChat;
    public int mapID = 1102;
    private int _lastPlayGrade = 0;

    protected override WindowType GetWindowType()
    {
        return WindowType.singleArenaMinor;
    }

    protected override void InitWindow()
    {
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        BattleHandle_ArenaMinor.eventSelectedRecordData += OnSelectedRecordData;
        UIMgr.eventOpenSubWindow += OnOpenSubWindow;
        UIMgr.eventClosedSubWindow += OnCloseSubWindow;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // 기록 리스트 선택 이벤트 해지
        BattleHandle_ArenaMinor.eventSelectedRecordData -= OnSelectedRecordData;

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
        // The chat particles are hidden while a sub-window is open and shown again when it closes.
        SetActive(false);
    }
    void OnCloseSubWindow(SubWindowType _subWindowType)
    {
        SetActive(true);
    }

    void SetActive(bool _active)
    {
        // A null list is skipped, and null entries inside it are skipped as well.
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
        SingleArenaMinorPerpareWindow.isRevengeMode = false;
        SingleArenaMinorPerpareWindow.isFriendshipBattle = false;
        BattleHandle.SelectMap(mapID);
        UIMgr.OpenWindow(WindowType.singleArenaMinorPrepare);
    }

    /// <summary>
    /// 방어: 방어 창을 열고 관장전 방어 팀을 지금 팀으로 한다 (열린 창의 목록과 자리가 그 팀을 그리고 고친다).
    /// </summary>
    public void OnClickDefense()
    {
        UIMgr.OpenWindow(WindowType.singleArenaMinorDefense);
        BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.SingleArenaMinorDefense, 0);
    }

    /// <summary>
    /// 기록에서 복수를 고르면 그 상대와의 복수 준비 창을 연다.
    /// </summary>
    void OnSelectedRecordData(ArenaRecordListData _record_data, BattleActorDataGroup _actor_group)
    {
        if (null == _record_data || null == _actor_group)
            return;

        SingleArenaMinorPerpareWindow.isRevengeMode = true;
        SingleArenaMinorPerpareWindow.isFriendshipBattle = false;
        BattleHandle.SelectMap(mapID);
        UIMgr.OpenWindow(WindowType.singleArenaMinorPrepare);
    }
}
