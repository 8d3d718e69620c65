/*
 * Gathers static battle-stage queries: camera sizing for the screen's aspect ratio, map-type
 * classification, map names from the map data sheet, and lookups into scenario and map-mob
 * records. It also picks targets by HP, matches elements and reads the repeat-battle options saved
 * in PlayerPrefs. The map-type checks are independent equality tests and some sets overlap; for
 * example, Scenario, Daily, the hero dungeons and the endless-tower types count as PvE and also
 * have their own narrower checks. The record lookups share one pattern, returning a sentinel of
 * -1, 0, null or false for a null record or an index that matches no slot.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Helper_BattleStage
{
    public static float GetScreenToOrthographicSize( Camera _camera, out float _default_size )
    {
        // The out value is the camera's current orthographic size. When the camera is null, both
        // the out value and the result are 0.
        _default_size = 0.0f;

        if( null != _camera )
        {
            _default_size = _camera.orthographicSize;

            float default_Ratio  = 16.0f / 9.0f;
            float current_Ratio  = (float)Screen.width      / (float)Screen.height;

            // The result equals 2·size − size·current/(16:9). With a size of 4.5, 16:9 gives 4.5,
            // 4:3 gives 4.5 + 1.125 = 5.625, and 21:9 gives about 3.09, so wider screens get a
            // smaller size.
            float ratioSize      = _default_size - ( ( _default_size * current_Ratio ) / default_Ratio );

            return _default_size + ratioSize;
        }

        return 0.0f;
    }

    public static float GetScreenToOrthographicSize( float _x, float _y )
    {
        // Uses the same formula with a fixed base size of 4.5 and an explicit width and height.
        // For example, 1920 by 1080 returns 4.5 and 1024 by 768 returns 5.625.
        float std_orthosize  = 4.5f;
        float std_Ratio      = 16.0f / 9.0f;
        float cur_Ratio      = _x/_y;
        float overSize       = std_orthosize - (( std_orthosize * cur_Ratio )/ std_Ratio );
        return std_orthosize + overSize;
    }

    /// <summary>
    /// The name of a content: the localized name of the first map of its type.
    /// </summary>
    public static string GetMapName( GDE_MapType _map_type )
    {
        // Returns the localized name of the first matching entry in the data list's enumeration
        // order. Returns an empty string when no map has the type.
        foreach ( GDS_ClientDefine.GDS_Map map in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_MapMgr>().DataList.Values )
        {
            if ( map.MapType == _map_type )
                return LocalizeMgr.GetLocalizeString( map.InName );
        }
        return string.Empty;
    }

    public static bool IsScenarioMap( GDE_MapType _map_type )
    {
        if( GDE_MapType.Scenario == _map_type )
            return true;

        return false;
    }

    public static bool IsPveMap( GDE_MapType _map_type )
    {
        // PvE covers these eight types. DungeonBoss, Expedition and GuildRaid have their own
        // checks but are not counted here.
        if (    GDE_MapType.SpecialDungeon      == _map_type
            ||  GDE_MapType.HeroDungeon         == _map_type
            ||  GDE_MapType.Event_HeroDungeon   == _map_type
            ||  GDE_MapType.EndlessTowerBoss    == _map_type
            ||  GDE_MapType.AncientGodRaid      == _map_type
            ||  GDE_MapType.Scenario            == _map_type
            ||  GDE_MapType.Daily               == _map_type
            ||  GDE_MapType.EndlessTower        == _map_type )
            return true;

        return false;
    }

    public static bool IsPvpMap( GDE_MapType _map_type )
    {
        // PvP is the four arena types plus GuildSiege. IsArenaMap below is the same set without
        // GuildSiege.
        if (    GDE_MapType.ArenaMinor    == _map_type
            ||  GDE_MapType.ArenaWorld    == _map_type
            ||  GDE_MapType.Arena         == _map_type
            ||  GDE_MapType.TeamArena     == _map_type
            ||  GDE_MapType.GuildSiege    == _map_type )
            return true;

        return false;
    }

    public static bool IsArenaMap( GDE_MapType _map_type )
    {
        if (    GDE_MapType.ArenaMinor == _map_type
            ||  GDE_MapType.ArenaWorld == _map_type
            ||  GDE_MapType.Arena      == _map_type
            ||  GDE_MapType.TeamArena  == _map_type )
            return true;

        return false;
    }

    public static bool IsSingleArenaMap( GDE_MapType _map_type )
    {
        // Only the single Arena type counts here; TeamArena has its own check.
        if( GDE_MapType.Arena == _map_type )
            return true;

        return false;
    }

    public static bool IsTeamArenaMap( GDE_MapType _map_type )
    {
        if( GDE_MapType.TeamArena == _map_type )
            return true;

        return false;
    }

    public static bool IsDungeonBossMap( GDE_MapType _map_type )
    {
        if( GDE_MapType.DungeonBoss == _map_type )
            return true;

        return false;
    }

    public static bool IsDailyMap( GDE_MapType _map_type )
    {
        if( GDE_MapType.Daily == _map_type )
            return true;

        return false;
    }

    public static bool IsSpecialDungeonMap( GDE_MapType _map_type )
    {
        if( GDE_MapType.SpecialDungeon == _map_type )
            return true;

        return false;
    }
    public static bool IsAncientDungeonMap( GDE_MapType _map_type )
    {
        if (GDE_MapType.AncientGodRaid == _map_type)
            return true;

        return false;
    }
    public static bool IsHeroDungeonMap( GDE_MapType _map_type )
    {
        // Both the regular and the event hero dungeons count.
        if( GDE_MapType.HeroDungeon == _map_type
            || GDE_MapType.Event_HeroDungeon == _map_type)
            return true;

        return false;
    }

    public static bool IsExpeditionMap( GDE_MapType _map_type )
    {
        if( GDE_MapType.Expedition == _map_type )
            return true;

        return false;
    }

    public static bool IsGuildRaidMap( GDE_MapType _map_type )
    {
        if( GDE_MapType.GuildRaid == _map_type )
            return true;

        return false;
    }

    public static bool IsGuildSiegeMap( GDE_MapType _map_type )
    {
        if( GDE_MapType.GuildSiege == _map_type )
            return true;

        return false;
    }

    public static bool IsEndlessTowerMap( GDE_MapType _map_type )
    {
        // The endless tower's boss type also counts as an endless-tower map.
        if( GDE_MapType.EndlessTower == _map_type
            || GDE_MapType.EndlessTowerBoss == _map_type )
            return true;

        return false;
    }

    public static Actor FindLowestHpMemberOf( Actor actor )
    {
        if( null != actor && null != actor.battleStage )
        {
            // The candidates are the stage's actors that share the given actor's actorType.
            List<Actor> memberList = actor.battleStage.GetActorList( actor.actorType );

            Actor      result         = actor;
            // The search starts from the actor itself, so the actor is returned when no member has
            // a lower positive HP. Ties keep the earlier candidate, and members at 0 HP or below
            // are never chosen. If the actor's own HP is 0, no living member can beat it.
            int        lowestHp       = actor.actorStatus.GetCurHP();

            for( int i = 0, iMax = memberList.Count; i < iMax; ++i )
            {
                int compareHP = memberList[i].actorStatus.GetCurHP();
                if( compareHP > 0 && lowestHp > compareHP )
                {
                    result = memberList[i];
                    lowestHp = compareHP;
                }
            }

            return result;
        }

        return null;
    }

    public static int GetScenarioMapIndex( GDS_ClientDefine.GDS_Scenario _scenario_script, int _map_id )
    {
        if( null != _scenario_script )
        {
            // Returns the 0-based slot of the first MapID field equal to the map id, so a
            // duplicate id resolves to the earlier slot. A null record or no match gives -1.
            if( _map_id == _scenario_script.MapID1 )  return 0;
            if( _map_id == _scenario_script.MapID2 )  return 1;
            if( _map_id == _scenario_script.MapID3 )  return 2;
            if( _map_id == _scenario_script.MapID4 )  return 3;
            if( _map_id == _scenario_script.MapID5 )  return 4;
            if( _map_id == _scenario_script.MapID6 )  return 5;
            if( _map_id == _scenario_script.MapID7 )  return 6;
            if( _map_id == _scenario_script.MapID8 )  return 7;
            if( _map_id == _scenario_script.MapID9 )  return 8;
            if( _map_id == _scenario_script.MapID10 ) return 9;
        }

        return -1;
    }

    public static int GetBattleEventID( GDS_ClientDefine.GDS_MapMobInfo _script, int _field_index )
    {
        // Only field indices 0 to 2 have an event id. A negative index passes the bound test but
        // matches no case, so it returns 0, as a null record does.
        if( null != _script && _field_index < 3 )
        {
            switch( _field_index )
            {
            case 0: return _script.S1EventID;
            case 1: return _script.S2EventID;
            case 2: return _script.S3EventID;
            }
        }

        return 0;
    }

    public static bool FindFieldEnemyPosIndex( GDS_ClientDefine.GDS_MapMobInfo _script, int _field_index, out List<BattleActorData> _result )
    {
        // Uses the same bounds as GetBattleEventID. A negative index builds an empty list and then
        // ends with false and a null result.
        if( null != _script && _field_index < 3 )
        {
            _result = new List<BattleActorData>();

            BattleActorData battleActorData;
                battleActorData = new BattleActorData();
            // Each field reads its five actor slots and skips any slot whose actor id is 0. The
            // six stat ratios come from the record itself and apply equally to every slot.
            if( 0 == _field_index )
            {
                if( _script.S1Actor1 != 0 )
                {
                    battleActorData.InitData_InField( _script.S1Actor1, _script.S1Actor1Level, 0, 0, _script.S1Actor1Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S1Actor2 != 0 )
                {
                    battleActorData.InitData_InField( _script.S1Actor2, _script.S1Actor2Level, 0, 0, _script.S1Actor2Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S1Actor3 != 0 )
                {
                    battleActorData.InitData_InField( _script.S1Actor3, _script.S1Actor3Level, 0, 0, _script.S1Actor3Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S1Actor4 != 0 )
                {
                    battleActorData.InitData_InField( _script.S1Actor4, _script.S1Actor4Level, 0, 0, _script.S1Actor4Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S1Actor5 != 0 )
                {
                    battleActorData.InitData_InField( _script.S1Actor5, _script.S1Actor5Level, 0, 0, _script.S1Actor5Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
            }
            else if( 1 == _field_index )
            {
                if( _script.S2Actor1 != 0 )
                {
                    battleActorData.InitData_InField( _script.S2Actor1, _script.S2Actor1Level, 0, 0, _script.S2Actor1Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S2Actor2 != 0 )
                {
                    battleActorData.InitData_InField( _script.S2Actor2, _script.S2Actor2Level, 0, 0, _script.S2Actor2Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S2Actor3 != 0 )
                {
                    battleActorData.InitData_InField( _script.S2Actor3, _script.S2Actor3Level, 0, 0, _script.S2Actor3Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S2Actor4 != 0 )
                {
                    battleActorData.InitData_InField( _script.S2Actor4, _script.S2Actor4Level, 0, 0, _script.S2Actor4Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S2Actor5 != 0 )
                {
                    battleActorData.InitData_InField( _script.S2Actor5, _script.S2Actor5Level, 0, 0, _script.S2Actor5Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
            }
            else if( 2 == _field_index )
            {
                if( _script.S3Actor1 != 0 )
                {
                    battleActorData.InitData_InField( _script.S3Actor1, _script.S3Actor1Level, 0, 0, _script.S3Actor1Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S3Actor2 != 0 )
                {
                    battleActorData.InitData_InField( _script.S3Actor2, _script.S3Actor2Level, 0, 0, _script.S3Actor2Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S3Actor3 != 0 )
                {
                    battleActorData.InitData_InField( _script.S3Actor3, _script.S3Actor3Level, 0, 0, _script.S3Actor3Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S3Actor4 != 0 )
                {
                    battleActorData.InitData_InField( _script.S3Actor4, _script.S3Actor4Level, 0, 0, _script.S3Actor4Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
                if( _script.S3Actor5 != 0 )
                {
                    battleActorData.InitData_InField( _script.S3Actor5, _script.S3Actor5Level, 0, 0, _script.S3Actor5Index, _script.RatioAttackPower, _script.RatioMagicPower, _script.RatioMaxHP, _script.RatioEnergyRegen, _script.RatioDefense, _script.RatioResist );
                    _result.Add( battleActorData );
                }
            }

            // A field with no non-zero actor slot also returns false and sets the result to null,
            // so callers never receive an empty list.
            if( _result.Count > 0 )
                return true;
        }

        _result = null;
        return false;
    }

    public static bool IsSame_RequireElement( GDE_ReqElement _skillElement, GDE_ActorElement _actorElement )
    {
        // None on the skill side accepts any actor element. Otherwise the two different enums are
        // compared by their integer values, so their numeric values must line up.
        if( _skillElement == GDE_ReqElement.None )
            return true;

        else if( (int)_skillElement == (int)_actorElement )
            return true;

        return false;
    }

    public static bool IsStop_RepeatBattle_Popup()
    {
        // Only the popup flag is returned. The other two values are read and discarded, as
        // RepeatBattle_SellRune does for everything but the sell-rune flag.
        bool Unuse = false;
        bool BoolSellRune = false;
        bool SumSellRune = false;

        GetRepeatBattleOption( out Unuse, out BoolSellRune, out SumSellRune );
        return Unuse;
    }

    public static bool RepeatBattle_SellRune()
    {
        bool Unuse = false;
        bool BoolSellRune = false;
        bool SumSellRune = false;

        GetRepeatBattleOption( out Unuse, out BoolSellRune, out SumSellRune );
        return BoolSellRune;
    }


    /// <summary>
    /// 반복 전투 옵션: 팝업 없이 계속, 룬 판매 여부, 판매 합계 표시.
    /// </summary>
    public static void GetRepeatBattleOption(out bool _unuse_popup, out bool _sell_rune, out bool _sum_sell_rune)
    {
        // Keys that were never saved default to 0 and read as false, while any positive stored
        // value reads as true.
        _unuse_popup = PlayerPrefs.GetInt("repeat_battle_unuse_popup", 0) > 0;
        _sell_rune = PlayerPrefs.GetInt("repeat_battle_sell_rune", 0) > 0;
        _sum_sell_rune = PlayerPrefs.GetInt("repeat_battle_sum_sell_rune", 0) > 0;
    }
}
