/*
 * Static actor helpers for combat and growth. They set up base stats from the actor sheet, turn
 * exp into levels through the ActorExp sheet, resolve element matchups, and choose targets by
 * elemental weakness. Weakness targeting sorts a source list into a static per-element dictionary,
 * _ElemTargetList_Temp, that every call clears and refills, so a returned list is only good until
 * the next targeting call. Other helpers clamp HP values, map the current battle's map type to a
 * contents kind for leader-skill checks, and look up awake and transcendence skills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Helper_Actor
{
    /// <summary>
    /// The dictionary is created on first use and holds one reusable list per element from Fire up
    /// to integer value 4. The buckets are shared by every caller.
    /// </summary>
    static Dictionary<GDE_ActorElement, List<Actor>> _ElemTargetList_Temp;

    /// <summary>
    /// 액터 Bundle ID를 가져옴
    /// </summary>
    static public int GetBundleID(int actorID)
    {
        // The bundle is the actor ID divided by ten with the remainder dropped; for example, ID
        // 1203 gives 120. IDs of zero or below give 0.
        if (0 < actorID)
        {
            return (int)(actorID * 0.1f);
        }

        return 0;
    }

    static public int GetActorMaxLevel(GDS_ClientDefine.GDS_Actor _script, int _trans_count)
    {
        if (_script != null)
        {
            // Transcendence raises the cap only for counts 1 through MaxTranscendenceCount. For
            // example, LevelMax 60, two transcendences and an increment of 5 give 70. A count
            // outside that range leaves LevelMax unchanged.
            return 0 < _trans_count && GameDB.MaxTranscendenceCount >= _trans_count ? (_script.LevelMax + (_trans_count * GameDB.IncMaxLevelByTrans)) : _script.LevelMax;
        }

        return 0;
    }

    static public int GetTransLevel(int _trans_count, int _level)
    {
        // This is the number of levels past ActorMaxLevel once the actor has transcended. With
        // ActorMaxLevel 60, level 65 and one transcendence, the result is 5. Without
        // transcendence, the result is 0.
        return 0 < _trans_count && GameDB.ActorMaxLevel <= _level ? _level - GameDB.ActorMaxLevel : 0;
    }

    static public int GetAwakeSkillID(GDS_ClientDefine.GDS_Actor actor_script, int awake_level)
    {
        if (actor_script != null)
        {
            // Awake levels 1–5 each select their own sheet column; any other level, or a null
            // script, yields 0.
            switch (awake_level)
            {
                case 1: return actor_script.AwakeSkill1;
                case 2: return actor_script.AwakeSkill2;
                case 3: return actor_script.AwakeSkill3;
                case 4: return actor_script.AwakeSkill4;
                case 5: return actor_script.AwakeSkill5;
            }
        }

        return 0;
    }

    /// <summary>
    /// The awake skill chosen for a slot (its grade is shown by the slot); 0 means none chosen.
    /// </summary>
    static public GDS_ClientDefine.GDS_Skill GetAwakeSkillUpgrade(int _awake_skill_id, int _grade)
    {
        // A non-positive ID short-circuits to null without a sheet lookup.
        return (0 < _awake_skill_id) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_awake_skill_id) : null;
    }

    /// <summary>
    /// This and the three flag readers below treat a null script as having none of the flags.
    /// </summary>
    static public bool IsNoMove(GDS_ClientDefine.GDS_Actor script)
    {
        if (script != null)
        {
            return script.NoMove;
        }

        return false;
    }

    static public bool IsNoStruck(GDS_ClientDefine.GDS_Actor script)
    {
        if (script != null)
        {
            return script.NoStruck;
        }

        return false;
    }

    static public bool HasImmuneForceMove(GDS_ClientDefine.GDS_Actor script)
    {
        if (script != null)
        {
            return script.ImmuneForceMove;
        }

        return false;
    }

    static public bool HasImmuneCC(GDS_ClientDefine.GDS_Actor script)
    {
        if (script != null)
        {
            return script.ImmuneCC;
        }

        return false;
    }

    /// <summary>
    /// The pairs are directional. Each element pair gets its own InfluenceType depending on who
    /// attacks, and same-element or unlisted pairs give None.
    /// </summary>
    static public InfluenceType GetInfluenceType(GDE_ActorElement owner_element, GDE_ActorElement victim_element)
    {
        // attacter actor 의 속성에 따른, victim actor 의 속성 상대 체크는, 결국..
        // owner_skill 속성에 따른, victim actor 의 속성 상대 체크와 같게 된다.

        if (GDE_ActorElement.Fire == owner_element &&
        GDE_ActorElement.Earth == victim_element)
        {
            return InfluenceType.Fire_Earth;
        }
        else if (GDE_ActorElement.Fire == owner_element &&
        GDE_ActorElement.Water == victim_element)
        {
            return InfluenceType.Fire_Water;
        }
        else if (GDE_ActorElement.Water == owner_element &&
        GDE_ActorElement.Fire == victim_element)
        {
            return InfluenceType.Water_Fire;
        }
        else if (GDE_ActorElement.Water == owner_element &&
        GDE_ActorElement.Earth == victim_element)
        {
            return InfluenceType.Water_Earth;
        }
        else if (GDE_ActorElement.Earth == owner_element &&
        GDE_ActorElement.Water == victim_element)
        {
            return InfluenceType.Earth_Water;
        }
        else if (GDE_ActorElement.Earth == owner_element &&
        GDE_ActorElement.Fire == victim_element)
        {
            return InfluenceType.Earth_Fire;
        }
        // LightDark, DarkLight 속성 상성 추가
        else if (GDE_ActorElement.Light == owner_element &&
            GDE_ActorElement.Dark == victim_element)
        {
            return InfluenceType.Light_Dark;
        }
        else if (GDE_ActorElement.Dark == owner_element &&
            GDE_ActorElement.Light == victim_element)
        {
            return InfluenceType.Dark_Light;
        }

        return InfluenceType.None;
    }

    static public bool IsvalidExpData(ExpData actor_exp_table)
    {
        // The data is valid only when both ranges have non-zero width and the next range starts
        // strictly after the current max. For example, current 0..100 followed by next 100..300
        // fails because 100 <= 100.
        if (null == actor_exp_table)
        { return false; }

        if (actor_exp_table.curr_min_exp == actor_exp_table.curr_max_exp)
        { return false; }

        if (actor_exp_table.next_min_exp == actor_exp_table.next_max_exp)
        { return false; }

        if (actor_exp_table.next_min_exp <= actor_exp_table.curr_max_exp)
        { return false; }

        return true;
    }

    /// <summary>
    /// Exp at which the limit level starts in the exp table (ActorExp rows hold each level's start exp).
    /// </summary>
    static public int FindActorLimitExp(int _limit_level, int _exp_table)
    {
        // Returns the first matching row's Exp in dictionary enumeration order, or 0 when the
        // table has no row for that level.
        foreach (GDS_ClientDefine.GDS_ActorExp row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ActorExpMgr>().DataList.Values)
        {
            if (row.ExpTableID == _exp_table && row.ActorLevel == _limit_level)
                return row.Exp;
        }
        return 0;
    }

    /// <summary>
    /// The highest level whose start exp the exp reaches, with that level's start exp and the next
    /// level's (the same at the last level). Example: starts 0/100/400, exp 250 gives level 2, 100, 400.
    /// </summary>
    static public int FIndActorLevel(int _exp_table, int _exp, out int _min_exp, out int _max_exp)
    {
        int level = 1;
        _min_exp = 0;
        _max_exp = 0;
        // The first pass keeps the highest level whose start exp is at or below _exp. If no row
        // qualifies, the result stays level 1 with a start of 0.
        foreach (GDS_ClientDefine.GDS_ActorExp row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ActorExpMgr>().DataList.Values)
        {
            if (row.ExpTableID != _exp_table)
                continue;

            if (row.Exp <= _exp && row.ActorLevel >= level)
            {
                level = row.ActorLevel;
                _min_exp = row.Exp;
            }
        }

        // The second pass looks for the level+1 row. Without one, the max equals the min, which
        // marks the last level.
        _max_exp = _min_exp;
        foreach (GDS_ClientDefine.GDS_ActorExp row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ActorExpMgr>().DataList.Values)
        {
            if (row.ExpTableID == _exp_table && row.ActorLevel == level + 1)
                _max_exp = row.Exp;
        }
        return level;
    }

    static public bool IsSameElementType(GDE_ActorElement _To_Element, GDE_ActorElement _Targets_Element)
    {
        if (_To_Element == _Targets_Element)
            return true;

        return false;
    }

    static public bool IsSameBundle(int _To_BundleId, int _Targets_BundleID, GDE_ActorClass _classTypActorClass)
    {
        if (_To_BundleId == _Targets_BundleID)
            return true;

        return false;
    }

    /// <summary>
    /// The overloads differ in which element the receiving actor contributes. The first two pass
    /// None, while the material overloads pass the growing actor's element to GameCalculation.
    /// </summary>
    static public int GetActorCombineExp(ActorData actor_data)
    {
        if (actor_data != null)
        {
            return GameCalculation.GetActorCombineExp(GDE_ActorElement.None, actor_data.actorElement, actor_data.actorScript.CombineExp, actor_data.actorLevel);
        }

        return 0;
    }

    static public int GetActorCombineExp(GDS_ClientDefine.GDS_Actor actor_script, int actor_level)
    {
        if (actor_script != null)
        {
            return GameCalculation.GetActorCombineExp(GDE_ActorElement.None, actor_script.ElementType, actor_script.CombineExp, actor_level);
        }

        return 0;
    }

    static public int GetActorCombineExp(ActorData actor_data, ActorData MatrialData)
    {
        if (actor_data != null && MatrialData != null)
        {
            return GameCalculation.GetActorCombineExp(actor_data.actorElement, MatrialData.actorScript.ElementType, MatrialData.actorScript.CombineExp, MatrialData.actorLevel);
        }

        return 0;
    }

    static public int GetActorCombineExp(GDE_ActorElement growup_actor_elem, GDS_ClientDefine.GDS_Actor actor_script, int actor_level)
    {
        if (actor_script != null)
        {
            return GameCalculation.GetActorCombineExp(growup_actor_elem, actor_script.ElementType, actor_script.CombineExp, actor_level);
        }

        return 0;
    }

    static public void SetDefaultStat(ref ActorBasicStat basicStat, int level, int _trans_level, GDS_ClientDefine.GDS_Actor script)
    {
        // A null script leaves basicStat untouched apart from the debug log.
        if (script == null)
        {
            if (Debug.isDebugBuild)
            { Debug.LogError("Helper_Actor::SetDefaultStat() actor script is null"); }
            return;
        }

        // 레벨 정보
        basicStat.level = level;
        // HP is fixed at 100 here, and energy starts empty against the global maximum. The six
        // stat points come from GameCalculation, scaled by level and transcendence level.
        basicStat.grade = script.Grade;
        basicStat.elementType = script.ElementType;

        // 에너지 정보
        basicStat.curHP = basicStat.maxHP = 100;
        basicStat.maxEnergy = GameDB.MaxActorEnergy;
        basicStat.curEnergy = 0f;

        // 레벨에 따른 StatPoint 계산
        basicStat.strength = GameCalculation.GetBaseStrength(level, script, _trans_level);
        basicStat.agility = GameCalculation.GetBaseAgility(level, script, _trans_level);
        basicStat.inteligence = GameCalculation.GetBaseInteligence(level, script, _trans_level);
        basicStat.stamina = GameCalculation.GetBaseStamina(level, script, _trans_level);
        basicStat.defense = GameCalculation.GetBaseDefense(level, script, _trans_level);
        basicStat.resist = GameCalculation.GetBaseResist(level, script, _trans_level);

        // 추가 기본 stat 정보
        basicStat.attackRange = script.AttackRange + script.ActorRadius * script.ModelScale;
        basicStat.attackSpeed = script.AttackSpeed;
        basicStat.moveSpeed = script.MoveSpeed;

        // 기본 확률류
        basicStat.criticalDamage = script.BaseCriticalDamage;
        basicStat.hitRate = script.BaseHit;
        basicStat.dodgeRate = script.BaseDodge;
    }

    /// <summary>
    /// This and GetStrongElement cover only Fire, Water and Earth; other elements return None. They
    /// are inverses, since Fire's weak target is Earth and Earth's strong one is Fire.
    /// </summary>
    static public GDE_ActorElement GetWeekElement(GDE_ActorElement owner_element_type)
    {
        switch (owner_element_type)
        {
            case GDE_ActorElement.Fire: return GDE_ActorElement.Earth;
            case GDE_ActorElement.Water: return GDE_ActorElement.Fire;
            case GDE_ActorElement.Earth: return GDE_ActorElement.Water;
        }

        return GDE_ActorElement.None;
    }

    static public GDE_ActorElement GetStrongElement(GDE_ActorElement owner_element)
    {
        switch (owner_element)
        {
            case GDE_ActorElement.Earth: return GDE_ActorElement.Fire;
            case GDE_ActorElement.Fire: return GDE_ActorElement.Water;
            case GDE_ActorElement.Water: return GDE_ActorElement.Earth;// 물
        }

        return GDE_ActorElement.None;
    }

    /// <summary>
    /// Defense and Melee count as front-line classes, and GetActorCountByPosition uses this test to
    /// split front from back.
    /// </summary>
    static public bool IsMeleeClass(GDE_ActorClass classType)
    {
        switch (classType)
        {
            case GDE_ActorClass.Defense:
            case GDE_ActorClass.Melee:
                return true;
        }

        return false;
    }

    static public void GetActorDumpListOfTarget(Actor attacker, Actor nearTarget, Vector3 vDumpPosition, List<Actor> result_dump_list)
    {
        if (null == result_dump_list)
            return;

        // The output list is emptied before the argument checks, so a call with a missing
        // attacker, target or stage leaves it empty.
        result_dump_list.Clear();

        if (null == attacker || null == nearTarget ||
            null == attacker.battleStage)
        {
            return;
        }

        result_dump_list.Clear();

        // Only x positions are compared: the span runs from the near target's x to the dump
        // point's x, and attackable actors on the attacker's target side inside it are collected.
        float fSearchStartPos = nearTarget.actorTransform.position.x;
        float fSearchEndPos = vDumpPosition.x;

        List<Actor> actorList = attacker.battleStage.GetActorList(attacker.GetActorTargetType());
        for(int i = 0, nCount = actorList.Count; i < nCount; ++i)
        {
            if(attacker.IsAttackerbleTarget(actorList[i]))
            {
                if(ExtendMath.IsBetween(actorList[i].actorTransform.position.x, fSearchStartPos, fSearchEndPos))
                {
                    result_dump_list.Add(actorList[i]);
                }
            }
        }
    }

    /// <summary>
    /// This lazily builds the buckets once, then clears each of them, so bucket list instances stay
    /// the same between calls.
    /// </summary>
    static private void ClearElementTempTargetList()
    {
        if (null == _ElemTargetList_Temp)
        {
            _ElemTargetList_Temp = new Dictionary<GDE_ActorElement, List<Actor>>();
            for (GDE_ActorElement eActorElementType = GDE_ActorElement.Fire;
                 (int)eActorElementType < 5;
                 ++eActorElementType)
            {
                _ElemTargetList_Temp.Add(eActorElementType, new List<Actor>());
            }
        }

        for (GDE_ActorElement eActorElementType = GDE_ActorElement.Fire;
             (int)eActorElementType < 5;
             ++eActorElementType)
        {
            _ElemTargetList_Temp[eActorElementType].Clear();
        }
    }

    static private void FindTempElementTargetList(List<Actor> srcList)
    {
        ClearElementTempTargetList();

        if (null != srcList)
        {
            for (int i = 0, nCount = srcList.Count; i < nCount; ++i)
            {
                // Each actor's element must be one of the bucket keys (Fire through integer value
                // 4); any other element makes the dictionary indexer throw.
                _ElemTargetList_Temp[srcList[i].actorScript.ElementType].Add(srcList[i]);
            }
        }
    }

    static private List<Actor> GetElementTempTargetList(GDE_ActorElement element)
    {
        List<Actor> list;
        if (_ElemTargetList_Temp.TryGetValue(element, out list))
        {
            return list;
        }

        // An element without a bucket, such as one with no weak or strong partner, gets a
        // throwaway empty list.
        return new List<Actor>();
    }

    /// <summary>
    /// The returned list may be a shared bucket that the next targeting call clears, so callers
    /// must copy it if they keep it.
    /// </summary>
    static public List<Actor> FindWeekElementTargetList(List<Actor> srcList, GDE_ActorElement owner_element_type)
    {
        FindTempElementTargetList(srcList);

        List<Actor> week_target_list = GetElementTempTargetList(Helper_Actor.GetWeekElement(owner_element_type));
        List<Actor> neutral_target_list = GetElementTempTargetList(owner_element_type);
        List<Actor> match_target_list = GetElementTempTargetList(Helper_Actor.GetStrongElement(owner_element_type));

        // Preference order is actors this element beats, then same-element actors, then actors
        // that beat it. If none of those exist, the unfiltered source is returned.
        if (0 < week_target_list.Count)
        {
            return week_target_list;
        }

        if (0 < neutral_target_list.Count)
        {
            return neutral_target_list;
        }

        if (0 < match_target_list.Count)
        {
            return match_target_list;
        }

        return srcList;
    }

    /// <summary>
    /// This overload copies every bucket into the caller's list in the same weak, neutral, strong
    /// order, so the result survives later calls.
    /// </summary>
    static public void FindWeekElementTargetList(List<Actor> srcList, GDE_ActorElement owner_element_type, List<Actor> result_actor_list)
    {
        if (null != result_actor_list)
        {
            result_actor_list.Clear();
            FindTempElementTargetList(srcList);

            List<Actor> week_target_list = GetElementTempTargetList(Helper_Actor.GetWeekElement(owner_element_type));
            List<Actor> neutral_target_list = GetElementTempTargetList(owner_element_type);
            List<Actor> match_target_list = GetElementTempTargetList(Helper_Actor.GetStrongElement(owner_element_type));

            for (int i = 0, nCount = week_target_list.Count; i < nCount; ++i)
            {
                result_actor_list.Add(week_target_list[i]);
            }

            for (int i = 0, nCount = neutral_target_list.Count; i < nCount; ++i)
            {
                result_actor_list.Add(neutral_target_list[i]);
            }

            for (int i = 0, nCount = match_target_list.Count; i < nCount; ++i)
            {
                result_actor_list.Add(match_target_list[i]);
            }
        }
    }

    static public bool IsValidLeaderSkill(GDS_ClientDefine.GDS_Skill _reader_skill_script, GDE_ActorElement _actor_element)
    {
        if (null == _reader_skill_script)
        {
            return false;
        }

        // Only Passive and PassiveProc skills qualify; active skill types are rejected before the
        // element and contents checks.
        if (null != _reader_skill_script &&
            GDE_SkillType.Passive != _reader_skill_script.SkillType &&
            GDE_SkillType.PassiveProc != _reader_skill_script.SkillType)
        {
            return false;
        }

        if (!CheckElement(_reader_skill_script.ReqElement, _actor_element))
        {
            return false;
        }

        if (!CheckContents(_reader_skill_script.ReqContents))
        {
            return false;
        }

        return true;
    }

    static public bool CheckElement(GDE_ReqElement _skillElement, GDE_ActorElement _actorElement)
    {
        if (_skillElement == GDE_ReqElement.None)
            return true;

        // This relies on GDE_ReqElement and GDE_ActorElement sharing integer values for matching
        // elements.
        if ((int)_skillElement == (int)_actorElement)
            return true;
        return false;
    }

    /// <summary>
    /// _element = -1 (전체), _element >0 (해당 속성만 파악함)
    /// </summary>
    static public int GetActorCountByPosition(bool _isfront, List<Actor> _list, int _element = -1)
    {
        // Each actor counts when its front or back role matches _isfront, it passes IsValidActor,
        // and, if _element is not -1, its element equals that integer.
        int nCount = 0;
        if (null != _list && 0 < _list.Count)
        {
            for (int i = 0, nListCount = _list.Count; i < nListCount; ++i)
            {
                if (_isfront) 
                {
                    if (_element != -1)
                    {
                        // _element is cast straight to GDE_ActorElement, so it must be that enum's
                        // integer value.
                        if (Helper_Actor.IsMeleeClass(_list[i].actorScript.ClassType) && _list[i].IsValidActor() && _list[i].actorScript.ElementType == (GDE_ActorElement)_element) ++nCount;
                    }
                    else
                    {
                        if (Helper_Actor.IsMeleeClass(_list[i].actorScript.ClassType) && _list[i].IsValidActor()) ++nCount;
                    }
                }
                else
                {
                    if (_element != -1)
                    {
                        if (!Helper_Actor.IsMeleeClass(_list[i].actorScript.ClassType) && _list[i].IsValidActor() && _list[i].actorScript.ElementType == (GDE_ActorElement)_element) ++nCount;
                    }
                    else
                    {
                        if (!Helper_Actor.IsMeleeClass(_list[i].actorScript.ClassType) && _list[i].IsValidActor()) ++nCount;
                    }
                }
            }
        }
        return nCount;
    }

    /// <summary>
    /// _owner must not be null. The distance is the absolute x gap, so an owner at x 5 and a target
    /// at x 2 give 3.
    /// </summary>
    static public void GetMoveImpactValue(Actor _owner, Vector3 _movePos, out Vector3 _dir, out float _dist)
    {
        _dir = Vector3.zero;
        _dist = 0f;

        // 움직일 포지션X 에 움직일 수 있는 거리
        float ownerX = _owner.actorTransform.position.x;
        float bypositionX = _movePos.x;

        // 포지션 거리 차이 구하기
        _dist = Mathf.Abs(ownerX - bypositionX);
        if (_dist < 0f) _dist = 0f;

        // 강제 이동 방향 구하기
        if (_owner.actorType == ActorType.Player)
        {
            // Players move along forwardDir when the target lies at higher x, while other actor
            // types use the opposite sign for the same case.
            _dir = (_movePos.x > _owner.actorTransform.position.x) ? _owner.forwardDir : -_owner.forwardDir;
        }
        else
        {
            _dir = (_movePos.x > _owner.actorTransform.position.x) ? -_owner.forwardDir : _owner.forwardDir;
        }
    }

    static public int GetTransSkillID(GDS_ClientDefine.GDS_Actor _actor, int _transCount)
    {
        // 액터 정보가 없으면 0
        if (null == _actor)
            return 0;

        // 최대 초월 횟수를 넘었다면. 0
        if (_transCount > GameDB.MaxTranscendenceCount)
            return 0;

        // Counts of zero or below are rejected inside FindTransSkillID; only the upper bound is
        // checked here.
        return FindTransSkillID(_actor.TransSkill, _transCount);
    }

    /// <summary>
    /// 공격자 사거리 끝 지점을 구한다. 가장 가까운 적이 사거리 안에 있을 때만 true.
    /// </summary>
    static public bool GetActorDumpListDistancePosition(Actor attacker, Actor nearTarget, ref Vector3 result)
    {
        if (null == attacker || null == nearTarget)
            return false;

        // result is written only on success, and the caller's value is left as-is on false.
        float attackRange = attacker.actorStatus.GetAttackRange();
        if (attacker.GetDistance(nearTarget) > attackRange)
            return false;

        Vector3 attackerPos = attacker.actorTransform.position;
        // The end point lies on the x axis toward the target. With the attacker at x 2, a range of
        // 3 and the target at x 4, the result is x 5.
        Vector3 dir = (nearTarget.actorTransform.position.x >= attackerPos.x) ? Vector3.right : Vector3.left;
        result = attackerPos + dir * attackRange;
        return true;
    }

    /// <summary>
    /// 적의 궁극기는 시전 바(GameDB.MonsterCastingTime)를 채운 뒤 발동한다. 영웅은 바로 발동한다.
    /// </summary>
    static public bool IsNeedActiveSkillCastingBar(Actor owner)
    {
        // A casting bar is needed only for a non-player actor with an HP bar, and only when the
        // configured casting time is positive.
        return null != owner && false == owner.isPlayerType && null != owner.hpBarUI && 0f < GameDB.MonsterCastingTime;
    }

    /// <summary>
    /// 체력 비례 데미지가 쓰는 현재 체력(0 ~ 최대 체력).
    /// </summary>
    static public int LimitCurHp(Actor victim)
    {
        if (null == victim)
            return 0;
        // The current HP is clamped into 0..max. With a max of 1000, a current of 1200 counts as
        // 1000 and a current of -50 counts as 0.
        return ExtendMath.Clamp(victim.actorStatus.GetCurHP(), 0, LimitMaxHp(victim));
    }

    static public int LimitMaxHp(Actor victim)
    {
        if (null == victim)
            return 0;
        int maxHp = victim.actorStatus.GetMaxHP();
        // A non-positive max HP becomes 0, which also pins the clamped current HP to 0.
        return (maxHp > 0) ? maxHp : 0;
    }

    static public int LimitLostHp(Actor victim)
    {
        // Both sides are clamped, so the lost HP stays between 0 and max; for example, a max of
        // 1000 and a current of 300 give 700.
        return LimitMaxHp(victim) - LimitCurHp(victim);
    }

    /// <summary>
    /// 선택된 전투의 컨텐츠 종류. 전투가 없으면 None.
    /// </summary>
    static public GDE_ReqContents GetCurrentContents()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        if (null == handle)
            return GDE_ReqContents.None;

        // Arena and siege maps count as PvP and the two raid maps as Raid. None stays None, and
        // every other map type counts as PvE.
        switch (handle.fixedMapType)
        {
            case GDE_MapType.Arena:
            case GDE_MapType.TeamArena:
            case GDE_MapType.ArenaMinor:
            case GDE_MapType.ArenaWorld:
            case GDE_MapType.GuildSiege:
                return GDE_ReqContents.PvP;
            case GDE_MapType.GuildRaid:
            case GDE_MapType.AncientGodRaid:
                return GDE_ReqContents.Raid;
            case GDE_MapType.None:
                return GDE_ReqContents.None;
            default:
                return GDE_ReqContents.PvE;
        }
    }

    /// <summary>
    /// 컨텐츠 제한이 없거나 전투 밖이면 true, 아니면 지금 전투의 컨텐츠와 같아야 한다.
    /// </summary>
    static public bool CheckContents(GDE_ReqContents _req_contents)
    {
        if (GDE_ReqContents.None == _req_contents)
            return true;

        GDE_ReqContents cur = GetCurrentContents();
        // Outside a battle, any requirement passes; inside one, the battle's contents kind must
        // match exactly.
        return GDE_ReqContents.None == cur || cur == _req_contents;
    }

    /// <summary>
    /// 초월 스킬 표(TransSkill)에서 초월 횟수(1~4)에 맞는 스킬. 없으면 0.
    /// </summary>
    static public int FindTransSkillID(int _trans_skill_group, int _transCount)
    {
        // Non-positive group IDs or counts return 0 without touching the sheet.
        if (_trans_skill_group <= 0 || _transCount <= 0)
            return 0;

        GDS_ClientDefine.GDS_TransSkill trans = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_TransSkill>(_trans_skill_group);
        if (null == trans)
            return 0;

        // Only counts 1–4 have columns, so a larger count yields 0 even when it is within
        // MaxTranscendenceCount.
        switch (_transCount)
        {
            case 1: return trans.TransSkill1;
            case 2: return trans.TransSkill2;
            case 3: return trans.TransSkill3;
            case 4: return trans.TransSkill4;
        }
        return 0;
    }
}
