/*
 * Holds a snapshot of an actor's identity, basic stats, ability values and enemy count, taken by
 * Init for one attack. ReCapture refreshes the stats, abilities and enemy count from the same
 * owner while it is still valid and playing. Clear resets the identity fields and zeroes the
 * ability table so Init can fill the object again. The ability dictionary gets its keys once, in
 * the constructor.
 */
using System.Collections.Generic;

using UnityEngine;



public class ActorLastStat
{
    /// <summary>
    /// Exclusive integer upper bound for the ability loops; each enum value from AddAttackPower up
    /// to it gets a key.
    /// </summary>
    const int AbilityTypeCount = 71;

    public ActorLastStat()
    {
        basicStat = new ActorBasicStat();

        ability = new Dictionary<GDE_AbilityType, float>();
        // Adding every key up front with 0 lets Clear write through the indexer and GetAbil read
        // without a missing-key check, for types in this range.
        for (GDE_AbilityType eType = GDE_AbilityType.AddAttackPower; (int)eType < AbilityTypeCount; ++eType)
        {
            ability.Add(eType, 0f);
        }
    }
    
    public int actorID { get; private set; }
    public Actor owner { get; private set; }

    

    ActorBasicStat basicStat;
    public ActorBasicStat BasicStat
    {
        get { return basicStat; }
    }

    Dictionary<GDE_AbilityType, float> ability;
    public Dictionary<GDE_AbilityType, float> abil
    {
        get { return ability; }
    }

    public float GetAbil(GDE_AbilityType abilType)
    {
        return ability[abilType];
    }

    public float GetAllBaseAbil()
    {
        // Passes the captured table and element to the helper, so the result follows the last
        // capture, not the live actor.
        return Helper_Ability.GetAllBaseAbility(ability, actorElementType);
    }

    public int actorUniqueID { get; private set; }
    public ActorType actorType { get; private set; }
    public ActorFlag actorFlag { get; private set; }
    public GDE_ActorElement actorElementType { get; private set; }
    public GDS_ClientDefine.GDS_ActorClass actorClass { get; private set; }

    public int enemyCount { get; private set; }





    public bool IsValidActor()
    {
        if (null != owner && owner.IsValidActor())
        {
            return true;
        }

        return false;
    }

    ~ActorLastStat()
    {
        basicStat = null;
        ability = null;
    }

    /// <summary>
    /// Takes a snapshot of the actor for one attack: identity, stats and abilities. Fails for an
    /// invalid actor.
    /// </summary>
    public bool Init(Actor _owner)
    {
        if (null == _owner || !_owner.IsValidActor())
        {
            return false;
        }

        owner = _owner;
        actorID = _owner.actorID;
        actorUniqueID = _owner.battleActorUniqueID;
        actorType = _owner.actorType;
        actorFlag = _owner.GetActorFlag();
        actorElementType = _owner.actorScript.ElementType;
        actorClass = _owner.classScript;

        // The snapshot objects are handed by ref to the actor's components, which may fill or
        // replace them.
        _owner.actorStatus.basicStat.CaptureTo(ref basicStat);
        _owner.actorAbility.CaptureTo(ref ability);
        enemyCount = _owner.GetEnemyCount();
        return true;
    }

    public void ReCapture()
    {
        // The refresh is skipped once the owner is gone, invalid or not playing, which leaves the
        // last captured values in place.
        if (null != owner && owner.IsValidActor() && owner.IsPlaying)
        {
            owner.actorStatus.basicStat.CaptureTo(ref basicStat);

            owner.actorAbility.CaptureTo(ref ability);

            enemyCount = owner.GetEnemyCount();
        }
    }

    public void Clear()
    {
        // Clear keeps the dictionary's keys, while actorUniqueID and the basic stats keep their
        // old values until the next Init.
        owner = null;

        actorID = 0;

        enemyCount = 0;

        actorType = ActorType.Unknown;
        actorFlag = ActorFlag.None;
        actorElementType = GDE_ActorElement.None;
		actorClass = null;

        for (GDE_AbilityType eType = GDE_AbilityType.AddAttackPower; (int)eType < AbilityTypeCount; ++eType)
        {
            ability[eType] = 0f;
        }
    }
}
