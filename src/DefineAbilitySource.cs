/*
 * Records where a set of abilities came from. One holder ties a caster, its AbilityFromType and a
 * skill script to an ability list; the other ties an affecter, a from-type and an Affect to one.
 * The sources are fixed by the constructor, while the ability lists stay public and can be
 * changed.
 */
using System.Collections.Generic;

public class Abil_of_passive_ability
{
    public Abil_of_passive_ability(Actor _caster, AbilityFromType fromType, GDS_ClientDefine.GDS_Skill _skill_script)
    {
        caster = _caster;
        abilFromType = fromType;
        skill_script = _skill_script;
    }

    public Actor caster { get; private set; }
    public AbilityFromType abilFromType { get; private set; }
    public GDS_ClientDefine.GDS_Skill skill_script { get; private set; }

    public List<Ability> abilList = new List<Ability>();
}

public class Abil_of_affect_ability
{
    public Abil_of_affect_ability(Actor _affecter, AbilityFromType fromType, Affect _affect)
    {
        affecter = _affecter;
        abilFromType = fromType;
        affect = _affect;
    }

    public Actor affecter { get; private set; }
    public AbilityFromType abilFromType { get; private set; }
    public Affect affect { get; private set; }

    public List<Ability> abilList = new List<Ability>();
}
