/*
 * Holds a victim actor and its element type, read once at construction; an invalid or null victim
 * is dropped, leaving owner null and the element at the enum's default value.
 */
using UnityEngine;


public class VictimInfo
{
    public VictimInfo(Actor victim)
    {
        owner = victim;

        if (IsValidActor())
        {
            _actorElementType = victim.actorScript.ElementType;
        }
        else
        {
            owner = null;
        }
    }
    

    Actor owner;

    public GDE_ActorElement actorElementType { get { return _actorElementType; } }
    GDE_ActorElement _actorElementType;


    
    ~VictimInfo()
    {
        owner = null;
        _actorElementType = GDE_ActorElement.None;
    }

    public bool IsValidActor()
    {
        if (null != owner && owner.IsValidActor())
        {
            return true;
        }
      
        return false;
    }
}
