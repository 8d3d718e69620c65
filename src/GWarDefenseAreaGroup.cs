using System;
using System.Collections.Generic;
using System.Linq;


//====================================================================================
// 방어수호대 지역별 그룹
//====================================================================================
public partial class GWarDefenseAreaGroup
{
    // 현재 지역 스크립트
    private GDS_ClientDefine.GDS_GuildWarDefenseArea _areaScript;
    // 구역에 배치된 수호대 정보
    private List<GWarDefensePlayerInfo> _defenseInfoList;



    // 모두 격파했는지 체크 : 모든 타워의 HP가 0 이하인지
    public bool isAllClear
    {
        // Also true for an empty group, because remainTotalHP starts at 0.
        get { return 0 >= remainTotalHP; }
    }

    // 남은 체력 합계
    public int remainTotalHP { get; private set; }
    // 격파시 보너스 점수
    public int clearBonus
    {
        get { return (null != _areaScript) ? _areaScript.ClearBonus : 0; }
    }
    // 방어 정보 리스트
    public List<GWarDefensePlayerInfo> defenseInfoList
    {
        get { return _defenseInfoList; }
    }



    public GWarDefenseAreaGroup(int _area_script_id)
    {
        _areaScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_GuildWarDefenseArea>(_area_script_id);
        _defenseInfoList = new List<GWarDefensePlayerInfo>();
    }

    // 초기화
    public void Clear()
    {
        remainTotalHP = 0;
        // The list is cleared but not reallocated. It must be created elsewhere in this partial
        // class before Clear is first called.
        _defenseInfoList.Clear();
    }

    // 수호대 정보 추가
    public void AddDefensePlayer(GWarDefensePlayerInfo _defense_player)
    {
        if (null == _defense_player)
        {
            return;
        }
        // The duplicate check is by reference, so the same player object is never counted twice
        // into the HP total.
        if (true == _defenseInfoList.Contains(_defense_player))
        {
            return;
        }

        _defenseInfoList.Add(_defense_player);

        // Sums per-player remaining HP. For example, three towers at 100, 40 and 0 give 140.
        remainTotalHP += _defense_player.remainHP;
    }
}
