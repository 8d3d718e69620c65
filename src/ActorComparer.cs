/*
 * Two comparers order ActorData for sorting. Each puts nulls first, then compares
 * isExploreTeamMember ascending, then walks a fixed chain of keys where the first nonzero result
 * decides. The combat variant ranks by combat power before level and grade; the grade variant
 * ranks by grade, level and class before combat power. Both end on actorID, so two actors tie only
 * when their ids match.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public sealed class ActorComparer_ExploreCombat : IComparer<ActorData>
{
	public 	ActorComparer_ExploreCombat()	{ }

	/// <summary>
	/// Null sorts before any actor, and two nulls compare equal through the final return 0, so an
	/// ascending Sort puts null entries at the front.
	/// </summary>
	public int Compare(ActorData _left, ActorData _right)
	{
		if(_left == null)
		{
			if(_right != null)
			{
				return -1;
			}
		}
		else if(_right == null)
		{
			return 1;
		}
		else
		{
			int ret = _left.isExploreTeamMember.CompareTo(_right.isExploreTeamMember);
			if(ret == 0)
			{
				// The arguments are swapped here, which makes combat power descending: 500 against
				// 300 gives -1, so the 500 actor sorts first. Level and grade below use the same
				// swap, while class, element and id stay ascending.
				ret =_right.combatPower.CompareTo(_left.combatPower);
				if(ret == 0)
				{
					ret = _right.actorLevel.CompareTo(_left.actorLevel);
					if(ret == 0)
					{
						ret = _right.actorGrade.CompareTo(_left.actorGrade);
						if(ret == 0)
						{
							ret = _left.actorClass.CompareTo(_right.actorClass);
							if(ret == 0)
							{
								ret = _left.actorElement.CompareTo(_right.actorElement);
								if(ret == 0)
								{
									return _left.actorID.CompareTo(_right.actorID);
								}
							}
						}
					}
				}
			}

			return ret;
		}

		return 0;
	}
}
public sealed class ActorComparer_ExploreGrade : IComparer<ActorData>
{
    public ActorComparer_ExploreGrade()    { }

    public int Compare(ActorData _left, ActorData _right)
    {
        if (_left == null)
        {
            if (_right != null)
            {
                return -1;
            }
        }
        else if (_right == null)
        {
            return 1;
        }
        else
        {
            int ret = _left.isExploreTeamMember.CompareTo(_right.isExploreTeamMember);
            if (ret == 0)
            {
                ret = _right.actorGrade.CompareTo(_left.actorGrade);
                if (ret == 0)
                {
                    // 작은 숫자가 우선순위가 높아서 옮겼습니다 (레벨 -> 클래스 -> 전투력 -> 원소 -> ID)
                    ret = _right.actorLevel.CompareTo(_left.actorLevel);
                    if (ret == 0)
                    {
                        ret = _left.actorClass.CompareTo(_right.actorClass);
                        if (ret == 0)
                        {
                            // Unlike the combat variant, combat power here only breaks ties among
                            // actors of equal grade, level and class.
                            ret = _right.combatPower.CompareTo(_left.combatPower);
                            if (ret == 0)
                            {
                                ret = _left.actorElement.CompareTo(_right.actorElement);
                                if (ret == 0)
                                {
                                    return _left.actorID.CompareTo(_right.actorID);
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        return 0;
    }
}
