/*
 * Keeps an actor's running ability totals in a TotalAbility and changes them as passive skills,
 * affects, trans skills, weather and leader skills are added or taken away. Every change goes
 * through IncAbility, DecAbility or ForceSetAbility, which report the total before and after to
 * the owner's event handle. Passives granted between actors are tracked on both sides: the same
 * record object sits in the caster's cast_passive_skills and the receiver's applied_skills, so it
 * can be found and reversed when the caster dies. Init needs owner.battleStage to be set so the
 * creation and death handlers get registered, and Release removes them. InitAbility rebuilds
 * everything at battle start.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ActorAbility : ActorHandle
{
    bool useItemAbilityLog = false;
    bool useAffectAbilityLog = false;
    bool usePassiveAbilityLog = false;

    /// <summary>
    /// Per-source sums of ability values; total_ability is indexed for every GDE_AbilityType from
    /// AddAttackPower up to End, so it needs an entry for each of those types.
    /// </summary>
    TotalAbility _total_ability = new TotalAbility();    

    /// <summary>
    /// Records this actor granted to other actors through passive skills; when this actor dies, the
    /// other actors read this list to find what to remove from themselves.
    /// </summary>
    public List<Abil_of_passive_ability> cast_passive_skills = new List<Abil_of_passive_ability>();
    /// <summary>
    /// Passive records received from other actors; each one is removed by reference when its caster
    /// dies.
    /// </summary>
    List<Abil_of_passive_ability> applied_skills = new List<Abil_of_passive_ability>();
    /// <summary>
    /// Affect records applied to this actor; a record is reversed only while it is still in this
    /// list.
    /// </summary>
    List<Abil_of_affect_ability> applied_affects = new List<Abil_of_affect_ability>();


    public Dictionary<GDE_AbilityType, float> abil { get { return _total_ability.total_ability; } }
    public float GetAbil(GDE_AbilityType eType) { return _total_ability.GetAbil(eType); }
    public float GetAllBaseAbil() { return _total_ability.GetAllBaseAbil(); }

    public ActorAbility(Actor owner ) : base(owner, ActorHandleType.Ability) { }
    public override void Awake()
    {
        _total_ability.Clear();
        cast_passive_skills.Clear();
        applied_skills.Clear();
    }
    public override void Destory()
    {
        cast_passive_skills = null;
        applied_skills = null;
        applied_affects = null;
        _total_ability = null;
    }

    /// <summary>
    /// Registers for actor creation and death on the battle stage; with no stage it registers
    /// nothing and returns false.
    /// </summary>
    public override bool Init()
    {
        if (null != owner.battleStage)
        {
            owner.battleStage.eventCreatedActor += OnCreatedActor;
            owner.battleStage.eventDieActor += OnDeadActor;
            return true;
        }
        return false;
    }
    public override void Release()
    {
        if (null != owner.battleStage)
        {
            owner.battleStage.eventCreatedActor -= OnCreatedActor;
            owner.battleStage.eventDieActor -= OnDeadActor;
        }
    }
    public override void Update(float _delta_time) { }








    /// <summary>
    /// Writes every type from AddAttackPower up to, but not including, End into the caller's
    /// dictionary, replacing entries or adding missing ones; once the totals are null it leaves the
    /// dictionary as it was.
    /// </summary>
    public void CaptureTo(ref Dictionary<GDE_AbilityType, float> ability)
    {
        if (null != _total_ability)
        {
            for (GDE_AbilityType eType = GDE_AbilityType.AddAttackPower; eType < GDE_AbilityType.End; ++eType)
            {
                ability[eType] = _total_ability.total_ability[eType];
            }
        }

    }

    /// <summary>
    /// Adds up to two passive values from each trans skill under the Trans source; a missing skill,
    /// a missing script or a non-passive skill adds nothing. The values are added again on each
    /// call.
    /// </summary>
    public void ApplyTransSkill()
    {
        if (null != owner.actorSkill.TransSkill)
        {
            GDS_ClientDefine.GDS_Skill skillScript = owner.actorSkill.TransSkill.Script;
            if (null != skillScript)
            {
                if (GDE_SkillType.Passive == skillScript.SkillType)
                {
                    if (Helper_Ability.IsValidAbilityType(skillScript.PassiveAbilityType1))
                    {
                        IncAbility(AbilityFromType.Trans, skillScript.PassiveAbilityType1, skillScript.PassiveAbility1);
                    }
                    if (Helper_Ability.IsValidAbilityType(skillScript.PassiveAbilityType2))
                    {
                        IncAbility(AbilityFromType.Trans, skillScript.PassiveAbilityType2, skillScript.PassiveAbility2);
                    }
                }
            }
        }

        if (null != owner.actorSkill.SecondTransSkill)
        {
            GDS_ClientDefine.GDS_Skill skillScript = owner.actorSkill.SecondTransSkill.Script;
            if (null != skillScript)
            {
                if (GDE_SkillType.Passive == skillScript.SkillType)
                {
                    if (Helper_Ability.IsValidAbilityType(skillScript.PassiveAbilityType1))
                    {
                        IncAbility(AbilityFromType.Trans, skillScript.PassiveAbilityType1, skillScript.PassiveAbility1);
                    }
                    if (Helper_Ability.IsValidAbilityType(skillScript.PassiveAbilityType2))
                    {
                        IncAbility(AbilityFromType.Trans, skillScript.PassiveAbilityType2, skillScript.PassiveAbility2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each actor that has called Init, its handler passes passives both ways between itself
    /// and the newcomer. So the newcomer gets each existing actor's passives once, through that
    /// actor's handler, and its own handler does nothing. The owner's default status is then
    /// refreshed from the new totals.
    /// </summary>
    void OnCreatedActor(Actor created_actor)
    {
        if (owner != created_actor)
        {
            Execute_passive_ability_form_other_hero(created_actor, owner);
            Execute_passive_ability_form_other_hero(owner, created_actor);
            owner.actorStatus.UpdateDefaultStatus();
        }
    }
    void OnDeadActor(Actor dead_actor)
    {
        // Returns at once when the owner itself died; otherwise removes the records the dead actor
        // cast on this owner.
        Undo_passive_ability_from_other_hero(dead_actor);
        if (owner == dead_actor)
        {
            // The dead actor first takes the buffs it granted off the others, whose handlers may
            // run after this one; then it keeps nothing, and its own applied-affect list is
            // emptied without undoing each entry.
            for (ActorType eType = ActorType.Player; eType < ActorType.End; ++eType)
            {
                List<Actor> actorList = owner.battleStage.GetActorList(eType);
                // The owner is in these lists too; its own call returns at once because dead_actor
                // is its owner.
                for (int i = 0; i < actorList.Count; ++i)
                    actorList[i].actorAbility.Undo_passive_ability_from_other_hero(owner);
            }
            cast_passive_skills.Clear();
            applied_affects.Clear();
            _total_ability.Clear();
        }
        else
        {
            // The dead actor may have held slot 0, so the leader bonus is looked up again; if the
            // dead actor was on another side, RefreshLeaderPassiveSkill returns without doing
            // anything.
            RefreshLeaderPassiveSkill(dead_actor.actorType);
        }
    }






    /// <summary>
    /// Skips invalid types and raises no event for them. The after value is read back from
    /// total_ability, so the event carries whatever total TotalAbility works out, not just the
    /// amount passed in.
    /// </summary>
    void IncAbility(AbilityFromType fromType, GDE_AbilityType abilType, float abilValue)
    {
        if (Helper_Ability.IsValidAbilityType(abilType))
        {
            float before_ability = _total_ability.total_ability[abilType];

            _total_ability.IncreaseAbility(fromType, abilType, abilValue);

            float after_ability = _total_ability.total_ability[abilType];

            owner.eventHandle.OnChangedAbility(abilType, before_ability, after_ability);
        }
    }
    /// <summary>
    /// Works like IncAbility but subtracts; the event is raised even when the total does not move.
    /// </summary>
    void DecAbility(AbilityFromType fromType, GDE_AbilityType abilType, float abilValue)
    {
        if (Helper_Ability.IsValidAbilityType(abilType))
        {
            float before_ability = _total_ability.total_ability[abilType];

            _total_ability.DecreaseAbility(fromType, abilType, abilValue);

            float after_ability = _total_ability.total_ability[abilType];

            owner.eventHandle.OnChangedAbility(abilType, before_ability, after_ability);
        }
    }
    /// <summary>
    /// Sets one source's share to a fixed value instead of adding to it, and raises the event only
    /// when the total actually changes. This keeps the reset to 0 in RefreshLeaderPassiveSkill
    /// silent for types the leader never touched.
    /// </summary>
    void ForceSetAbility(AbilityFromType fromType, GDE_AbilityType abilType, float newAbilValue)
    {
        if (Helper_Ability.IsValidAbilityType(abilType))
        {
            float before_ability = _total_ability.total_ability[abilType];

            _total_ability.ForceSetAbility(fromType, abilType, newAbilValue);

            float after_ability = _total_ability.total_ability[abilType];

            if (before_ability != after_ability)
            {
                owner.eventHandle.OnChangedAbility(abilType, before_ability, after_ability);
            }
        }
    }


    
    /// <summary>
    /// Apply and Undo use the same IsValidAbil filter, so a pair that was skipped when applied is
    /// also skipped when undone.
    /// </summary>
    public void ApplyAbility(AbilityFromType fromType, Ability abil)
    {
        if (AbilityFinder.IsValidAbil(abil.eAbilType, abil.fAbilValue))
        {
            IncAbility(fromType, abil.eAbilType, abil.fAbilValue);
        }
    }
    public void UndoAbility(AbilityFromType fromType, Ability abil)
    {
        if (AbilityFinder.IsValidAbil(abil.eAbilType, abil.fAbilValue))
        {
            DecAbility(fromType, abil.eAbilType, abil.fAbilValue);
        }
    }







    /// <summary>
    /// Grants the caster's activated passives to the affecter. Leader skills are left to
    /// RefreshLeaderPassiveSkill. Friend-target skills go only to actors of the same ActorType and
    /// enemy-target skills only to actors of another type; any other target type is skipped.
    /// </summary>
    void Execute_passive_ability_form_other_hero(Actor caster, Actor affecter)
    {
        if (null == caster)
            return;

        if (null == affecter)
            return;

        if (caster.IsValidActor() == false)
            return;

        if (affecter.IsValidActor() == false)
            return;


        List<SkillInfo> skill_list = caster.actorSkill.GetSkillList(GDE_SkillType.Passive);
        int skill_count = skill_list.Count;
        for (int i = 0; i < skill_count; ++i)
        {
            SkillInfo skill_info = skill_list[i];
            if (false == skill_info.IsActivated)
                continue;

            if (GDE_SkillCastType.LeaderSkill == skill_info.Script.SkillCastType)
                continue;

            if (GDE_TargetType.Friend == skill_info.Script.TargetType)
            {
                if (caster.actorType != affecter.actorType)
                    continue;
                
                Apply_passive_ability_from_other_hero(caster, affecter, skill_info);
            }
            else if (GDE_TargetType.Enemy == skill_info.Script.TargetType)
            {
                if (caster.actorType == affecter.actorType)
                    continue;

                Apply_passive_ability_from_other_hero(caster, affecter, skill_info);
            }
        }
    }

    /// <summary>
    /// Builds one record for the skill and fills its ability list. A skill that yields no abilities
    /// adds nothing anywhere. Otherwise the same object goes into the affecter's applied_skills and
    /// the caster's cast_passive_skills, and that shared reference is what the undo step finds by
    /// Remove.
    /// </summary>
    void Apply_passive_ability_from_other_hero(Actor caster, Actor affecter, SkillInfo skill_info)
    {
        AbilityFromType fromType = Helper_Ability.ConvertSkillFromTypeToAbilityFromType(false, skill_info.skillFrom);

        Abil_of_passive_ability abil = new Abil_of_passive_ability(caster, fromType, skill_info.Script);

        AbilityFinder.FindPassiveAbility(skill_info.Script, ref abil.abilList);

        int abilCount = abil.abilList.Count;
        if (abilCount > 0)
        {
            affecter.actorAbility.applied_skills.Add(abil);
            for (int i = 0; i < abilCount; ++i)
            {
                affecter.actorAbility.IncAbility(fromType, abil.abilList[i].eAbilType, abil.abilList[i].fAbilValue);
            }

            caster.actorAbility.cast_passive_skills.Add(abil);
        }
        else
        {
            abil = null;
        }
    }

    void Undo_passive_ability_from_other_hero(Actor dead_actor)
    {
        if (owner == dead_actor)
            return;

        if (null == dead_actor)
            return;

        List<Abil_of_passive_ability> abil_list = dead_actor.actorAbility.cast_passive_skills;
        int buffCount = abil_list.Count;
        for (int i = 0; i < buffCount; ++i)
        {
            Abil_of_passive_ability abil = abil_list[i];

            // Remove succeeds only the first time. When the dead actor's own handler has already
            // reversed this record, another handler for the same death skips it here instead of
            // subtracting twice.
            if (false == applied_skills.Remove(abil))
                continue;

            for (int j = 0; j < abil.abilList.Count; ++j)
            {
                DecAbility(abil.abilFromType, abil.abilList[j].eAbilType, abil.abilList[j].fAbilValue);
            }
        }
    }







    /// <summary>
    /// Applies an affect's ability values to this owner. The source is Affect_Self when caster and
    /// affecter are the same actor and Affect_Other otherwise. The record is kept in
    /// applied_affects and on affect.abil so the affect can later hand it back to
    /// Undo_abil_of_affect_ability.
    /// </summary>
    public void Execute_abil_of_affect_ability(Actor caster, Actor affecter, Affect affect)
    {
        if (null == caster)
            return;

        if (null == affecter)
            return;

        if (null == affect)
            return;


        if (false == caster.IsValidActor())
            return;

        if (false == affecter.IsValidActor())
            return;

        AbilityFromType fromType = AbilityFromType.Affect_Self;

        if (caster != affecter)
            fromType = AbilityFromType.Affect_Other;

        Abil_of_affect_ability abil = new Abil_of_affect_ability(owner, fromType, affect);
        AbilityFinder.FindPassiveAbility(affect.affect_script, ref abil.abilList);

        int abilCount = abil.abilList.Count;

        if (abilCount > 0)
        {
            applied_affects.Add(abil);
            affect.abil = abil;

            for (int i = 0; i < abil.abilList.Count; ++i)
            {
                IncAbility(fromType, abil.abilList[i].eAbilType, abil.abilList[i].fAbilValue);
            }
        }
        else
        {
            abil = null;
        }
    }

    /// <summary>
    /// Reverses a record only if it is still in applied_affects; a null, foreign or already-removed
    /// record is ignored, so undoing twice changes nothing.
    /// </summary>
    public void Undo_abil_of_affect_ability(Abil_of_affect_ability _abil)
    {
        if (false == applied_affects.Remove(_abil))
            return;

        for (int i = 0; i < _abil.abilList.Count; ++i)
        {
            DecAbility(_abil.abilFromType, _abil.abilList[i].eAbilType, _abil.abilList[i].fAbilValue);
        }
    }

    /// <summary>
    /// 전투 시작 시 능력치를 만든다: 룬·장신구·패시브·각성·초월·전장 비율(TotalAbility), 전투 환경(날씨 등),
    /// 레벨 기본 스탯, 리더 스킬. 그다음 체력을 _default_hp(0 이하면 최대)로 맞춘다.
    /// </summary>
    public void InitAbility(int _default_hp)
    {
        // The lists are emptied before TotalAbility.Apply rebuilds the totals, so records from
        // earlier are not later undone against the new totals.
        cast_passive_skills.Clear();
        applied_skills.Clear();
        applied_affects.Clear();

        _total_ability.Apply(owner.actorScript, owner.actorLevel, owner.awake_info_array,
            owner.runeAbilityArray, owner.accessoryAbilityArray, owner.transCount,
            owner.inFieldRatioAttackPower, owner.inFieldRatioMagicPower, owner.inFieldRatioMaxHP,
            owner.inFieldRatioEnergyRegen, owner.inFieldRatioDefense, owner.inFieldRatioResist);

        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        if (null != handle)
        {
            // IncAbility is passed as the callback, so weather values go through the same type
            // check and change event as every other source.
            handle.GetWeatherAbility(IncAbility);
        }

        ActorBasicStat basicStat = owner.actorStatus.basicStat;
        Helper_Actor.SetDefaultStat(ref basicStat, owner.actorLevel, owner.transLevel, owner.actorScript);

        // Leader values are added before InitDefaultStatus, so the default status is built from
        // totals that already include them.
        RefreshLeaderPassiveSkill(owner.actorType);
        owner.actorStatus.InitDefaultStatus(_default_hp);
    }

    /// <summary>
    /// 같은 편 리더(슬롯 0, 살아 있는)의 리더 스킬 능력치를 다시 건다. 리더가 없거나 조건(속성, 컨텐츠)이
    /// 맞지 않으면 리더 스킬 능력치는 0 이다.
    /// </summary>
    public void RefreshLeaderPassiveSkill(ActorType _actor_type)
    {
        // Only a change on the owner's own side can affect its leader bonus.
        if (owner.actorType != _actor_type)
            return;

        // The leader share of every type is reset to 0 first, so a leader that died or was
        // replaced leaves no old bonus behind.
        for (GDE_AbilityType eType = GDE_AbilityType.AddAttackPower; eType < GDE_AbilityType.End; ++eType)
        {
            ForceSetAbility(AbilityFromType.LeaderSkill, eType, 0f);
        }

        if (null == owner.battleStage)
            return;

        Actor leader = null;
        List<Actor> team = owner.battleStage.GetActorList(_actor_type);
        // The first valid actor in slot 0 counts as the leader; if none is found, the bonus stays
        // at 0.
        for (int i = 0, max = (null != team) ? team.Count : 0; i < max; ++i)
        {
            if (null != team[i] && team[i].IsValidActor() && 0 == team[i].slotIndex)
            {
                leader = team[i];
                break;
            }
        }
        if (null == leader || null == leader.actorSkill.LeaderSkill)
            return;

        GDS_ClientDefine.GDS_Skill script = leader.actorSkill.LeaderSkill.Script;
        if (false == Helper_Actor.IsValidLeaderSkill(script, owner.actorScript.ElementType))
            return;

        // IncAbility ignores invalid types, so a leader skill with only one ability needs no extra
        // check here.
        IncAbility(AbilityFromType.LeaderSkill, script.PassiveAbilityType1, script.PassiveAbility1);
        IncAbility(AbilityFromType.LeaderSkill, script.PassiveAbilityType2, script.PassiveAbility2);
    }
}
