/*
 * Reads per-element ability ratios and converts between ability, element and skill-source enums
 * for ability bookkeeping. GetAllBaseAbility maps an element to its RatioAllBaseAbility type,
 * range-checks it with IsValidAbilityType, and only then reads the ability dictionary.
 * ConvertSkillFromTypeToAbilityFromType picks a passive source type by whether the ability applies
 * to its own actor.
 */
using System.Collections.Generic;
using UnityEngine;

public class Helper_Ability
{
    /// <summary>
    /// find_element 속성의 다 능력치 가져옴 
    /// </summary>
    static public float GetAllBaseAbility(Dictionary<GDE_AbilityType, float> has_abils, GDE_ActorElement find_element)
    {
        // Only Fire, Water and Earth have a ratio type; other elements map to None and end up
        // returning 0f when None fails the range check.
        GDE_AbilityType all_base_time = ConvertActorElementTypeToAllBaseAbilityType(find_element);
        if (IsValidAbilityType(all_base_time))
        {
            // The dictionary is indexed directly, so a valid type with no entry in has_abils
            // throws KeyNotFoundException instead of yielding 0f.
            return has_abils[all_base_time];
        }
        return 0f;
    }

    static public GDE_AbilityType ConvertActorElementTypeToAllBaseAbilityType(GDE_ActorElement eActorElementType)
    {
        switch (eActorElementType)
        {
            case GDE_ActorElement.Fire:
                return GDE_AbilityType.RatioAllBaseAbilityFire;
            case GDE_ActorElement.Water:
                return GDE_AbilityType.RatioAllBaseAbilityWater;
            case GDE_ActorElement.Earth:
                return GDE_AbilityType.RatioAllBaseAbilityEarth;
            default:
                return GDE_AbilityType.None;
        }
    }

    /// <summary>
    /// 유효한 능력치인가 검사
    /// </summary>
    static public bool IsValidAbilityType(GDE_AbilityType eAbilityType)
    {
        // Accepts the integer values 0 through 70 inclusive; anything outside that range counts as
        // invalid.
        if (((int)eAbilityType > -1) &&
            ((int)eAbilityType < 71))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 스킬 -> 어빌리티 타입으로 변경
    /// </summary>
    static public AbilityFromType ConvertSkillFromTypeToAbilityFromType(bool isSelfAbility, SkillFrom skillFromType)
    {
        // The Trans source maps to AbilityFromType.Trans in both branches; every other listed
        // source gets a _Self or _Other variant.
        if (isSelfAbility)
        {
            switch (skillFromType)
            {
                case SkillFrom.Actor:
                    return AbilityFromType.PassiveSkill_Self;
                case SkillFrom.Awake:
                    return AbilityFromType.PassiveAwake_Self;
                case SkillFrom.Rune:
                    return AbilityFromType.PassiveRune_Self;
                case SkillFrom.Trans:
                    return AbilityFromType.Trans;
                case SkillFrom.Accessory:
                    return AbilityFromType.PassiveAccessory_Self;
            }
        }
        else
        {
            switch (skillFromType)
            {
                case SkillFrom.Actor:
                    return AbilityFromType.PassiveSkill_Other;
                case SkillFrom.Awake:
                    return AbilityFromType.PassiveAwake_Other;
                case SkillFrom.Rune:
                    return AbilityFromType.PassiveRune_Other;
                case SkillFrom.Trans:
                    return AbilityFromType.Trans;
                case SkillFrom.Accessory:
                    return AbilityFromType.PassiveAccessory_Other;
            }
        }

        // Reached only for a SkillFrom value that neither switch lists; the error is logged in
        // debug builds, and the call still returns PassiveSkill_Self.
        if (Debug.isDebugBuild)
        {
            Debug.LogErrorFormat("[error] ConvertSkillFromTypeToAbilityFromType. input skillFromType is='{0}'", skillFromType);
        }

        return AbilityFromType.PassiveSkill_Self;
    }
}
