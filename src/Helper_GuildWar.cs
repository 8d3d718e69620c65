using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

public class Helper_GuildWar
{
    public Helper_GuildWar()
    {
    }

    /// <summary>
    /// gwar_area_info 에서 사용하는 스크립트 아이디와
    /// 그룹 인덱스와의 변환.
    /// 1~5(스크립트)
    /// 0~4(타워 그룹 인덱스)
    /// </summary>
    public static int FindAreaScriptID_ByTowerGroupIndex(int _tower_group_index)
    {
        // Returns 0 when the group index is outside 0..4.
        int _script_id = 0;

        if (true == IsValidTowerGroupIndex(_tower_group_index))
        {
            _script_id = _tower_group_index + 1;
        }

        return _script_id;
    }

    /// <summary>
    /// tower_script_id와 별개로 서버에서 내려오는 슬롯 번호로 타워 그룹 인덱스 검색
    /// </summary>
    public static int FindTowerGroupIndex(GWarDefensePlayerInfo _defense_player)
    {
        if (null != _defense_player)
        {
            int _member_tower_index = 0;
            int _tower_group_index  = 0;

            // Server slots start at 1; e.g. slot 12 gives tower 11, which gives group 2.
            if (0 < _defense_player.slot)
            {
                // 서버 슬롯 인덱스에서 타워 인덱스로 변환
                _member_tower_index = _defense_player.slot - 1;

                if (true == IsValidTowerIndex(_member_tower_index))
                {
                    // 타워 인덱스에서 타워 그룹 인덱스로 변환
                    _tower_group_index = TowerIndexToGroupIndex(_member_tower_index);

                    if (true == IsValidTowerGroupIndex(_tower_group_index))
                    {
                        return _tower_group_index;
                    }
                }
            }

            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogErrorFormat("Helper_GuildWar::FindGroupIndex() invalid group index. serverSlotIndex='{0}' towerIndex='{1}' groupIndex='{2}'", _defense_player.slot, _member_tower_index, _tower_group_index);
        }
        else if (UnityEngine.Debug.isDebugBuild)
        {
            UnityEngine.Debug.LogErrorFormat("Helper_GuildWar::FindGroupIndex() invalid group index. GWarDefensePlayerInfo is null");
        }

        // -1 marks an invalid or missing slot.
        return -1;
    }

    /// <summary>
    /// 올바른 타워 인덱스인지 확인
    /// </summary>
    public static bool IsValidTowerIndex(int _index)
    {
        if (0 <= _index && _index < GameDB.Guild.GuildWarMaxMember)
            return true;

        return false;
    }

    /// <summary>
    /// 타워 인덱스를 타워 그룹 인덱스로 변환
    /// 0-4
    /// </summary>
    public static int TowerIndexToGroupIndex(int _slot_index)
    {
        // Five towers per group: towers 0-4 are group 0, 5-9 are group 1.
        int _group_index = _slot_index / 5;

        return _group_index;
    }

    /// <summary>
    /// 올바른 타워 그룹 인덱스인지 확인
    /// </summary>
    public static bool IsValidTowerGroupIndex(int _group_index)
    {
        // The group count is fixed at 5, apart from GuildWarMaxMember.
        int _group_count = 5;
        
        if (0 <= _group_index && _group_index < _group_count)
            return true;

        return false;
    }
}
