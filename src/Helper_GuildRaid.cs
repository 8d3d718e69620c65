using UnityEngine;
using ProtoDefine;
using ProtoDefine.GameProtocol;

/// <summary>
/// Guild raid boss lookups shared by the raid manager and windows.
/// </summary>
public class Helper_GuildRaid
{
    public Helper_GuildRaid()
    {
    }

    /// <summary>
    /// Steps 1-4, 5-8 and 9-12 of a raid boss are fought on its MapID1, MapID2 and MapID3.
    /// </summary>
    public static int GetRaidMapID(GDS_ClientDefine.GDS_GuildRaidBoss _raid_boss, int _step)
    {
        if (null == _raid_boss || _step < 1 || 12 < _step)
        {
            return 0;
        }

        switch ((_step - 1) / 4)
        {
            case 0:     return _raid_boss.MapID1;
            case 1:     return _raid_boss.MapID2;
            default:    return _raid_boss.MapID3;
        }
    }

    /// <summary>
    /// Fills the boss info from the raid boss sheet: the map of the step and the boss actor of that
    /// map. A raid boss id of 0 leaves it cleared (no boss).
    /// </summary>
    public static void SetBossInfo(GuildRaidBossInfo _info, int _raid_boss_id, int _step, int _level, long _hp, long _max_hp)
    {
        _info.Clear();

        _info.bossRaidInfo = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_GuildRaidBoss>(_raid_boss_id);
        if (null == _info.bossRaidInfo)
        {
            return;
        }

        _info.step = _step;
        _info.bossLv = _level;
        _info.bossHP = _hp;
        _info.bossMaxHP = _max_hp;
        _info.mapId = GetRaidMapID(_info.bossRaidInfo, _step);

        GDS_ClientDefine.GDS_MapMobInfo mob_info = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(_info.mapId);
        if (null != mob_info)
        {
            _info.boss = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(mob_info.BossActor);
        }
    }
}
