/*
 * Supplies the comparers used to sort skill target candidates, one per stat, created once and
 * shared through a lazily built singleton. Each comparer sorts ascending by its stat and places
 * null actors after real ones; the descending haste comparer reverses both, so larger values and
 * nulls come first. Callers take a comparer from the static getters and pass it to List.Sort,
 * which does not keep the input order of equal keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillTargetComparer
{
	private enum SkillTargetAlignType
	{
		Distance = 0,
		AttackRange = 1,		// 공격 범위
		Defense = 2,			// 방어력
		RatioHP = 3,			// 남은 체력
        RatioHaste_Desc,
        AttackPower,            // 물리공격력
        MagicPower,             // 마법공격력
		/// <summary>
		/// Its value equals the number of entries before it, seven, and it sizes _comparerArray.
		/// </summary>
		End,					// 배열용
	}

	/// <summary>
	/// Indexed by SkillTargetAlignType and filled by Initialize.
	/// </summary>
	private IComparer<Actor>[] _comparerArray = new IComparer<Actor>[(int)SkillTargetAlignType.End];

	public SkillTargetComparer()
	{
	}

	/// 싱글톤
	private static SkillTargetComparer _instance = null;
	public static SkillTargetComparer Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SkillTargetComparer();
				// Initialize must run before the instance is returned, or every getter would hand
				// back null.
				_instance.Initialize();
			}
			return _instance;
		}
	} // Instance

	private void Initialize()
	{
		_comparerArray[(int)SkillTargetAlignType.Distance] = new SkillTargetComparer_Distance();
		_comparerArray[(int)SkillTargetAlignType.AttackRange] = new SkillTargetComparer_AttackRange();
		_comparerArray[(int)SkillTargetAlignType.Defense] = new SkillTargetComparer_Defense();
		_comparerArray[(int)SkillTargetAlignType.RatioHP] = new SkillTargetComparer_RatioHP();
        _comparerArray[(int)SkillTargetAlignType.RatioHaste_Desc] = new SkillTargetComparer_RatioHaste_Desc();
        _comparerArray[(int)SkillTargetAlignType.AttackPower] = new SkillTargetComparer_AttackPower();
        _comparerArray[(int)SkillTargetAlignType.MagicPower] = new SkillTargetComparer_MagicPower();
	}

	public static IComparer<Actor> GetDistance()
	{
		return Instance.GetComparer(SkillTargetAlignType.Distance);
	}

	public static IComparer<Actor> GetAttackRange()
	{
		return Instance.GetComparer(SkillTargetAlignType.AttackRange);
	}

	public static IComparer<Actor> GetDefense()
	{
		return Instance.GetComparer(SkillTargetAlignType.Defense);
	}

	public static IComparer<Actor> GetRatioHP()
	{
		return Instance.GetComparer(SkillTargetAlignType.RatioHP);
	}

    public static IComparer<Actor> GetRatioHasteDesc()
    {
        return Instance.GetComparer(SkillTargetAlignType.RatioHaste_Desc);
    }

    public static IComparer<Actor> GetAttackPower()
    {
        return Instance.GetComparer(SkillTargetAlignType.AttackPower);
    }

    public static IComparer<Actor> GetMagicPower()
    {
        return Instance.GetComparer(SkillTargetAlignType.MagicPower);
    }

	private IComparer<Actor> GetComparer(SkillTargetAlignType _align_type)
	{
		// Any value at or past End falls back to the distance comparer.
		return (_align_type < SkillTargetAlignType.End) ? _comparerArray[(int)_align_type]
		                                                     : _comparerArray[(int)SkillTargetAlignType.Distance];
	}
} 


// 가까운 거리에 우선
public sealed class SkillTargetComparer_Distance : IComparer<Actor>
{
	public SkillTargetComparer_Distance()
	{ }

	public int Compare(Actor left, Actor right)
	{
		if (null == left)
		{
			// Null against non-null returns 1, so nulls sort to the end; two nulls compare equal.
			if (null != right) { return 1; }
		}
		else
		{
			if (null == right) { return -1; }
			// Reads the cached distanceOfSkillTarget, which callers must fill before sorting.
			return left.distanceOfSkillTarget.CompareTo(right.distanceOfSkillTarget);
		}
		return(0);
	}
} // class SkillTargetComparer_Distance


// 타겟의 공격 범위에 우선
public sealed class SkillTargetComparer_AttackRange : IComparer<Actor>
{
	public SkillTargetComparer_AttackRange()
	{ }

	public int Compare(Actor left, Actor right)
	{
		if (null == left)
		{
			if (null != right) { return 1; }
		}
		else
		{
			if (null == right) { return -1; }
			// A smaller attack range sorts first.
			return left.actorStatus.GetAttackRange().CompareTo(right.actorStatus.GetAttackRange());
		}
		return(-0);
	}
} // class SkillTargetComparer_AttackRange


// 타겟의 방어력에 우선
public sealed class SkillTargetComparer_Defense : IComparer<Actor>
{
	public SkillTargetComparer_Defense()
	{ }

	public int Compare(Actor left, Actor right)
	{
		if (null == left)
		{
			if (null != right) { return 1; }
		}
		else
		{
			if (null == right) { return -1; }
			return left.actorStatus.GetDefense().CompareTo(right.actorStatus.GetDefense());
		}
		return(0);
	}
} // class SkillTargetComparer_Defense


// 타겟의 HP에 우선 
public sealed class SkillTargetComparer_RatioHP : IComparer<Actor>
{
	public SkillTargetComparer_RatioHP()
	{ }

	public int Compare(Actor left, Actor right)
	{
		if (null == left)
		{
			if (null != right) { return 1; }
		}
		else
		{
			if (null == right) { return -1; }
			// The lowest current HP ratio sorts first.
			return left.actorStatus.GetCurHPRatio().CompareTo(right.actorStatus.GetCurHPRatio());
		}
		return(0);
	}
} // class SkillTargetComparer_RatioHP



/// <summary>
/// Same null handling as the others, ordering ascending by the RatioHaste ability.
/// </summary>
public sealed class SkillTargetComparer_RatioHaste : IComparer<Actor>
{
    public SkillTargetComparer_RatioHaste()
    { }
    
    public int Compare(Actor left, Actor right)
    {
        if (null == left)
        {
            if (null != right) { return 1; }
        }
        else
        {
            if (null == right) { return -1; }
            return left.actorAbility.GetAbil(GDE_AbilityType.RatioHaste).CompareTo(right.actorAbility.GetAbil(GDE_AbilityType.RatioHaste));
        }
        return (0);
    }
}

// 정해진 우선순위의 Desc
public sealed class SkillTargetComparer_RatioHaste_Desc : IComparer<Actor>
{
    public SkillTargetComparer_RatioHaste_Desc()
    { }

    public int Compare(Actor left, Actor right)
    {
        if (null == left)
        {
            // Mirrors the ascending comparers: nulls come first, and larger RatioHaste values sort
            // earlier because right is compared with left.
            if (null != right) { return -1; }
        }
        else
        {
            if (null == right) { return 1; }
            return right.actorAbility.GetAbil(GDE_AbilityType.RatioHaste).CompareTo(left.actorAbility.GetAbil(GDE_AbilityType.RatioHaste));
        }
        return (0);
    }
}



public sealed class SkillTargetComparer_AttackPower : IComparer<Actor>
{
    public SkillTargetComparer_AttackPower()
    { }

    public int Compare(Actor left, Actor right)
    {
        if (null == left)
        {
            if (null != right) { return 1; }
        }
        else
        {
            if (null == right) { return -1; }
            // Lower attack power sorts first; descending callers reverse the result.
            return left.actorStatus.GetAttackPower().CompareTo(right.actorStatus.GetAttackPower());
        }
        return (0);
    }
}

public sealed class SkillTargetComparer_MagicPower : IComparer<Actor>
{
    public SkillTargetComparer_MagicPower()
    { }

    public int Compare(Actor left, Actor right)
    {
        if (null == left)
        {
            if (null != right) { return 1; }
        }
        else
        {
            if (null == right) { return -1; }
            return left.actorStatus.GetMagicPower().CompareTo(right.actorStatus.GetMagicPower());
        }
        return (0);
    }
}
