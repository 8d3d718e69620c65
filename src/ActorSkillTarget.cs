using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds per-actor target lists. The lists are reused between skills, so callers must copy them
/// before the next search.
/// </summary>
public class ActorSkillTarget
{
    private Actor _owner = null;
    private SkillTargetFinder _TargetFinder = new SkillTargetFinder();
    private List<Actor> _TargetGroup = new List<Actor>();
    private List<Actor> _TargetList = new List<Actor>();
    private List<Actor> _TargetGroup_for_passiveProc = new List<Actor>();
    private List<Actor> _TargetingList_for_passiveProc = new List<Actor>();

    public List<Actor> TargetGroup
    {
        get { return _TargetGroup; }
    }
    
    public List<Actor> TargetList
    {
        get { return _TargetList; }
    }

    public List<Actor> PassiveProcTargetList
    {
        get { return _TargetingList_for_passiveProc; }
    }

    /// <summary>
    /// 타겟 데이터 제거
    /// </summary>
    ~ActorSkillTarget()
    {
        _TargetFinder = null;
        _TargetGroup = null;
        _TargetList = null;
        _TargetGroup_for_passiveProc = null;
        _TargetingList_for_passiveProc = null;
    }

    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="owner"></param>
    public void Init(Actor owner)
    {
        // Release only drops the owner; the target lists are left to FinishedSkillFire and
        // ClearPassiveProcTargetList.
        Release();
        
        _owner = owner;

        Rush_anim_event = null;
        Rushed_target_list.Clear();
    }

    /// <summary>
    /// 캐릭터 타겟 찾기 해제
    /// </summary>
    public void Release()
    {
        _owner = null;
    }

    /// <summary>
    /// 돌진 목표점이 있을 수 있는 스킬에서 값이 지정된다.
    /// </summary>
    public AnimEvent Rush_anim_event;

    //돌진 타겟리스트 - 이펙트를 일정 인터벌로 모두 재생해야하기 때문.
    public List<Actor> Rushed_target_list = new List<Actor>();
    /// <summary>
    /// 캐릭터 타겟 결과 찾기
    /// </summary>
    /// <param name="skill_script"></param>
    public void FindTargetGroup(GDS_ClientDefine.GDS_Skill skill_script)
    {
        _TargetFinder.FindTargetGroup(_owner, skill_script, _TargetGroup);
    }

    /// <summary>
    /// 첫번째 타겟을 찾아서 TargetList 항목에 넣는다.
    /// </summary>
    /// <param name="skill_script">스킬 스크립트</param>
    public Actor FindFirstTarget(GDS_ClientDefine.GDS_Skill skill_script)
    {
        if(null != skill_script)
        {
            return _TargetFinder.FindFirstTarget(_owner, skill_script, _TargetGroup);
        }
        return null;
    }

    /// <summary>
    /// 릭터 타겟 리스트 찾기
    /// </summary>
    /// <param name="skill_script">스킬 스크립트</param>
    public List<Actor> FindTargetList(GDS_ClientDefine.GDS_Skill skill_script)
    {
        _TargetFinder.FindTargetList(_owner, skill_script, _TargetGroup, _TargetList);
        
        return _TargetList;
    }

    /// <summary>
    /// 이벤트 스킬 실행 전 선행 타겟 찾기
    /// </summary>
    /// <param name="skill_script"></param>
    public void FindPassiveProcTargets(GDS_ClientDefine.GDS_Skill skill_script, Actor prevTarget)
    {
        // Event skill targets use their own lists so they do not overwrite targets of a skill
        // already in progress.
        this.ClearPassiveProcTargetList();

        if (null == _owner || false == _owner.IsValidActor() || null == skill_script) return;
        
        // PrevTarget reuses the given actor alone. It is skipped while reviving, and no search
        // runs as a fallback.
        if(GDE_TargetPriorityType.PrevTarget == skill_script.TargetPriorityType)
        {
            if(null != prevTarget && prevTarget.IsValidActor() && prevTarget.curState != ActorStateType.Revive)
            {
                this._TargetingList_for_passiveProc.Add(prevTarget);
            }
            return ;
        }

        // The group must be filled before the list, because the list is picked from that group.
        _TargetFinder.FindTargetGroup(_owner, skill_script, this._TargetGroup_for_passiveProc);
        _TargetFinder.FindTargetList(_owner, skill_script, _TargetGroup_for_passiveProc, _TargetingList_for_passiveProc);
    }

    public void ClearPassiveProcTargetList()
    {
        _TargetGroup_for_passiveProc.Clear();
        _TargetingList_for_passiveProc.Clear();
    }

    /// <summary>
    /// 캐릭터 타겟 결과 정리
    /// </summary>
    public void FinishedSkillFire()
    {
        // 스킬 정보 제거
        _TargetGroup.Clear();
        // 타겟 제거
        _TargetList.Clear();

        // Rush data is cleared with the targets, so one skill's rush targets never carry into the
        // next.
        Rush_anim_event = null;
        Rushed_target_list.Clear();
    }
}
