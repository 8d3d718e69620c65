/*
 * Keeps one actor's skills grouped by skill type and tracks which skill is being cast and which
 * automatic skill is ready to fire. The constructor creates an empty list for each type from
 * Active up to End. Init then fills those lists from the actor's data sheet, awakenings, rune and
 * accessory sets, leader ID and trans ID, all through AddSkill, which rejects duplicate IDs and
 * keeps single slots for the active and leader skills and two for trans skills. The stack methods
 * advance or reset the active, Auto and PassiveProc skills and report every change through the
 * owner's event handle, so they need Init to have set an owner. Callers poll CheckActiveSkillState
 * and CheckAutoSkillState, then bracket a cast with StartSkillFire and FinishedSkillFire.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ActorHasSkill
{

    /// <summary>
    /// Set by Init and cleared by Release; it is passed to every SkillInfo created here and is the
    /// target of every stack-change event.
    /// </summary>
    private Actor _owner;
    /// <summary>
    /// 액티브 스킬만 특별하게 저장.
    /// </summary>
    private SkillInfo _ownerActiveSkill = null;

     /// <summary>
    /// 현재 사용중인 스킬
    /// </summary>
    private SkillInfo _curUsingSkill = null;

    /// <summary>
    /// 발동가능한 자동 스킬
    /// </summary>
    private SkillInfo _ableAutoSkill = null;

    /// <summary>
    /// 자신이 가지고 있는 스킬 목록
    /// </summary>
    private Dictionary<GDE_SkillType, List<SkillInfo>> _ownerSkills = new Dictionary<GDE_SkillType, List<SkillInfo>>();
    
    /// <summary>
    /// 부활 자동 시전 스킬
    /// </summary>
    private SkillInfo _revivePassiveProc = null;

    /// <summary>
    /// 리더 스킬
    /// </summary>
    private SkillInfo _ownerLeaderSkill = null;

    /// <summary>
    /// 특수 스킬 처리를 위한 변수
    /// </summary>
    private SkillInfo _ownerTransSkill = null;

    /// <summary>
    /// 특수 스킬 처리를 위한 변수
    /// </summary>
    private SkillInfo _ownerSecondTransSkill = null;

    /// <summary>
    /// 반격 가능?
    /// </summary>
    public bool isUsableCounterSKill = false;

    /// <summary>
    /// 캐릭터 스킬 
    /// </summary>
    public ActorHasSkill()
    {
        // End is excluded, so one list exists for each value from Active up to the one before End;
        // GetSkillList and the direct dictionary lookups in AddSkill rely on these keys being
        // present.
        for (GDE_SkillType t = GDE_SkillType.Active; t < GDE_SkillType.End; t++)
        {
            _ownerSkills.Add(t, new List<SkillInfo>());
        }
    }

    /// <summary>
    /// 보유한 스킬 목록
    /// </summary>
    public Dictionary<GDE_SkillType, List<SkillInfo>> HasSkillDic
    {
        // This is the live dictionary, so changes a caller makes to it or to its lists act on this
        // object's state.
        get {return _ownerSkills;}
    }

    /// <summary>
    /// 액티브 스킬
    /// </summary>
    public SkillInfo ActiveSkill
    {
        get { return _ownerActiveSkill;}
    }

    /// <summary>
    /// 현재 사용중인 스킬
    /// </summary>
    public SkillInfo CurUsingSkill
    {
        get { return _curUsingSkill; }
    }

    /// <summary>
    /// 사용하려는 자동 스킬
    /// </summary>
    public SkillInfo AbleAutoSkill
    {
        // Chosen by CheckAutoSkillState and cleared by StartSkillFire and FinishedSkillFire, so it
        // only holds a candidate between casts.
        get {return _ableAutoSkill;}
    }

    /// <summary>
    /// 부활 자동 시전 스킬
    /// </summary>
    public SkillInfo RevivePassiveProc
    {
        get { return _revivePassiveProc; }
    }

    /// <summary>
    /// 리더 스킬
    /// </summary>
    public SkillInfo LeaderSkill
    {
        get { return _ownerLeaderSkill; }
    }

    /// <summary>
    /// 특수 스킬
    /// </summary>
    public SkillInfo TransSkill
    {
        get { return _ownerTransSkill; }
    }

    /// <summary>
    /// 특수 스킬
    /// </summary>
    public SkillInfo SecondTransSkill
    {
        get { return _ownerSecondTransSkill; }
    }

    /// <summary>
    /// 캐릭터 스킬 데이터 제거
    /// </summary>
    ~ActorHasSkill()
    {
        // Keys are reached by casting the indexes 0 to Count-1 to GDE_SkillType, which matches the
        // keys the constructor added when the enum values run from zero without gaps.
        for (int max_count = _ownerSkills.Count, i = 0; i < max_count; ++i)
        {
            GDE_SkillType k = (GDE_SkillType)i;

            _ownerSkills[k].Clear();
            _ownerSkills[k] = null;
        }
        _ownerSkills.Clear();
        _ownerSkills = null;
    }

    /// <summary>
    /// 캐릭터 스킬 등록: 기본 스킬(Skill1~5), 각성 스킬, 룬/장신구 세트 스킬, 리더 스킬, 초월 스킬 순서로 등록한다.
    /// </summary>
    public void Init(Actor _actor)
    {
        // Only the current and auto skills are reset here; the single-skill slots and the lists
        // are emptied by Release, so Release should run before a second Init or AddSkill will
        // refuse the new active and leader skills and treat repeated IDs as duplicates.
        _owner = _actor;
        _curUsingSkill = null;
        _ableAutoSkill = null;

        // With no owner or no data sheet, Init returns with no skills registered and the revive
        // skill left unchanged.
        GDS_ClientDefine.GDS_Actor script = (null != _owner) ? _owner.actorScript : null;
        if (null == script)
            return;

        // Registration order decides slot ownership: the first active skill added, usually from
        // these base slots, keeps the active slot and any later one is dropped. IDs of zero or
        // below leave a slot empty.
        int[] baseSkills = { script.Skill1, script.Skill2, script.Skill3, script.Skill4, script.Skill5 };
        for (int i = 0; i < baseSkills.Length; ++i)
            AddSkillByID(baseSkills[i], SkillFrom.Actor);

        // Awakening entries that are null or carry no skill are skipped rather than logged.
        AwakeInfo[] awakeArray = _owner.awake_info_array;
        if (null != awakeArray)
        {
            for (int i = 0; i < awakeArray.Length; ++i)
            {
                if (null != awakeArray[i] && null != awakeArray[i].skill)
                    AddSkill(awakeArray[i].skill, SkillFrom.Awake, true);
            }
        }

        if (null != _owner.runeSetInfo && null != _owner.runeSetInfo.runeSetSkills)
        {
            for (int i = 0; i < _owner.runeSetInfo.runeSetSkills.Count; ++i)
                AddSkill(_owner.runeSetInfo.runeSetSkills[i], SkillFrom.Rune, true);
        }

        if (null != _owner.accessorySetInfo && null != _owner.accessorySetInfo.AccessorySetSkills)
        {
            for (int i = 0; i < _owner.accessorySetInfo.AccessorySetSkills.Count; ++i)
                AddSkill(_owner.accessorySetInfo.AccessorySetSkills[i], SkillFrom.Accessory, true);
        }

        // The revive lookup that follows runs only after every source is registered, so it can
        // find a PassiveProc revive skill from any source; the first match in list order wins.
        AddSkillByID(_owner.leaderSkill, SkillFrom.Leader);
        AddSkillByID(Helper_Actor.GetTransSkillID(script, _owner.transCount), SkillFrom.Trans);

        // 부활 자동 시전 스킬은 패시브 발동 목록에서 찾아 둔다.
        _revivePassiveProc = FindPassiveProcSkill(GDE_PassiveProcType.Revive);
    }

    /// <summary>
    /// An ID of zero or below means no skill. An ID missing from the data sheet is skipped without
    /// a log, unlike a null script handed to AddSkill directly. Every skill added this way is
    /// activated.
    /// </summary>
    private void AddSkillByID(int _skill_id, SkillFrom _skillFrom)
    {
        if (_skill_id <= 0)
            return;

        GDS_ClientDefine.GDS_Skill skill_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id);
        if (null != skill_script)
            AddSkill(skill_script, _skillFrom, true);
    }

    /// <summary>
    /// 반격 스킬: 적의 시전을 끊는(현혹 계열 상태이상을 거는) 액티브 스킬.
    /// </summary>
    private bool IsCounterSkill(GDS_ClientDefine.GDS_Skill skill_script)
    {
        if (null == skill_script)
            return false;

        // Either of the two affect slots is enough to mark the skill as a counter skill.
        return IsMesmerizationAffect(skill_script.AffectSkillID1) || IsMesmerizationAffect(skill_script.AffectSkillID2);
    }

    private static bool IsMesmerizationAffect(int _affect_id)
    {
        // Affect IDs of zero or below stand for an empty slot and never count.
        if (_affect_id <= 0)
            return false;

        GDS_ClientDefine.GDS_SkillAffect affect_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_SkillAffect>(_affect_id);
        return null != affect_script && Helper_Affect.IsMesmerizationTypeCondition(affect_script.AffectConditionType);
    }

    /// <summary>
    /// 캐릭터 스킬 해제
    /// </summary>
    public void Release()
    {
        // The lists are emptied but the dictionary and its keys stay, so Init can refill the same
        // object; _curUsingSkill and _ableAutoSkill are left for Init to reset.
        for (int max_count = _ownerSkills.Count, i = 0; i < max_count; ++i)
        {
            GDE_SkillType k = (GDE_SkillType)i;

            _ownerSkills[k].Clear();
        }
        _ownerActiveSkill = null;
        _ownerLeaderSkill = null;
        _ownerTransSkill = null;
        _ownerSecondTransSkill = null;

        _owner = null;
        _revivePassiveProc = null;
        isUsableCounterSKill = false;
    }

    /// <summary>
    /// 캐릭터 스킬 등록
    /// </summary>
    private void AddSkill(GDS_ClientDefine.GDS_Skill skill_script ,SkillFrom _skillFrom, bool isActivated)
    {
        // Steps run in order: reject a null script, resolve the animation state, check attack
        // sync, reject a duplicate ID, then place the skill in its slot or list. Any rejection
        // leaves the skill unregistered.
        if(null == skill_script)
        {
            if(Debug.isDebugBuild)
            {
                Debug.LogError("invalid skill script!");
            }
            return;
        }

        // END stands for no animation for skills that do not need one, and is the value stored in
        // their SkillInfo.
        ANIM_STATE anim_state = ANIM_STATE.END;
        if (Helper_Skill.IsNeedAnimation(skill_script))
        {
            int anim_state_id = 0;

            // A skill that needs an animation but has no positive animation ID is not registered
            // at all.
            if(skill_script.SkillAniID <= 0)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogError("null skill animstate_ID. used animstate_ID: " + skill_script.SkillAniID);
                }
                return;
            }

            // SkillAniID is 1-based. Example: id 1 maps to SKILL_1 and id 3 to SKILL_1 + 2; the
            // result must stay below END.
            anim_state_id = (int)ANIM_STATE.SKILL_1 + (skill_script.SkillAniID - 1);

            // The upper bound rejects animation IDs that would map past the last skill state
            // before END.
            if (anim_state_id < (int)ANIM_STATE.SKILL_1 || anim_state_id >= (int)ANIM_STATE.END)
            {
                if(Debug.isDebugBuild)
                {
                    Debug.LogError("invalid skill animstate_ID. used animstate_ID: " + anim_state_id + ", must range: " + (int)ANIM_STATE.SKILL_1 + " ~ " + ((int)ANIM_STATE.END - 1 /*END - 마지막 인덱스는 제외*/));
                }
                return;
            }

            anim_state = (ANIM_STATE)anim_state_id;
        }

        // The sync check runs before the duplicate check, so it also runs for a skill that is then
        // rejected as a duplicate.
        if (Helper_Skill.IsNeedAnimation(skill_script))
        {
            Helper_Skill.CheckValidSkillAttackSync(this._owner, skill_script, anim_state);
        }

        // Duplicates are matched by ID within the list of the skill's own type only.
        if (IsExistSkill(skill_script))
        {
            if(Debug.isDebugBuild)
            {
                Debug.LogError("Aleady haved skill. skill_ID: " + skill_script.ID);
            }
            return;
        }
            
        // Only one active skill is kept. The counter flag can only turn on here; Release turns it
        // off again.
        if (skill_script.SkillType == GDE_SkillType.Active)
        {
            if(_ownerActiveSkill != null)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogError("Aready haved active skill. haved skill_ID='" + _ownerActiveSkill.Script.ID + "', try skill_ID='" + skill_script.ID + "'");
                }
                return;
            }
            _ownerActiveSkill = new SkillInfo(_owner, isActivated, skill_script, anim_state, _skillFrom);
            _ownerSkills[skill_script.SkillType].Add(_ownerActiveSkill);

            if(false == this.isUsableCounterSKill)
            {
                isUsableCounterSKill = IsCounterSkill(skill_script);
            }
        }
        else if(skill_script.SkillCastType.Equals(GDE_SkillCastType.LeaderSkill))
        {
            // Only one leader skill per actor is kept; a second one is logged and dropped.
            if(null != _ownerLeaderSkill)
            {
                if(Debug.isDebugBuild)
                {
                    Debug.LogError("Aready haved leader skill. haved skill_ID='" + _ownerLeaderSkill.Script.ID + "', try skill_ID='" + skill_script.ID + "'" + _owner.name);
                }
                return;
            }

            _ownerLeaderSkill = new SkillInfo(_owner, isActivated, skill_script, anim_state, _skillFrom);
            _ownerSkills[skill_script.SkillType].Add(_ownerLeaderSkill);
        }
        else if (skill_script.SkillCastType.Equals(GDE_SkillCastType.TransSkill))
        {
            // Up to two distinct trans skills are kept, filling the first slot and then the
            // second. A third distinct one passes both ID checks, finds both slots full and is not
            // registered.
            if( (null != _ownerTransSkill) && (skill_script.ID == _ownerTransSkill.Script.ID))
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogError("Aready haved Trans skill. haved skill_ID='" + _ownerTransSkill.Script.ID + "', try skill_ID='" + skill_script.ID + "'" + _owner.name);
                }
                return;
            }
            else if ((null != _ownerSecondTransSkill) && (skill_script.ID == _ownerSecondTransSkill.Script.ID))
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogError("Aready haved Trans skill. haved skill_ID='" + _ownerTransSkill.Script.ID + "', try skill_ID='" + skill_script.ID + "'" + _owner.name);
                }
                return;
            }

            if (null == _ownerTransSkill)
            {
                _ownerTransSkill = new SkillInfo(_owner, isActivated, skill_script, anim_state, _skillFrom);
                _ownerSkills[skill_script.SkillType].Add(_ownerTransSkill);
            }
            else if (null == _ownerSecondTransSkill)
            {
                _ownerSecondTransSkill = new SkillInfo(_owner, isActivated, skill_script, anim_state, _skillFrom);
                _ownerSkills[skill_script.SkillType].Add(_ownerSecondTransSkill);
            }
        }
        else
        {
            // Skills of any other cast type are appended with no slot, so a type list may hold any
            // number of them.
            _ownerSkills[skill_script.SkillType].Add(new SkillInfo(_owner,isActivated, skill_script, anim_state, _skillFrom));
        }
    }

    /// <summary>
    /// 캐릭터 스킬 얻기
    /// </summary>
    public List<SkillInfo> GetSkillList(GDE_SkillType skill_type)
    {
        // Returns null, with a log in debug builds, only when the type has no key; otherwise it
        // returns the live list.
        List<SkillInfo> skill_list = null;
        if (!_ownerSkills.TryGetValue(skill_type, out skill_list))
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogErrorFormat("dont have skillType='{0}'", skill_type);
            }
        }
        return skill_list;
    }

    private bool IsExistSkill(GDS_ClientDefine.GDS_Skill skill_script)
    {
        // A linear scan of the one type list, comparing script IDs.
        List<SkillInfo> skill_list = GetSkillList(skill_script.SkillType);
        if(null != skill_list)
        {
            int max_count = skill_list.Count;
            for (int i = 0; i < max_count; ++i)
            {
                if (skill_script.ID == skill_list[i].Script.ID)
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// 특별한 애니메이션의 스킬정보 얻기
    /// </summary>
    public SkillInfo FindSpecialSkillInfo(ANIM_STATE anim_state)
    {
        // Types are scanned in enum order and lists in insertion order, so the first skill with a
        // matching animation state wins. Skills without animation carry END and only match when
        // END is asked for.
        int max_count = 0;
        //스킬 속성
        for (GDE_SkillType skill_type = GDE_SkillType.Active; skill_type < GDE_SkillType.End; skill_type++)
        {
            //스킬 속성으로 가지고 있는 스킬 목록 리스트 가져옴.
            List<SkillInfo> skilllist = _ownerSkills[skill_type];
            max_count = skilllist.Count;
            for(int i=0; i < max_count; ++i)
            {
                if (skilllist[i].AnimState == anim_state)
                {
                    return skilllist[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 이벤트 스킬 정보 획득.
    /// </summary>
    /// <returns>일치하는 passiveProctype이 없다면 null</returns>
    public SkillInfo FindPassiveProcSkill(GDE_PassiveProcType passiveProcType)
    {
        // Returns the first PassiveProc skill whose proc type matches, in registration order.
        List<SkillInfo> skill_list = GetSkillList(GDE_SkillType.PassiveProc);
        
        if (null != skill_list)
        {
            int max_count = skill_list.Count;
            for (int i = 0; i < max_count; ++i)
            {
                SkillInfo _info = skill_list[i];
                if (passiveProcType.Equals(_info.Script.PassiveProcType))
                {
                    return _info;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// - resultList 는 할당된 상태여야함.
    /// - resultList 데이터는 초기화됨.
    /// </summary>
    public void FindPassiveProcSkill(GDE_PassiveProcType passiveProcType, List<SkillInfo> resultFindList)
    {
        // A null result list makes this a no-op. The list is cleared first so results never pile
        // up across calls, and entries with no skill or script are skipped.
        if(null == resultFindList)
        {
            return;
        }

        resultFindList.Clear();

        List<SkillInfo> skill_list = GetSkillList(GDE_SkillType.PassiveProc);
        
        if (null != skill_list)
        {
            int max_count = skill_list.Count;
            for (int i = 0; i < max_count; ++i)
            {
                SkillInfo _info = skill_list[i];
                if((null != _info) && _info.Script != null && passiveProcType.Equals(_info.Script.PassiveProcType))
                {
                    resultFindList.Add(_info);
                }
            }
        }
    }

    /// <summary>
    /// 캐릭터 공격 스킬 상태 검사하기
    /// </summary>
    public void CheckActiveSkillState()
    {
        // The flag is written and the event raised only when the result differs from the stored
        // flag, so repeated polling raises no events while nothing changes.
        if (_ownerActiveSkill != null)
        {
            bool isFindUsableUtimateSkill = ActorSkillState.CheckActiveSkillState(_owner, _ownerActiveSkill);
            if(_ownerActiveSkill.IsActivatedActiveSkill != isFindUsableUtimateSkill)
            {
                _ownerActiveSkill.IsActivatedActiveSkill = isFindUsableUtimateSkill;
                _owner.eventHandle.OnChangedCanuseActiveSkill(isFindUsableUtimateSkill);
            }
        }
    }

    /// <summary>
    /// First drops a held candidate that can no longer fire, then, if none is held, takes the first
    /// ready Auto skill in list order. A candidate that is still usable is kept even when an
    /// earlier Auto skill has also become ready.
    /// </summary>
    public void CheckAutoSkillState()
    {
        if(null != _ableAutoSkill)
        {
            bool can_use = ActorSkillState.CheckAutoSkillState(this._owner, _ableAutoSkill);
            if(false == can_use)
            {
                _ableAutoSkill = null;
            }
        }

        SkillInfo auto_skill = null;
        List<SkillInfo> skill_list = GetSkillList(GDE_SkillType.Auto);

        if (null != skill_list)
        {
            int max_count = skill_list.Count;
            for (int i = 0; i < max_count; ++i)
            {
                auto_skill = skill_list[i];
                if (null == _ableAutoSkill)
                {
                    if( ActorSkillState.CheckAutoSkillState(_owner, auto_skill))
                    {
                        _ableAutoSkill = auto_skill;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 캐릭터 스킬 대기 시간 증가
    /// </summary>
    public void IncreaseNormalAttackCount()
    {
        //공격 스킬 누적 시간 증가

        if (_ownerActiveSkill != null)
        {
            // Active, Auto and PassiveProc skills each advance by one normal attack, and every one
            // raises a stack event, even when its stack did not change.
            _ownerActiveSkill.IncreaseNormalAttackCount();
            _owner.eventHandle.OnChangedSkillStack(_ownerActiveSkill.Script, _ownerActiveSkill.CurrStack, _ownerActiveSkill.MaxStack);
        }

        List<SkillInfo> skill_list = GetSkillList(GDE_SkillType.Auto);
        if (null != skill_list)
        {
            int count = skill_list.Count;
            for (int i = 0; i < count; ++i)
            {
                skill_list[i].IncreaseNormalAttackCount();
                _owner.eventHandle.OnChangedSkillStack(skill_list[i].Script, skill_list[i].CurrStack, skill_list[i].MaxStack);
            }
        }

        skill_list = GetSkillList(GDE_SkillType.PassiveProc);
        if (null != skill_list)
        {
            int count = skill_list.Count;
            for (int i = 0; i < count; ++i)
            {
                skill_list[i].IncreaseNormalAttackCount();
                _owner.eventHandle.OnChangedSkillStack(skill_list[i].Script, skill_list[i].CurrStack, skill_list[i].MaxStack);
            }
        }
    }

    /// <summary>
    /// 캐릭터 스킬 대기 시간 증가
    /// </summary>
    /// <param name="addCurStack">스킬 대기 시간</param>
    public void IncreaseCurCooltime(int addCurStack)
    {
        //공격스킬 누적 시간 증가
        if (_ownerActiveSkill != null)
        {
            // The Auto and PassiveProc loops here use the lists without a null check and rely on
            // the constructor having created both keys.
            _ownerActiveSkill.IncreaseCurStack(addCurStack);
            _owner.eventHandle.OnChangedSkillStack(_ownerActiveSkill.Script, _ownerActiveSkill.CurrStack, _ownerActiveSkill.MaxStack);
        }

        List<SkillInfo> skill_list = GetSkillList(GDE_SkillType.Auto);

        int count = skill_list.Count;
        for (int i = 0; i < count; ++i)
        {
            SkillInfo info = skill_list[i];
            info.IncreaseCurStack(addCurStack);
            _owner.eventHandle.OnChangedSkillStack(info.Script, info.CurrStack, info.MaxStack);
        }

        skill_list = GetSkillList(GDE_SkillType.PassiveProc);

        count = skill_list.Count;
        for (int i = 0; i < count; ++i)
        {
            SkillInfo info = skill_list[i];
            info.IncreaseCurStack(addCurStack);
            _owner.eventHandle.OnChangedSkillStack(info.Script, info.CurrStack, info.MaxStack);
        }
    }

    /// <summary>
    /// 캐릭터 공격 스킬 누적 시간 증가
    /// </summary>
    public void InceraseActiveSkillCurColltime(int addCurStack)
    {
        // Only the active skill's stack moves; Auto and PassiveProc skills are left as they are.
        if (_ownerActiveSkill != null)
        {
            _ownerActiveSkill.IncreaseCurStack(addCurStack);
            _owner.eventHandle.OnChangedSkillStack(_ownerActiveSkill.Script, _ownerActiveSkill.CurrStack, _ownerActiveSkill.MaxStack);
        }
    }

    /// <summary>
    /// 캐릭터 스킬 최대 시간 증가
    /// </summary>
    public void IncreaseMaxCooltime(int addMaxStack)
    {
        //공격 스킬 누적 시간
        //- 최대 값은 현재값을 최대 값보다 크지 않게 처리한다.
        //  : 공격 스킬 시간 감소와 같은 이벤트에서 사용됨.
        if (_ownerActiveSkill != null)
        {
            // Every skill's maximum moves by the same amount, and each one raises a stack event
            // with the new current and maximum values.
            _ownerActiveSkill.IncreaseMaxStack(addMaxStack);
            _owner.eventHandle.OnChangedSkillStack(_ownerActiveSkill.Script, _ownerActiveSkill.CurrStack, _ownerActiveSkill.MaxStack);
        }

        //각성, 방어 스킬 누적 시간
        //- 최대 값은 현재값을 최대 값보다 크지 않게 처리한다.
        //  : 공격 스킬 시간 감소와 같은 이벤트에서 사용됨.
        List<SkillInfo> skill_list = GetSkillList(GDE_SkillType.Auto);

        int count = skill_list.Count;
        for (int i = 0; i < count; ++i)
        {
            SkillInfo info = skill_list[i];
            info.IncreaseMaxStack(addMaxStack);
            _owner.eventHandle.OnChangedSkillStack(info.Script, info.CurrStack, info.MaxStack);
        }

        skill_list = GetSkillList(GDE_SkillType.PassiveProc);

        count = skill_list.Count;
        for (int i = 0; i < count; ++i)
        {
            SkillInfo info = skill_list[i];
            info.IncreaseMaxStack(addMaxStack);
            _owner.eventHandle.OnChangedSkillStack(info.Script, info.CurrStack, info.MaxStack);
        }
    }

    /// <summary>
    /// Only Auto and PassiveProc stacks are reset; the active skill's stack is not touched here.
    /// </summary>
    public void Reset_Skill_CoolTime_Player()
    {
        //각성, 방어 스킬 누적 시간 초기화
        List<SkillInfo> skill_list = GetSkillList(GDE_SkillType.Auto);
        if (null != skill_list)
        {
            int count = skill_list.Count;
            for (int i = 0; i < count; ++i)
            {
                skill_list[i].ResetStack();
                _owner.eventHandle.OnChangedSkillStack(skill_list[i].Script, skill_list[i].CurrStack, skill_list[i].MaxStack);
            }
        }

        skill_list = GetSkillList(GDE_SkillType.PassiveProc);
        if (null != skill_list)
        {
            int count = skill_list.Count;
            for (int i = 0; i < count; ++i)
            {
                skill_list[i].ResetStack();
                _owner.eventHandle.OnChangedSkillStack(skill_list[i].Script, skill_list[i].CurrStack, skill_list[i].MaxStack);
            }
        }
    }

    /// <summary>
    /// 캐릭터 스킬 시작
    /// </summary>
    /// <param name="skill">스킬 스크립트</param>
    public void StartSkillFire(SkillInfo skill)
    {
        // The cast is recorded and any pending auto candidate is dropped so it is not fired during
        // this cast.
        _curUsingSkill = skill;
        _ableAutoSkill = null;

        // In the SpecialSkill state the skill's stack is not spent, but the UI event below is
        // still raised so the display stays in step.
        if (_owner.curState != ActorStateType.SpecialSkill)
        {
            skill.UseSkill();
        }

        //UI처리
        _owner.eventHandle.OnChangedSkillStack(skill.Script, skill.CurrStack, skill.MaxStack);
    }

    /// <summary>
    /// 캐릭터 스킬 종료
    /// </summary>
    public void FinishedSkillFire()
    {
        // Both are cleared together, so the next CheckAutoSkillState starts its search from the
        // first Auto skill.
        _ableAutoSkill = null;
        _curUsingSkill = null;
    }
}
