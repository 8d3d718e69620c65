/// <summary>
/// Plain holder for one ability's type, ID and several numeric values, with no behavior.
/// </summary>
public class RuneAbility
{
    public GDE_AbilityType eAbilType;
    public int abilityID;
    public float abilValue;
    public float incAbil;
    public float maxEnchantAbil;
    public int abilityupgrade;
    public float baseAbility;
    public float baseAbilityRange;
}
