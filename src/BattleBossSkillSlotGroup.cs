/*
 * Fills a fixed array of boss skill slots from a boss actor: auto skills first, then active
 * skills, each in list order, until the slots run out. Afterwards only the first Grade slots are
 * shown. Init always clears every slot first, so calling it with null just empties the group.
 */
using UnityEngine;
using System.Collections.Generic;


public class BattleBossSkillSlotGroup : MonoBehaviour
{
	public BattleBossSkillSlot[]	bossSkillArray;



	public void Init (Actor _actor)
	{
		Clear();
		if (null == _actor)
		{
			return;
		}
		
		int	my_skill_index = 0;
		int	max_skill_count = bossSkillArray.Length;
		
		List<SkillInfo> skill_list = _actor.actorSkill.GetSkillList( GDE_SkillType.Auto );
		
		if ( IsSkillList( skill_list))
		{
			for (int i = 0, cnt = skill_list.Count ; i < cnt; ++i)
			{
				// Stops once every slot is used; with 3 slots, 2 auto and 4 active skills, both
				// auto skills and the first active one are taken.
				if (max_skill_count <= my_skill_index)
				{
					break;
				}
				if (my_skill_index < max_skill_count)
				{
					bossSkillArray[ my_skill_index].Init( _actor, skill_list[i].Script );
					my_skill_index++;
				}
			}	
		}
		
		
		List<SkillInfo> _active_skill_list = _actor.actorSkill.GetSkillList( GDE_SkillType.Active );
		
		if ( IsSkillList( _active_skill_list))
		{
			for (int i = 0, cnt = _active_skill_list.Count ; i < cnt ; ++i)
			{
				if (max_skill_count <= my_skill_index)
				{
					break;
				}
				if (my_skill_index < max_skill_count)
				{
					bossSkillArray[ my_skill_index].Init( _actor, _active_skill_list[i].Script);
					my_skill_index++;
				}
			}	
		}

		// Slot i is shown only when i is below the grade: grade 2 shows slots 0 and 1 even if more
		// were filled.
		SetActive( _actor.actorScript.Grade);
	}

	void SetActive( int _grade)
	{
		for (int i = 0, cnt = bossSkillArray.Length; i < cnt ; ++i)
		{
			if ( null != bossSkillArray[i])
			{
				bool active = i < _grade;
				UIMgr.SetActive( bossSkillArray[i].gameObject, active);
			}
		}
	}

	public void Clear()
	{
		if (null != bossSkillArray)
		{
			for (int i = 0, cnt = bossSkillArray.Length; i < cnt; ++i)
			{
				if (null != bossSkillArray[i])
				{
					bossSkillArray[i].Clear();
				}
			}
		}
	}

	bool IsSkillList(List<SkillInfo> _skill_list)
	{
		return ((null != _skill_list) && (0 < _skill_list.Count));
	}
}
