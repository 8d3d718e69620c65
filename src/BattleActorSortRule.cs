/*
 * Picks a formation layout from the classes of up to five lineup members and maps each member's
 * sort order to a field position. Init clears the class counts and tallies the class of each of
 * the first five entries. It then splits them into front (Defense, Melee) and back (Range, Magic,
 * Support) counts to choose a rule type. GetFieldPosIndex and GetSortOrder convert between sort
 * order and field index through that rule type's row table, so Init must run before them for the
 * layout to match the lineup.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleActorSortRule
{
	/// <summary>
	/// Caps the counted lineup at five and is also the number of rows per slot in a field index.
	/// </summary>
	private const int MAX_SORT_ORDER = 5;
	/// <summary>
	/// Size of the class tally; class values outside 0 to 5 are never counted.
	/// </summary>
	private const int CLASS_COUNT = 6;

	private static BattleActorSortRule _instance = null;
	/// <summary>
	/// Created on first access and then shared, so the rule set by the latest Init applies to every
	/// caller.
	/// </summary>
	public static BattleActorSortRule Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new BattleActorSortRule();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Default until an Init with a non-null list, and reset to Default by Clear.
	/// </summary>
	private BattleActorSortRuleType _curSortRuleType;
	private readonly int[] _classCountArray = new int[CLASS_COUNT];
	
	public void Init(List<Actor> _org_list)
	{
		// Clearing first keeps counts from a previous lineup out of this one; a null list leaves
		// the Default rule.
		Clear();
		if(_org_list != null)
		{
			int tTempCount = _org_list.Count;
			for(int i = 0; i < tTempCount; ++i)
			{
				if(i >= MAX_SORT_ORDER)
				{
					break;
				}
				
				if(null != _org_list[i])
				{
					IncreaseClassCount(_org_list[i].actorScript.ClassType);
				}
			}
			_curSortRuleType = GetRoleType();
		}
	}
	
	/// <summary>
	/// Same as Init(List&lt;Actor&gt;) for lineup entries: the class of each of the first five entries
	/// is read from its actor script; empty entries are skipped.
	/// </summary>
	public void Init(List<BattleActorData> _org_list)
	{
		Clear();
		if(_org_list != null)
		{
			int tTempCount = _org_list.Count;
			for(int i = 0; i < tTempCount && i < MAX_SORT_ORDER; ++i)
			{
				// An actorID of zero or less counts as an empty entry and is not looked up;
				// entries with no sheet data are skipped too.
				GDS_ClientDefine.GDS_Actor script = (0 < _org_list[i].actorID) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_org_list[i].actorID) : null;
				if(null != script)
				{
					IncreaseClassCount(script.ClassType);
				}
			}
			_curSortRuleType = GetRoleType();
		}
	}

	public void Clear()
	{
		_curSortRuleType = BattleActorSortRuleType.Default;
		int tTempCount = _classCountArray.Length;
		for(int i = 0; i < tTempCount; ++i)
		{
			_classCountArray[i] = 0;
		}
	}
	
	/// <summary>
	/// Returns slot * 5 + row, where row comes from the current rule's table. Sort orders of five
	/// or more wrap, so 7 acts as 2. With S2L1, slot 1 and sort order 2 give row 2 and index 7.
	/// </summary>
	public int GetFieldPosIndex(int _slot_index, int _sort_order)
	{
		if(_sort_order >= MAX_SORT_ORDER)
		{
			_sort_order = _sort_order % MAX_SORT_ORDER;
		}
		
		int row_index = GetFieldRowIndex(_sort_order);
		if(row_index >= MAX_SORT_ORDER)
		{
			row_index = row_index % MAX_SORT_ORDER;
		}
		
		return (_slot_index * MAX_SORT_ORDER) + row_index;
	}
	
	/// <summary>
	/// Inverts GetFieldPosIndex: index mod 5 drops the slot part, and the first sort order 0 to 4
	/// whose row matches is returned. With S2L1, index 7 gives row 2 and so sort order 2.
	/// </summary>
	public int GetSortOrder(int _field_index)
	{
		int _row_index = _field_index % MAX_SORT_ORDER;
		
		for(int i = 0; i < MAX_SORT_ORDER; ++i)
		{
			if(_row_index == GetFieldRowIndex(i))
			{
				return i;
			}
		}
		
		// Reached when no sort order maps to the row, as with row 4 under S2L1.
		return 0;
	}
	
	/// <summary>
	/// Each rule type lists rows only for as many sort orders as it has members, and any other sort
	/// order falls through to row 0. So under SAME1, a row-0 field maps back to sort order 1.
	/// </summary>
	private int GetFieldRowIndex(int _sort_order)
	{
		switch(_curSortRuleType)
		{
			case BattleActorSortRuleType.S1L4:
			{
				if (_sort_order == 0) return 2;
				if (_sort_order == 1) return 4;
				if (_sort_order == 2) return 3;
				if (_sort_order == 3) return 1;
				if (_sort_order == 4) return 0;
			}
			break;
			
			case BattleActorSortRuleType.S1L3:
			{
				if (_sort_order == 0) return 2;
				if (_sort_order == 1) return 4;
				if (_sort_order == 2) return 3;
				if (_sort_order == 3) return 1;
			}
			break;
			
			case BattleActorSortRuleType.S1L2:
			{
				if (_sort_order == 0) return 2;
				if (_sort_order == 1) return 3;
				if (_sort_order == 2) return 1;
			}
			break;
			
			case BattleActorSortRuleType.S1L1:
			{
				if (_sort_order == 0) return 2;
				if (_sort_order == 1) return 1;
			}
			break;
			
			case BattleActorSortRuleType.SAME1:
			{
				if (_sort_order == 0) return 2;
			}
			break;
			
			case BattleActorSortRuleType.S2L3:
			{
				if (_sort_order == 0) return 3;
				if (_sort_order == 1) return 1;
				if (_sort_order == 2) return 4;
				if (_sort_order == 3) return 2;
				if (_sort_order == 4) return 0;
			}
			break;
			
			case BattleActorSortRuleType.S2L2:
			{
				if (_sort_order == 0) return 3;
				if (_sort_order == 1) return 1;
				if (_sort_order == 2) return 4;
				if (_sort_order == 3) return 0;
			}
			break;
			
			case BattleActorSortRuleType.S2L1:
			{
				if (_sort_order == 0) return 3;
				if (_sort_order == 1) return 1;
				if (_sort_order == 2) return 2;
			}
			break;
			
			case BattleActorSortRuleType.SAME2:
			{
				if (_sort_order == 0) return 3;
				if (_sort_order == 1) return 1;
			}
			break;
			
			case BattleActorSortRuleType.S3L2:
			{
				if (_sort_order == 0) return 4;
				if (_sort_order == 1) return 2;
				if (_sort_order == 2) return 0;
				if (_sort_order == 3) return 3;
				if (_sort_order == 4) return 1;
			}
			break;
			
			case BattleActorSortRuleType.S3L1:
			{
				if (_sort_order == 0) return 4;
				if (_sort_order == 1) return 2;
				if (_sort_order == 2) return 0;
				if (_sort_order == 3) return 3;
			}
			break;
			
			case BattleActorSortRuleType.SAME3:
			{
				if (_sort_order == 0) return 4;
				if (_sort_order == 1) return 2;
				if (_sort_order == 2) return 0;
			}
			break;
			
			case BattleActorSortRuleType.S4L1:
			{
				if (_sort_order == 0) return 4;
				if (_sort_order == 1) return 3;
				if (_sort_order == 2) return 1;
				if (_sort_order == 3) return 0;
				if (_sort_order == 4) return 2;
			}
			break;
			
			case BattleActorSortRuleType.SAME4:
			{
				if (_sort_order == 0) return 4;
				if (_sort_order == 1) return 3;
				if (_sort_order == 2) return 1;
				if (_sort_order == 3) return 0;
			}
			break;
			
			case BattleActorSortRuleType.SAME5:
			{
				if (_sort_order == 0) return 4;
				if (_sort_order == 1) return 3;
				if (_sort_order == 2) return 2;
				if (_sort_order == 3) return 1;
				if (_sort_order == 4) return 0;
			}
			break;
			
			default:
			{
				if (_sort_order == 0) return 3;
				if (_sort_order == 1) return 1;
				if (_sort_order == 2) return 4;
				if (_sort_order == 3) return 2;
				if (_sort_order == 4) return 0;
			}
			break;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Front is Defense plus Melee, and back is Range plus Magic plus Support. If one side is
	/// empty, the rule is SAMEn for the total n. Otherwise it is SxLy for x front and y back, so 2
	/// front and 3 back give S2L3.
	/// </summary>
	private BattleActorSortRuleType GetRoleType()
	{
		BattleActorSortRuleType tRoleType = BattleActorSortRuleType.Default;

		int tFrontCount = GetClassCount(GDE_ActorClass.Defense);
		tFrontCount += GetClassCount(GDE_ActorClass.Melee);
		int tBackCount = GetClassCount(GDE_ActorClass.Range);
		tBackCount += GetClassCount(GDE_ActorClass.Magic);
		tBackCount += GetClassCount(GDE_ActorClass.Support);

		if(tFrontCount == 0 || tBackCount == 0)
		{
			int tMaxCount = tFrontCount + tBackCount;
			switch(tMaxCount)
			{
				case 1:
				{
					return BattleActorSortRuleType.SAME1;
				}
				
				case 2:
				{
					return BattleActorSortRuleType.SAME2;
				}
				
				case 3:
				{
					return BattleActorSortRuleType.SAME3;
				}
				
				case 4:
				{
					return BattleActorSortRuleType.SAME4;
				}
				
				case 5:
				{
					return BattleActorSortRuleType.SAME5;
				}
			}
		}
		else
		{
			switch(tFrontCount)
			{
				case 1:
				{
					if(4 == tBackCount)
					{
						return BattleActorSortRuleType.S1L4;
					}
					else if(3 == tBackCount)
					{
						return BattleActorSortRuleType.S1L3;
					}
					else if(2 == tBackCount)
					{
						return BattleActorSortRuleType.S1L2;
					}
					else if(1 == tBackCount)
					{
						return BattleActorSortRuleType.S1L1;
					}
				}
				break;
				
				case 2:
				{
					if(3 == tBackCount)
					{
						return BattleActorSortRuleType.S2L3;
					}
					else if(2 == tBackCount)
					{
						return BattleActorSortRuleType.S2L2;
					}
					else if(1 == tBackCount)
					{
						return BattleActorSortRuleType.S2L1;
					}
				}
				break;
				
				case 3:
				{
					if(2 == tBackCount)
					{
						return BattleActorSortRuleType.S3L2;
					}
					else if(1 == tBackCount)
					{
						return BattleActorSortRuleType.S3L1;
					}
				}
				break;
				
				case 4:
				{
					if(1 == tBackCount)
					{
						return BattleActorSortRuleType.S4L1;
					}
				}
				break;
			}
		}
		
		// Every mixed split up to five members has a case, so this is reached only when none of
		// the five classes was counted, as with an empty lineup; the Default rule is returned.
		if(Debug.isDebugBuild)
		{
			Debug.LogError("unknown sortRule");
		}
		
		return tRoleType;
	}
	
	/// <summary>
	/// Class values outside the tally are ignored instead of indexing past the array.
	/// </summary>
	private void IncreaseClassCount(GDE_ActorClass _type)
	{
		int tTempValue = (int)_type;
		if(tTempValue >= 0 && tTempValue < _classCountArray.Length)
		{
			_classCountArray[tTempValue]++;
		}
	}
	
	/// <summary>
	/// Returns 0 for a class value outside the tally.
	/// </summary>
	private int GetClassCount(GDE_ActorClass _class_type)
	{
		int tTempCountValue = (int)_class_type;
		if(tTempCountValue >= 0 && tTempCountValue < _classCountArray.Length)
		{
			return _classCountArray[tTempCountValue];
		}
		return 0;
	}
}
