/*
 * A value-type filter holding two bit masks, one of hidden actor classes and one of hidden
 * elements; a set bit hides that kind. Show and Hide clear or set one bit, mapped from the game's
 * class or element enum through the two static lookups. IsValidActor passes an actor only if
 * neither its class nor its element is hidden. Equality compares both masks, so an owner can
 * detect a changed filter by comparing copies.
 */
using UnityEngine;

public struct ActorDataFilter
{
	/// <summary>
	/// Union of every class bit the lookup below can return. IsHideAllActorClass needs an exact
	/// match, so a mask with any other bit set does not count as all hidden.
	/// </summary>
	private static ActorIgnoreClassFilter	ALL_CLASS_IGNORE	= ActorIgnoreClassFilter.Defense | ActorIgnoreClassFilter.Melee | ActorIgnoreClassFilter.Range |
																  ActorIgnoreClassFilter.Magic | ActorIgnoreClassFilter.Support | ActorIgnoreClassFilter.Material;
	private static ActorIgnoreElementFilter ALL_ELEMENT_IGNORE  = ActorIgnoreElementFilter.Fire | ActorIgnoreElementFilter.Water | ActorIgnoreElementFilter.Earth | 
																  ActorIgnoreElementFilter.Light | ActorIgnoreElementFilter.Dark;

	private ActorIgnoreClassFilter		_ignoreClassFilter;
	private ActorIgnoreElementFilter	_ignoreElementFilter;

	public override bool Equals(object _obj)
	{
		if(_obj is ActorDataFilter)
			return this == ((ActorDataFilter)_obj);

		return false;
	}
	public override int GetHashCode()
	{
		// Multiplies the two masks. Equal filters always give equal products, as Equals requires,
		// though different filters may share a hash.
		return ((int)_ignoreClassFilter * (int)_ignoreElementFilter).GetHashCode();
	}

	public ActorIgnoreClassFilter	GetIgnoreClassFilter()		{ return _ignoreClassFilter; }
	public ActorIgnoreElementFilter GetIgnoreElementFilter()	{ return _ignoreElementFilter; }

	public void SetFilter(ActorIgnoreClassFilter _ignore_filter)	{ _ignoreClassFilter = _ignore_filter; }
	public void SetFilter(ActorIgnoreElementFilter _ignore_filter)	{ _ignoreElementFilter = _ignore_filter; } 

	public void ShowAllActorClass()		{ _ignoreClassFilter = ActorIgnoreClassFilter.None; }
	public void ShowAllActorElement()	{ _ignoreElementFilter = ActorIgnoreElementFilter.None; }
	/// <summary>
	/// Clears just this class's bit with AND-NOT, leaving the other hidden classes as they are.
	/// </summary>
	public void ShowActor(GDE_ActorClass _actor_class)			{ _ignoreClassFilter &= ~GetClassTypeToFilter(_actor_class); }
	public void ShowActor(GDE_ActorElement _actor_element)		{ _ignoreElementFilter &= ~GetElementTypeToFilter(_actor_element); }

	public void HideActor(GDE_ActorClass _actor_class)			{ _ignoreClassFilter |= GetClassTypeToFilter(_actor_class); }
	public void HideActor(GDE_ActorElement _actor_element)		{ _ignoreElementFilter |= GetElementTypeToFilter(_actor_element); }

	public bool IsShowActor(GDE_ActorClass _actor_class)
	{
		// None and End have no filter bit, so they are reported hidden rather than falling through
		// to the mask test.
		if(_actor_class == GDE_ActorClass.None || _actor_class == GDE_ActorClass.End)
			return false;

		return 0 == (_ignoreClassFilter & GetClassTypeToFilter(_actor_class));
	}
	public bool IsShowActor(GDE_ActorElement _actor_element)
	{
		// Only End is rejected. An element outside the switch, such as None, maps to
		// ActorIgnoreElementFilter.None, and its result rests on that value's bits.
		if(_actor_element == GDE_ActorElement.End)
			return false;

		return 0 == (_ignoreElementFilter & GetElementTypeToFilter(_actor_element));
	}
	/// <summary>
	/// Returns false for null, so callers can read the actor's fields after a true result.
	/// </summary>
	public bool IsValidActor(ActorData _actor_data)
	{
		if(_actor_data == null)
			return false;

		if(IsShowActor(_actor_data.actorClass) == false)
			return false;
		if(IsShowActor(_actor_data.actorElement) == false)
			return false;

		return true;
	}

	public bool IsShowAllActor()		{ return IsShowAllActorClass() && IsShowAllActorElement(); }

	public bool IsShowAllActorClass()	{ return _ignoreClassFilter == ActorIgnoreClassFilter.None; }
	public bool IsHideAllActorClass()	{ return _ignoreClassFilter == ALL_CLASS_IGNORE; }

	public bool IsShowAllActorElement()	{ return _ignoreElementFilter == ActorIgnoreElementFilter.None; }
	public bool IsHideAllActorElement()	{ return _ignoreElementFilter == ALL_ELEMENT_IGNORE; }

	public static ActorIgnoreClassFilter GetClassTypeToFilter(GDE_ActorClass _actor_class)
	{
		switch(_actor_class)
		{
		case GDE_ActorClass.Defense:	return ActorIgnoreClassFilter.Defense;
		case GDE_ActorClass.Melee:		return ActorIgnoreClassFilter.Melee;
		case GDE_ActorClass.Range:		return ActorIgnoreClassFilter.Range;
		case GDE_ActorClass.Magic:		return ActorIgnoreClassFilter.Magic;
		case GDE_ActorClass.Support:	return ActorIgnoreClassFilter.Support;
		case GDE_ActorClass.Material:	return ActorIgnoreClassFilter.Material;
		}

		return ActorIgnoreClassFilter.None;
	}
	public static ActorIgnoreElementFilter GetElementTypeToFilter(GDE_ActorElement _actor_element)
	{
		switch(_actor_element)
		{
		case GDE_ActorElement.Fire:		return ActorIgnoreElementFilter.Fire;
		case GDE_ActorElement.Water:	return ActorIgnoreElementFilter.Water;
		case GDE_ActorElement.Earth:	return ActorIgnoreElementFilter.Earth;
		case GDE_ActorElement.Light:	return ActorIgnoreElementFilter.Light;
		case GDE_ActorElement.Dark:		return ActorIgnoreElementFilter.Dark;
		}
		return ActorIgnoreElementFilter.None;
	}

	public static bool operator==(ActorDataFilter l, ActorDataFilter r)
	{
		return l._ignoreClassFilter == r._ignoreClassFilter && l._ignoreElementFilter == r._ignoreElementFilter;
	}
	public static bool operator!=(ActorDataFilter l, ActorDataFilter r)
	{
		return false == (l==r);
	}
}
