/*
 * Small value types for timed value transitions and hit reactions. HitInfluence fields can only be
 * set through its constructor.
 */
using System;

[Serializable]
public struct SInfluenceData
{
	public float startDelayTime;
	public float transTime;
	public float startValue;
	public float goalValue;

	/// <summary>
	/// All-zero data, as in a default struct, counts as invalid.
	/// </summary>
	public bool IsValid()
	{
		return !(startDelayTime == 0 && transTime == 0 && startValue == 0 && goalValue == 0);
	}

	public bool IsForceType()
	{
		return transTime <= 0f;
	}
}

public struct HitInfluence
{
	public HitInfluence( ActorType actorType, HitType hitType,  InfluenceType influenceType = InfluenceType.None, int value = 0)
	{
		_actorType = actorType;
		_HitType = hitType;
		_InfluenceType = influenceType;
		_HitValue = value;
	}

	public ActorType	 _actorType{ get; private set; }
	public HitType	 _HitType{ get; private set; }
	public InfluenceType _InfluenceType{ get; private set; }
	public int			 _HitValue{ get; private set; }
}
