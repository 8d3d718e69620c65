/*
 * Sorts up to five heroes into melee and range lists and hands them to deployment panels. Both
 * Init overloads call Clear first, then fill _meleeList and _rangeList, putting class None with
 * melee. UpdateMemberDeployment then writes both counts into the localized text and picks the
 * panels. When both classes are present, the melee and range panels each get their own list. When
 * only one class is present, sameClassGroup shows it. The two lists are reused between calls and
 * are only emptied by Clear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ActorDeploymentGroupUI : MonoBehaviour
{
    public ActorDeploymentUI meleeActorGroup = null;
    public ActorDeploymentUI rangeActorGroup = null;
    public ActorDeploymentUI sameClassGroup = null;

    public LocalizeString memberDeploymentText = null;

    /// <summary>
    /// Counts from the last Init, because the lists keep their contents until the next Clear.
    /// </summary>
    public int meleeCount { get { return _meleeList.Count; } }
    public int rangeCount { get { return _rangeList.Count; } }

    /// <summary>
    /// Builds battle data from guild war log heroes, which carry their own actor script, instead of
    /// reading the sheet.
    /// </summary>
    public void Init(List<GWarTowerLog.GWarHeroInfo> _guild_list)
    {
        Clear();

        if (null != _guild_list)
        {
            // Only indexes 0 to 4 are examined, and a null hero or one without actorScript still
            // uses up one of the five places. For example, a list of 7 with index 2 null places 4
            // heroes, and indexes 5 and 6 are never read.
            for (int i = 0; i < 5; ++i)
            {
                if (_guild_list.Count <= i)
                    continue;

                GWarTowerLog.GWarHeroInfo hero_info = _guild_list[i];
                if (null != hero_info && null != hero_info.actorScript)
                {
                    BattleActorData battle_slot = new BattleActorData();
                    battle_slot.InitData(hero_info.heroID, hero_info.level, hero_info.awakeLevel, hero_info.transCount, hero_info.leaderSkill);


                    GDE_ActorClass actorType = hero_info.actorScript.ClassType;
                    // None is grouped with Melee, so only the other classes count as range.
                    if (actorType == GDE_ActorClass.Melee || actorType == GDE_ActorClass.None)
                    {
                        _meleeList.Add(battle_slot);
                    }
                    else
                    {
                        _rangeList.Add(battle_slot);
                    }
                }
            }
        }

        UpdateMemberDeployment();
    }

    /// <summary>
    /// The same split for a battle team: the first five valid heroes by class.
    /// </summary>
    public void Init(BattleActorDataGroup _group)
    {
        Clear();

        if (null != _group)
        {
            // Here count grows only for valid slots, so invalid slots are skipped and the scan
            // goes on until five valid actors are found or the slots run out.
            for (int i = 0, count = 0; i < _group.slotCount && count < 5; ++i)
            {
                BattleActorData battle_slot = _group.GetActor(i);
                GDS_ClientDefine.GDS_Actor script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(battle_slot.actorID);
                if (false == battle_slot.IsValidActor() || null == script)
                    continue;

                ++count;
                if (script.ClassType == GDE_ActorClass.Melee || script.ClassType == GDE_ActorClass.None)
                    _meleeList.Add(battle_slot);
                else
                    _rangeList.Add(battle_slot);
            }
        }

        UpdateMemberDeployment();
    }

    public void Clear()
    {
        if (null != meleeActorGroup)
        {
            meleeActorGroup.Clear();
        }

        if (null != rangeActorGroup)
        {
            rangeActorGroup.Clear();
        }

        if (null != sameClassGroup)
        {
            sameClassGroup.Clear();
        }

        _meleeList.Clear();
        _rangeList.Clear();
    }

    void UpdateMemberDeployment()
    {
        int melee_count = _meleeList.Count;
        int range_count = _rangeList.Count;
        if (null != memberDeploymentText)
        {
            memberDeploymentText.SetLocaleKey("ui_arena_match_enemyteam", melee_count.ToString(), range_count.ToString());
        }

        // Both classes present: each list goes to its own panel, and sameClassGroup stays cleared.
        if (0 != melee_count && 0 != range_count)
        {
            if (null != meleeActorGroup)
            {
                meleeActorGroup.Init(_meleeList);
            }

            if (null != rangeActorGroup)
            {
                rangeActorGroup.Init(_rangeList);
            }
        }
        else if (0 == melee_count && 0 == range_count)
        {
            // No valid member at all: no panel is filled, and debug builds log an error.
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid member");
        }
        else
        {
            // Exactly one count is nonzero here, so sameClassGroup shows whichever list is
            // non-empty.
            if (null != sameClassGroup)
            {
                if (0 < melee_count)
                {
                    sameClassGroup.Init(_meleeList);
                }
                else
                {
                    sameClassGroup.Init(_rangeList);
                }
            }
        }
    }

    List<BattleActorData> _meleeList = new List<BattleActorData>();
    List<BattleActorData> _rangeList = new List<BattleActorData>();
}
