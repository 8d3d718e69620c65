/*
 * Sorts a match's defense players into a fixed array of five area groups. The constructor creates
 * each group with the area script id that Helper_GuildWar.FindAreaScriptID_ByTowerGroupIndex gives
 * for its array index. Update rebuilds every group from scratch on each call: it places each
 * player in the group Helper_GuildWar.FindTowerGroupIndex reports and drops players whose index is
 * not valid.
 */
using System.Collections.Generic;


//====================================================================================
// 방어수호대 구역
//====================================================================================
public class GWarDefenseArea
{
    private GWarDefenseAreaGroup[] _group = new GWarDefenseAreaGroup[5];



    public GWarDefenseArea()
    {
        // All five groups are created here, so later code indexes the array without null checks.
        for (int area_length = _group.Length, i = 0; i < area_length; i++)
        {
            // 배열에 사용하는 다이렉트 인덱스 형태로 클라스 생성
            int script_id = Helper_GuildWar.FindAreaScriptID_ByTowerGroupIndex(i);
            _group[i] = new GWarDefenseAreaGroup(script_id);
            // 값 초기화
            _group[i].Clear();
        }
    }



    public GWarDefenseAreaGroup[] group
    {
        get { return _group; }
    }



    // 방어수호대 정보 갱신
    public void Update(List<GWarDefensePlayerInfo> _defense_players)
    {
        // Clearing first stops a player who moved or left since the previous call from lingering.
        // A null list leaves every group empty.
        ClearAll();

        if (null == _defense_players)
        {
            return;
        }
        int defense_count = _defense_players.Count;
        for (int i = 0; i < defense_count; i++)
        {
            // 방어자를 배치 할수 있는 그룹에 배치
            AddDefensePlayer(_defense_players[i]);
        }
    }



    // 방어수호대 정보 검색
    public void Find()
    {
    }



    // 모든 그룹 초기화
    private void ClearAll()
    {
        for (int area_length = _group.Length, i = 0; i < area_length; i++)
        {
            // 값 초기화
            _group[i].Clear();
        }
    }
    // 방어자를 해당 그룹에 배치
    private void AddDefensePlayer(GWarDefensePlayerInfo _defense_player)
    {
        int group_index = Helper_GuildWar.FindTowerGroupIndex(_defense_player);
        if (false == Helper_GuildWar.IsValidTowerGroupIndex(group_index))
        {
            // A player with an invalid group index is dropped without a log.
            return;
        }
        _group[group_index].AddDefensePlayer(_defense_player);
    }
}
