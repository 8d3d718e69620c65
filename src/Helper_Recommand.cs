/*
 * Picks a team of two or three idle actors for an explore that reaches its recommended combat
 * power and passes a probability threshold. FindRecommandActorDatas builds three candidate pools
 * from the explore's class/element conditions and passes them to FindExploreRecCombine. If the
 * team size does not match ReqActorCount, it retries with the conditions in other priority orders.
 * Pools leave out explore team members and Material actors and are sorted weakest first, and the
 * search returns the first pool combination that FindSearchConditions accepts. Results live in
 * shared static lists, so each call overwrites what the previous call returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;

public static class Helper_Recommand
{
    /// <summary>
    /// Threshold for Helper_Explore.ProbExplorePercent; a team qualifies only when the returned
    /// value is at least this.
    /// </summary>
    const int ProbPercent = 10000;
    private static readonly List<ActorData> OneConditionActorDatas = new List<ActorData>();
    private static readonly List<ActorData> TwoConditionActorDatas = new List<ActorData>();
    private static readonly List<ActorData> ThreeConditionActorDatas = new List<ActorData>();
    /// <summary>
    /// Not readonly: FindConditionIncludeOverlap replaces it with a new list on every call, then
    /// clears that same list at the start of the next call.
    /// </summary>
    private static List<ActorData> _tempActorDatas = new List<ActorData>();
    private static readonly List<ActorData> TempConditionActors = new List<ActorData>();
    private static readonly List<ActorData> TempActorrecommands = new List<ActorData>();
    /// <summary>
    /// Returned to callers of FindRecommandActorDatas as-is; the next call clears and refills it,
    /// so a caller that keeps the result must copy it.
    /// </summary>
    private static readonly List<ActorData> _actorRecommandDatas = new List<ActorData>();
    private static readonly Dictionary<GDE_ActorClass, GDE_ActorElement> TempresultDictionary = new Dictionary<GDE_ActorClass, GDE_ActorElement>();
    private static ActorDataList _actorDataList = new ActorDataList();

    /// <summary>
    /// Tries up to six priority orders of the three class/element conditions; the first order whose
    /// team has exactly ReqActorCount members is returned at once.
    /// </summary>
    public static List<ActorData> FindRecommandActorDatas(GDS_ClientDefine.GDS_Explore gdsExplore)
    {
        //< 모험 타입에 따라
        int recommandCount = gdsExplore.ReqActorCount;
        OneConditionActorDatas.Clear();
        TwoConditionActorDatas.Clear();
        ThreeConditionActorDatas.Clear();
        OneConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass1, gdsExplore.RecElement1));
        // Each later pool removes only the pool just before it, so the third pool may still share
        // actors with the first; the combination loops skip a repeated actor. Except also drops
        // duplicates.
        TwoConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass2, gdsExplore.RecElement2).Except(OneConditionActorDatas));
        // With RecClass3 None the third condition is skipped and its pool stays empty;
        // FindRecCombineActorDatas may then fill it with every eligible actor.
        if (gdsExplore.RecClass3 != GDE_ActorClass.None)
            ThreeConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass3, gdsExplore.RecElement3).Except(TwoConditionActorDatas));
        _actorRecommandDatas.Clear();
        //< 지금껏 모은 추천 후보들을 조합하여
        if (FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas) != null)
        {
            _actorRecommandDatas.AddRange(FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas));
        }
        // A found team has two actors, or three when ReqActorCount is 3, so this passes only when
        // the search produced a team of the wanted size.
        if (_actorRecommandDatas.Count != recommandCount)
        {
            _actorRecommandDatas.Clear();
            OneConditionActorDatas.Clear();
            TwoConditionActorDatas.Clear();
            ThreeConditionActorDatas.Clear();
            // Second order: condition 1 first, then 3, then 2.
            OneConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass1, gdsExplore.RecElement1));
            if (gdsExplore.RecClass3 != GDE_ActorClass.None)
                TwoConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass3, gdsExplore.RecElement3).Except(OneConditionActorDatas));
            ThreeConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass2, gdsExplore.RecElement2).Except(TwoConditionActorDatas));
            if (FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas) != null)
            {
                _actorRecommandDatas.AddRange(FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas));
            }
            if (_actorRecommandDatas.Count != recommandCount)
            {
                _actorRecommandDatas.Clear();
                OneConditionActorDatas.Clear();
                TwoConditionActorDatas.Clear();
                ThreeConditionActorDatas.Clear();
                // Third order: 2, 1, 3.
                OneConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass2, gdsExplore.RecElement2));
                TwoConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass1, gdsExplore.RecElement1).Except(OneConditionActorDatas));
                if (gdsExplore.RecClass3 != GDE_ActorClass.None)
                    ThreeConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass3, gdsExplore.RecElement3).Except(TwoConditionActorDatas));
                if (FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas) != null)
                {
                    _actorRecommandDatas.AddRange(FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas));
                }
                if (_actorRecommandDatas.Count != recommandCount)
                {
                    _actorRecommandDatas.Clear();
                    OneConditionActorDatas.Clear();
                    TwoConditionActorDatas.Clear();
                    ThreeConditionActorDatas.Clear();
                    // Fourth order: 2, 3, 1.
                    OneConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass2, gdsExplore.RecElement2));
                    if (gdsExplore.RecClass3 != GDE_ActorClass.None)
                        TwoConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass3, gdsExplore.RecElement3).Except(OneConditionActorDatas));
                    ThreeConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass1, gdsExplore.RecElement1).Except(TwoConditionActorDatas));
                    if (FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas) != null)
                    {
                        _actorRecommandDatas.AddRange(FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas));
                    }
                    if (_actorRecommandDatas.Count != recommandCount)
                    {
                        _actorRecommandDatas.Clear();
                        OneConditionActorDatas.Clear();
                        TwoConditionActorDatas.Clear();
                        ThreeConditionActorDatas.Clear();
                        // Fifth order: 3, 1, 2; with RecClass3 None the first pool is empty, and
                        // FindConditionActorDatas shifts the other pools up.
                        if (gdsExplore.RecClass3 != GDE_ActorClass.None)
                            OneConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass3, gdsExplore.RecElement3));
                        TwoConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass1, gdsExplore.RecElement1).Except(OneConditionActorDatas));
                        ThreeConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass2, gdsExplore.RecElement2).Except(TwoConditionActorDatas));
                        if (FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas) != null)
                        {
                            _actorRecommandDatas.AddRange(FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas));
                        }
                        if (_actorRecommandDatas.Count != recommandCount)
                        {
                            _actorRecommandDatas.Clear();
                            OneConditionActorDatas.Clear();
                            TwoConditionActorDatas.Clear();
                            ThreeConditionActorDatas.Clear();
                            // Last order: 3, 2, 1.
                            if (gdsExplore.RecClass3 != GDE_ActorClass.None)
                                OneConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass3, gdsExplore.RecElement3));
                            TwoConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass2, gdsExplore.RecElement2).Except(OneConditionActorDatas));
                            ThreeConditionActorDatas.AddRange(FindConditionIncludeOverlap(gdsExplore.RecClass1, gdsExplore.RecElement1).Except(TwoConditionActorDatas));
                            if (FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas) != null)
                            {
                                _actorRecommandDatas.AddRange(FindExploreRecCombine(gdsExplore, OneConditionActorDatas, TwoConditionActorDatas, ThreeConditionActorDatas));
                            }
                        }
                        else return _actorRecommandDatas;
                    }
                    else return _actorRecommandDatas;
                }
                else return _actorRecommandDatas;
            }
            else return _actorRecommandDatas;
        }
        else return _actorRecommandDatas;
        // Reached only after the last order; its result is returned whether or not its count
        // matched, and it may be empty.
        return _actorRecommandDatas;
    }

    /// <summary>
    /// Candidates matching a class or an element: the union of both lookups, without explore team
    /// members or Material-class actors, sorted by combatPower ascending so the combination search
    /// tries weaker actors first.
    /// </summary>
    private static List<ActorData> FindConditionIncludeOverlap(GDE_ActorClass gdsActorClass, GDE_ActorElement gdsActorElement)
    {
        _tempActorDatas.Clear();
        // Both lookups return the same TempConditionActors list, so its contents are copied here
        // before the element lookup clears it.
        _tempActorDatas.AddRange(FindActorDataListIncludeClass(gdsActorClass));
        _tempActorDatas.AddRange(FindActorDataListIncludeElements(gdsActorElement));
        // Distinct keeps a single entry for an actor that matched both the class and the element.
        _tempActorDatas = _tempActorDatas.Concat(_tempActorDatas).Distinct().ToList();
        _tempActorDatas.RemoveAll(x => x.isExploreTeamMember.Equals(true));
        _tempActorDatas.RemoveAll(x => x.actorClass.Equals(GDE_ActorClass.Material));
        _tempActorDatas.Sort((x, y) => x.combatPower.CompareTo(y.combatPower));
        return _tempActorDatas;
    }

    //< 인자에 맞는 조건의 actor들을 찾아주는 함수
    private static List<ActorData> FindActorDataListIncludeClass(GDE_ActorClass gdsActorClass)
    {
        ActorDataList tempList = new ActorDataList();
        ActorDataFilter tempFilter;
        tempFilter = new ActorDataFilter();
        tempList.BeginProcess();
        // Each class value whose int is below 6 is shown if it equals the requested class and
        // hidden otherwise, so the list yields only that class.
        for (var classIndex = GDE_ActorClass.None; (int)classIndex < 6; classIndex++)
        {
            if (classIndex == gdsActorClass)
                tempFilter.ShowActor(classIndex);
            else
                tempFilter.HideActor(classIndex);
        }
        tempList.curActorDataFilter = tempFilter;
        TempConditionActors.Clear();
        // actorList is read after the filter is assigned and copied into the shared
        // TempConditionActors before EndProcess.
        TempConditionActors.AddRange(tempList.actorList);
        tempList.EndProcess();
        return TempConditionActors;
    }

    /// <summary>
    /// Same steps as the class lookup, but over element values whose int is below 5; it returns the
    /// same shared list.
    /// </summary>
    private static List<ActorData> FindActorDataListIncludeElements(GDE_ActorElement gdsActorElement)
    {
        ActorDataList tempList = new ActorDataList();
        ActorDataFilter tempFilter;
        tempFilter = new ActorDataFilter();
        tempList.BeginProcess();
        for (var classIndex = GDE_ActorElement.None; (int)classIndex < 5; classIndex++)
        {
            if (classIndex == gdsActorElement)
                tempFilter.ShowActor(classIndex);
            else
                tempFilter.HideActor(classIndex);
        }
        tempList.curActorDataFilter = tempFilter;
        TempConditionActors.Clear();
        TempConditionActors.AddRange(tempList.actorList);
        tempList.EndProcess();
        return TempConditionActors;
    }

    /// <summary>
    /// Returns null when the explore or either of the first two pools is null; the third pool is
    /// not checked here.
    /// </summary>
    private static List<ActorData> FindExploreRecCombine(GDS_ClientDefine.GDS_Explore gdsExplore, List<ActorData> firstActordata, List<ActorData> twoActorDatas, List<ActorData> thirdActorDatas)
    {
        if (gdsExplore == null)
            return null;
        if (firstActordata == null || twoActorDatas == null)
            return null;
        return FindRecCombineActorDatas(gdsExplore, firstActordata, twoActorDatas, thirdActorDatas);
    }

    /// <summary>
    /// Before the search, fills a pool the team size needs when it is empty. For two actors an
    /// empty second pool, or for three an empty third pool, gets every actor that is neither
    /// Material nor on an explore team, weakest first. The caller's list is changed in place.
    /// </summary>
    private static List<ActorData> FindRecCombineActorDatas(GDS_ClientDefine.GDS_Explore gdsExplore, List<ActorData> fristActordata, List<ActorData> twoActorDatas, List<ActorData> thirdActorDatas)
    {

        if (gdsExplore.ReqActorCount >= 2)
        {
            _actorDataList.BeginProcess();
            // The shared _actorDataList's own actorList is sorted and trimmed between BeginProcess
            // and EndProcess, so filler pools keep ascending power order.
            _actorDataList.actorList.Sort((x, y) => x.combatPower.CompareTo(y.combatPower));
            if (gdsExplore.ReqActorCount == 2 && twoActorDatas.Count == 0)
            {
                _actorDataList.actorList.RemoveAll(x => x.actorClass.Equals(GDE_ActorClass.Material));
                _actorDataList.actorList.RemoveAll(x => x.isExploreTeamMember.Equals(true));
                twoActorDatas.AddRange(_actorDataList.actorList);
            }
            if (gdsExplore.ReqActorCount == 3 && thirdActorDatas.Count == 0)
            {
                _actorDataList.actorList.RemoveAll(x => x.actorClass.Equals(GDE_ActorClass.Material));
                _actorDataList.actorList.RemoveAll(x => x.isExploreTeamMember.Equals(true));
                thirdActorDatas.AddRange(_actorDataList.actorList);
            }
            _actorDataList.EndProcess();
        }

        return FindConditionActorDatas(gdsExplore, fristActordata, twoActorDatas, thirdActorDatas);
    }

    /// <summary>
    /// Builds a candidate team in the shared TempActorrecommands list and returns it only when the
    /// summed combatPower reaches recommandPower and ProbExplorePercent is at least ProbPercent;
    /// otherwise null. The third actor counts only when ReqActorCount is 3. Example: powers 300 and
    /// 500 against 700 sum to 800 and go on to the probability test; 300 and 300 return null at
    /// once.
    /// </summary>
    private static List<ActorData> FindSearchConditions(GDS_ClientDefine.GDS_Explore gdsExplore, int recommandPower, ActorData firstActorData, ActorData secondsActorData, ActorData thirdActorData = null)
    {
        TempActorrecommands.Clear();
        TempActorrecommands.Add(firstActorData);
        TempActorrecommands.Add(secondsActorData);
        var addActorPower = firstActorData.combatPower + secondsActorData.combatPower;
        if (gdsExplore.ReqActorCount == 3 && thirdActorData != null)
        {
            TempActorrecommands.Add(thirdActorData);
            addActorPower += thirdActorData.combatPower;
        }
        if (addActorPower >= recommandPower)
        {
            var probid = Helper_Explore.ProbExplorePercent<int>(TempActorrecommands, gdsExplore);
            if (probid >= ProbPercent)
            {
                return TempActorrecommands;
            }
        }
        return null;
    }

    /// <summary>
    /// Checks an already chosen team against RecBattlePower and ProbPercent; null entries add no
    /// power, but the whole list, nulls included, is passed to ProbExplorePercent.
    /// </summary>
    public static bool FindSearchConditions(GDS_ClientDefine.GDS_Explore gdsExplore, List<ActorData> _findActorDatas)
    {
        int addActorPower = 0;
        foreach (var findActorData in _findActorDatas)
        {
            if (findActorData == null)
                continue;
            addActorPower += findActorData.combatPower;
        }
        if (addActorPower >= gdsExplore.RecBattlePower)
        {
            var probid = Helper_Explore.ProbExplorePercent<int>(_findActorDatas, gdsExplore);
            if (probid >= ProbPercent)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Walks pool combinations with the first pool outermost and returns the first team
    /// FindSearchConditions accepts, or null. Up to first×second×third checks may run, each calling
    /// ProbExplorePercent.
    /// </summary>
    private static List<ActorData> FindConditionActorDatas(GDS_ClientDefine.GDS_Explore gdsExplore, List<ActorData> fristActordata, List<ActorData> twoActorDatas, List<ActorData> thirdActorDatas)
    {
        var recommandPower = gdsExplore.RecBattlePower;
        var havethird = gdsExplore.ReqActorCount == 3;
        // An empty first pool shifts the pools up for teams of two or more, but the third loop
        // still reads the original third pool. Example: first {}, second {A}, third {B, C} become
        // first {A}, second {B, C}, and the first three-actor team tried is A, B, C.
        if (fristActordata.Count == 0 && gdsExplore.ReqActorCount >= 2)
        {
            fristActordata = twoActorDatas;
            twoActorDatas = thirdActorDatas;
        }
        // A three-actor search with an empty second pool borrows the third pool, or the first if
        // the third is empty too; repeated actors within one team are skipped below.
        if (havethird && twoActorDatas.Count == 0)
        {
            twoActorDatas = thirdActorDatas.Count != 0 ? thirdActorDatas : fristActordata;
        }
        foreach (var _firstActor in fristActordata)
        {
            if (_firstActor == null)
                continue;
            foreach (var _seconedActor in twoActorDatas)
            {
                // Reference equality: the same actor never fills two slots of one team.
                if (_firstActor == _seconedActor)
                    continue;
                if (_seconedActor == null)
                    continue;
                if (!havethird)
                {
                    var data = FindSearchConditions(gdsExplore, recommandPower, _firstActor, _seconedActor);
                    if (data != null)
                        return data;
                }
                else
                {
                    // Each pair is tried with every third-pool actor; an empty third pool means no
                    // three-actor team is tried for this pair.
                    foreach (var _thirdActor in thirdActorDatas)
                    {
                        if (_firstActor == _thirdActor || _seconedActor == _thirdActor)
                            continue;
                        if (_thirdActor == null)
                            continue;
                        var data = FindSearchConditions(gdsExplore, recommandPower, _firstActor, _seconedActor, _thirdActor);
                        if (data != null)
                            return data;
                    }
                }
            }
        }
        // No combination passed; the caller then tries the next condition order.
        return null;
    }
}
