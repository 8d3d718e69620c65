
/// <summary>
/// Holds an actor's basic stats. ActorBasicStat is the stat block and AccessoryBasicStat a
/// serializable copy with the same fields. Both copy from an ActorBasicStat with SetStat and write
/// back into one with CaptureTo. Ability pairs one ability type with a value.
/// </summary>
[System.Serializable]
public class AccessoryBasicStat
{
    public int level;
    public int grade;
    public GDE_ActorElement elementType;

    public int curHP;
    public int maxHP;
    public float curEnergy;
    public float maxEnergy;

    public float strength;
    public float agility;
    public float inteligence;
    public float stamina;
    public float defense;
    public float resist;
    public float attackRange;
    public float attackSpeed;
    public float moveSpeed;

    public float criticalDamage;
    public float hitRate;
    public float dodgeRate;

    public AccessoryBasicStat()
    {

    }

    /// <summary>
    /// Copies every field except elementType, which keeps its value. A null source changes nothing.
    /// </summary>
    public void SetStat(ActorBasicStat stat)
	{
        if (null != stat) {
            level = stat.level;
            grade = stat.grade;

            curHP = stat.curHP;
            maxHP = stat.maxHP;
            maxEnergy = stat.maxEnergy;
            curEnergy = stat.curEnergy;

            strength = stat.strength;
            agility = stat.agility;
            inteligence = stat.inteligence;
            stamina = stat.stamina;
            defense = stat.defense;
            resist = stat.resist;
            attackRange = stat.attackRange;
            attackSpeed = stat.attackSpeed;
            moveSpeed = stat.moveSpeed;

            criticalDamage = stat.criticalDamage;
            hitRate = stat.hitRate;
            dodgeRate = stat.dodgeRate;
        }
	}

	/// <summary>
	/// Writes every field, elementType included, into the target. A null target is skipped.
	/// </summary>
	public void CaptureTo(ref ActorBasicStat basicStat)
	{
        if(null != basicStat) {
            basicStat.level = level;
            basicStat.grade = grade;
            basicStat.elementType = elementType;

            basicStat.curHP = curHP;
            basicStat.maxHP = maxHP;
            basicStat.maxEnergy = maxEnergy;
            basicStat.curEnergy = curEnergy;

            basicStat.strength = strength;
            basicStat.agility = agility;
            basicStat.inteligence = inteligence;
            basicStat.stamina = stamina;
            basicStat.defense = defense;
            basicStat.resist = resist;
            basicStat.attackRange = attackRange;
            basicStat.attackSpeed = attackSpeed;
            basicStat.moveSpeed = moveSpeed;

            basicStat.criticalDamage = criticalDamage;
            basicStat.hitRate = hitRate;
            basicStat.dodgeRate = dodgeRate;
        }
	}
}

/// <summary>
/// Serializable stat block. A round trip through an AccessoryBasicStat keeps every field except
/// elementType, which comes back as the accessory's own value, because SetStat skips that field and
/// CaptureTo writes it.
/// </summary>
[System.Serializable]
public class ActorBasicStat
{
    public int level;
    public int grade;
    public GDE_ActorElement elementType;

    public int curHP;
    public int maxHP;
    public float curEnergy;
    public float maxEnergy;

    public float strength;
    public float agility;
    public float inteligence;
    public float stamina;
    public float defense;
    public float resist;
    public float attackRange;
    public float attackSpeed;
    public float moveSpeed;

    public float criticalDamage;
    public float hitRate;
    public float dodgeRate;

	public ActorBasicStat()
    {
	}

    /// <summary>
    /// Copies another stat block field by field and, again, leaves elementType as it was.
    /// </summary>
    public void SetStat(ActorBasicStat stat)
    {
        if (null != stat)
        {
            level = stat.level;
            grade = stat.grade;

            curHP = stat.curHP;
            maxHP = stat.maxHP;
            maxEnergy = stat.maxEnergy;
            curEnergy = stat.curEnergy;

            strength = stat.strength;
            agility = stat.agility;
            inteligence = stat.inteligence;
            stamina = stat.stamina;
            defense = stat.defense;
            resist = stat.resist;
            attackRange = stat.attackRange;
            attackSpeed = stat.attackSpeed;
            moveSpeed = stat.moveSpeed;

            criticalDamage = stat.criticalDamage;
            hitRate = stat.hitRate;
            dodgeRate = stat.dodgeRate;
        }
    }
    
    /// <summary>
    /// Writes all fields, elementType included, onto the existing object passed in. A null target
    /// is skipped.
    /// </summary>
    public void CaptureTo(ref ActorBasicStat basicStat)
    {
        if (null != basicStat)
        {
            basicStat.level = level;
            basicStat.grade = grade;
            basicStat.elementType = elementType;

            basicStat.curHP = curHP;
            basicStat.maxHP = maxHP;
            basicStat.maxEnergy = maxEnergy;
            basicStat.curEnergy = curEnergy;

            basicStat.strength = strength;
            basicStat.agility = agility;
            basicStat.inteligence = inteligence;
            basicStat.stamina = stamina;
            basicStat.defense = defense;
            basicStat.resist = resist;
            basicStat.attackRange = attackRange;
            basicStat.attackSpeed = attackSpeed;
            basicStat.moveSpeed = moveSpeed;

            basicStat.criticalDamage = criticalDamage;
            basicStat.hitRate = hitRate;
            basicStat.dodgeRate = dodgeRate;
        }
    }
}

/// <summary>
/// A single ability entry, a type with its value, as collected in the ability lists of the
/// ability-source holders.
/// </summary>
public struct Ability
{
	public GDE_AbilityType eAbilType;
	public float fAbilValue;
    
    public Ability(GDE_AbilityType eType, float fVal)
    {
        eAbilType = eType;
        fAbilValue = fVal;
    }
}
