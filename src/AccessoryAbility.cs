/*
 * Holds one accessory option as plain fields: ability type, ability id, value, per-enchant
 * increase, enchant cap and upgrade.
 */
using UnityEngine;
using GDS_ClientDefine;

public class AccessoryAbility
{
    public GDE_AbilityType eAbilType;
    public int abilityID;
    public float abilValue;

    /// <summary> 강화시 상승하는 옵션 수치</summary>
    public float incAbil;
    public float maxEnchantAbil;
    public int abilityupgrade;

    public float baseAbility;
    public float baseAbilityRange;
}
