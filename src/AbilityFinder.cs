/*
 * Turns an ability source (a rune, an accessory, a skill or a skill affect) into a flat list of
 * type and value pairs inside a list the caller owns. Each Find method returns early when either
 * argument is null, and then the list is left untouched. Otherwise it clears the list before
 * refilling it, so old contents never survive a successful call. Every candidate passes through
 * IsValidAbil, which drops entries whose type is None or whose value is exactly zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityFinder
{
    /// <summary>
    /// Only the ability at index 0 is scaled by the rune's enchant level through
    /// GameCalculation.GetRuneAbility; later entries keep their raw abilValue. A null slot is
    /// skipped but still uses up its index, so a null first slot means no entry is scaled at all.
    /// </summary>
    public static void FindRuneAbility(RuneAbilityInfo itemAbilityInfo ,ref List<Ability> abilList)
    {
        if (itemAbilityInfo == null)
        {
            return;
        }

        if (abilList == null)
        {
            return;
        }

        abilList.Clear();
        int itemAbilityCount = itemAbilityInfo.Abilitys.Count;
        float fAbil = 0;

        for (int i = 0; i < itemAbilityCount; i++)
        {
            RuneAbility abil = itemAbilityInfo.Abilitys[i];

            if (abil != null)
            {
                fAbil = (i == 0) ? GameCalculation.GetRuneAbility(abil.abilValue, abil.incAbil, itemAbilityInfo.EnchantLevel, abil.maxEnchantAbil) : abil.abilValue;

                if (IsValidAbil(abil.eAbilType, fAbil))
                {
                    abilList.Add(new Ability(abil.eAbilType, fAbil));
                }
            }
        }
    }

    public static void FindAccessoryAbility(AccessoryAbilityInfo itemAbilityInfo, ref List<Ability> abilList)
    {
        if (itemAbilityInfo == null)
        {
            return;
        }

        if (abilList == null)
        {
            return;
        }

        abilList.Clear();
        int itemAbilityCount = itemAbilityInfo.Abilitys.Count;
        float fAbil = 0;

        for (int i = 0; i < itemAbilityCount; i++)
        {
            AccessoryAbility abil = itemAbilityInfo.Abilitys[i];

            if (abil != null)
            {
                fAbil = abil.abilValue;

                if (IsValidAbil(abil.eAbilType, fAbil))
                {
                    abilList.Add(new Ability(abil.eAbilType, fAbil));
                }
            }
        }
    }

    public static void FindPassiveAbility(GDS_ClientDefine.GDS_Skill script, ref List<Ability> abilList)
    {
        if (script == null)
        {
            return;
        }
        
        if (abilList == null)
        {
            return;
        }
    
        abilList.Clear();
    
        // The two passive slots are checked on their own, so slot 2 can appear without slot 1, and
        // the list ends with zero to two entries in slot order.
        if (IsValidAbil(script.PassiveAbilityType1, script.PassiveAbility1))
        {
            abilList.Add(new Ability(script.PassiveAbilityType1, script.PassiveAbility1));
        }
    
        if (IsValidAbil(script.PassiveAbilityType2, script.PassiveAbility2))
        {
            abilList.Add(new Ability(script.PassiveAbilityType2, script.PassiveAbility2));
        }
    }
    public static void FindPassiveAbility(GDS_ClientDefine.GDS_SkillAffect script, ref List<Ability> abilList)
    {
        if (script == null)
        {
            return;
        }

        if (abilList == null)
        {
            return;
        }

        abilList.Clear();

        // The same rule applies here with three slots: each empty slot is dropped by itself, and
        // the rest keep their slot order.
        if (IsValidAbil(script.AbilityType1, script.Ability1))
        {
            abilList.Add(new Ability(script.AbilityType1, script.Ability1));
        }

        if (IsValidAbil(script.AbilityType2, script.Ability2))
        {
            abilList.Add(new Ability(script.AbilityType2, script.Ability2));
        }

        if (IsValidAbil(script.AbilityType3, script.Ability3))
        {
            abilList.Add(new Ability(script.AbilityType3, script.Ability3));
        }
    }

    /// <summary>
    /// Negative values pass, so a penalty such as -3 is kept. Only an exact 0f is rejected, so a
    /// tiny float such as 0.0001 still counts.
    /// </summary>
    public static bool IsValidAbil(GDE_AbilityType eType, float fValue)
    {
        if (eType == GDE_AbilityType.None)
        {
            return false;
        }

        if (fValue == 0f)
        {
            return false;
        }

        return true;
    }
}
