/// <summary>
/// Keeps one team's lineup as an ordered list of BattleActorData values, where a list position is a
/// slot and empty slots hold entries with actorID 0 or below. Lineups are built from local hero
/// data through InitActorList, which then runs ApplySortRule to renumber slots and assign field
/// positions, or from server data through InitData, which takes slot numbers from the server's team
/// order. Because entries are structs, code that changes one reads a copy, edits it and writes it
/// back into the list. Clone and CopyTo copy the entry values, but the rune, accessory and
/// awakening lists inside stay shared. Queries report counts, alive or dead states, serials, a free
/// field line and the summed combat power.
/// </summary>
public class BattleActorDataGroup
{
	/// <summary>
	/// 한 팀이 전장에 내보내는 자리 수.
	/// </summary>
	public const int MAX_SLOT_SIZE = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT;

	public int teamIndex;
	/// <summary>
	/// The list index is the slot; entries are copies, so assign an entry back after changing it.
	/// </summary>
	public System.Collections.Generic.List<BattleActorData> actorList = new System.Collections.Generic.List<BattleActorData>();
    public BattleActorDataGroup() { }

	/// <summary>
	/// 배치 가능한 전체 칸 수
	/// </summary>
	public int slotCount
	{
		// Counts empty slots too; see validActorCount for filled ones.
		get { return actorList.Count; }
	}

	/// <summary>
	/// 유효하게 배치된 칸 수
	/// </summary>
	public int validActorCount
	{
		get 
		{
			int count = 0;
			int size = actorList.Count;
			for (int i = 0; i < size; i++)
			{
				// Counts any nonzero actorID, which matches IsValidActor only while IDs are
				// non-negative.
				if (0 != actorList[i].actorID)
				{
					count++;
				}
			}
			return count;
		}
	}

	/// <summary>
	/// 0열(제 1 전열)에 요원이 배치됐는지?
	/// </summary>	
	public bool IsFirstTeamMember
	{
		get
		{
			int actorCount = 0;
			// Looks at the first five entries only, and only when there are at least five, so with
			// four entries it returns false even if some are filled. Example: IDs [0,0,7,0,0,3]
			// give true because entry 2 is filled.
			if (null != actorList && 5 <= actorList.Count)
			{
				for (int i = 0; i < 5; ++i)
				{
					if (0 != actorList[i].actorID)
					{
						actorCount++;
					}
				}
			}
			return (0 < actorCount);
		}
	}

	/// <summary>
	/// StartSlotIndex를 기준으로 정렬
	/// </summary>
	public void ApplySort_StartSlotIndex()
	{
		actorList.Sort(BattleActorComparer_StartSlotIndex.Instance.Compare);
	}

	/// <summary>
	/// 전장 배치 위치 설정
	/// </summary>
	public void ApplySortRule(bool _is_all = false)
	{	
		BattleActorSortRule sortRule = BattleActorSortRule.Instance;	
		// The shared sort rule is given this list before any position is requested from it.
		sortRule.Init(this.actorList);
		int posIndex = 0;
		int size = actorList.Count;
		for (int i = 0; i < size; i++)
		{
			// 배치 라인 재설정(0~4:전열, 5~9 : 후열, ... )
			BattleActorData itemData = actorList[i];
			// Renumbers slotIndex to the list position, restoring consecutive numbers after
			// Insert, Remove or Sort.
			itemData.slotIndex = i;
			// With _is_all every position is recomputed; otherwise only entries with a negative
			// position get one, and positions already fixed stay.
			if (_is_all || 0 > itemData.fixedFieldPosIndex)
			{
				itemData.fixedFieldPosIndex = sortRule.GetFieldPosIndex(i, posIndex);
			}
			actorList[i] = itemData;
			
			// 유효한 요원 1명씩 추가됨
			if (0 < itemData.actorID)
			{
				// posIndex counts the valid actors before the current entry, so an empty slot gets
				// the same posIndex as the next actor. Example: [A, empty, B] asks for (0,0),
				// (1,1) and (2,1).
				++posIndex;
			}
		}
	}

	public int GetStartIndexOfEmptyLine()
	{
		// 후열 라인의 인덱스
		System.Collections.Generic.Dictionary<int, int> dicLine = new System.Collections.Generic.Dictionary<int, int>();

		int lineCount = 5;
		for (int i = 0; i < lineCount; ++i)
		{
			dicLine.Add(i, i);
		}

		int size = actorList.Count;
		for (int i = 0; i < size; i++)
		{
			if (true == actorList[i].IsValidActor())
			{
				int line = actorList[i].fixedFieldPosIndex % lineCount;
				if (true == dicLine.ContainsKey(line))
				{
					dicLine.Remove(line);
				}
			}
		}

		// Used when all five lines are taken; otherwise it is replaced by the first remaining key
		// that the dictionary enumerates.
		int minLine = 2;
		foreach (var iter in dicLine)
		{
			minLine = iter.Key;
			break;
		}

		int defaultLine = 4;
		int index = defaultLine * lineCount + minLine;
		return index;
	}

	public void Clear()
	{
		teamIndex = 0;
		actorList.Clear();
	}

	public void Resize(int _count, bool _reset = true)
	{
		if (_reset)
		{
			actorList.Clear();
			for (int i = 0; i < _count; ++i)
			{
				// These are default structs, not InitDummy ones, so slotIndex and
				// fixedFieldPosIndex are 0 rather than the entry index and -1; a negative _count
				// leaves the list empty.
				actorList.Add(new BattleActorData());
			}
		}
		else
		{
			// Without reset, a negative count is ignored.
			if (0 <= _count)
			{
				int dif = (_count - actorList.Count);
				if (0 < dif)
				{
					int size = actorList.Count;
					for (int i = 0; i < dif; i++)
					{
                        BattleActorData data = new BattleActorData();
						// New dummies are numbered on from the current count, e.g. 3 entries grown
						// to 5 add slots 3 and 4.
						data.InitDummy(size + i);
						actorList.Add(data);
					}
				}
				else if (0 > dif)
				{
                    // Removes from the end. Example: 5 entries with Resize(2, false) give dif -3
                    // and start 2, so entries 2 to 4 are removed.
                    int start_index = actorList.Count + dif;
                    actorList.RemoveRange(start_index, UnityEngine.Mathf.Abs(dif));
				}
			}
		}
	}

	public void InitActorList(int _team_index, ActorData[] _actors)
	{
		Clear();
		teamIndex = _team_index;
		if (null != _actors && 0 < _actors.Length)
		{
			int size = _actors.Length;
			for (int i = 0; i < size; i++)
			{
				// Each AddActor uses the current count as the slot, so entries get 0, 1, 2 and so
				// on; a null element still adds an entry, with default identity, through
				// InitData(null, ...).
				AddActor(_actors[i], -1);
			}
			// Overwrites the -1 positions passed to AddActor with computed ones.
			ApplySortRule(true);
		}
	}

	public void InitActorList(int _team_index, System.Collections.Generic.List<ActorData> _list)
	{
		Clear();
		teamIndex = _team_index;
		if (null != _list && 0 < _list.Count)
		{
			int size = _list.Count;
			for (int i = 0; i < size; i++)
			{
				// Unlike the array overload, null elements are skipped, so later heroes move up a
				// slot.
				if (null != _list[i])
				{
					AddActor(_list[i], -1);
				}
			}
			ApplySortRule(true);
		}
	}

	public void SetActor(int _index, ActorData _data, bool _is_death = false)
	{
		// Only replaces an existing slot; an index out of range is ignored and logged only in
		// debug builds.
		if( 0 <= _index && _index < slotCount)
		{
            BattleActorData item = new BattleActorData();
			item.InitData(_data, _index, -1);
			if (true == _is_death)
			{
				// Set after InitData, which would otherwise leave the default health; zero makes
				// IsDeadActor true.
				item.defaultHealth = 0;
			}

			actorList[_index] = item;
		}
		else if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError("invalid slotIndex=" + _index);
		}
	}

	public void SetActor(int _index, BattleActorData _data)
	{		
		if (0 <= _index && _index < slotCount)
		{
			// The value is stored as given; its slotIndex is not adjusted to _index.
			actorList[_index] = _data;		
		}
		else if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError("invalid slotIndex=" + _index);
		}
	}

	public void SetActorFromServer(int _index, ProtoDefine.GameProtocol.DefHeroDetail _data, ProtoDefine.GameProtocol.DefHeroState _state = null)
	{		
		if (0 <= _index && _index < slotCount)
		{
			BattleActorData item = new BattleActorData();
			// A null _state gives the default pre-battle state.
			item.InitData(_data, _index, _state);
			actorList[_index] = item;
		}
		else if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError("invalid slotIndex=" + _index);
		}
	}


	public BattleActorData GetActor(int _index)
	{
		if (0 <= _index && _index < slotCount)
		{
			return actorList[_index];
		}

		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogWarning("invalid slotIndex=" + _index);
		}
        // An out-of-range index gives a default entry whose actorID 0 fails IsValidActor. Either
        // way the result is a copy, so store changes with SetActor.
        return new BattleActorData();
	}

	public void AddActor(ActorData _data, int _fixed_pos_index = -1, bool _is_death = false)
	{
		BattleActorData item = new BattleActorData();
		// The slot is the count before adding, which is the index the entry lands at.
		item.InitData(_data, slotCount, _fixed_pos_index);
		if (_is_death == true)
		{
			item.defaultHealth = 0;
		}
		
		actorList.Add(item);
	}

	public void AddActor(BattleActorData _data, bool _is_death = false)
	{
		if (true == _is_death)
		{
			_data.defaultHealth = 0;
		}
		actorList.Add(_data);
	}

	public void InsertActor(int _index, ActorData _data, bool _is_death = false)
	{
		if ( 0 <= _index && _index < slotCount )
		{
			BattleActorData item = new BattleActorData();
			item.InitData(_data, _index, -1);
			if (_is_death == true)
			{
				item.defaultHealth = 0;
			}
			
			// Later entries move down one place but keep their old slotIndex until ApplySortRule
			// renumbers them.
			actorList.Insert(_index, item);
		}
		else
		{
			// An index equal to slotCount also lands here, so it appends and logs.
			if (UnityEngine.Debug.isDebugBuild)
			{
                UnityEngine.Debug.LogWarning("invalid Index=" + _index);		
			}
			// Out-of-range indexes append at the end instead.
			AddActor(_data, -1, _is_death);
		}
	}

	public void RemoveActor(ActorData _data)
	{
		if( null != _data)
		{
			RemoveActor(_data.actorSerialID);
		}
	}

	public void RemoveActor(ulong _actor_serial)
	{
		int size = actorList.Count;
		for (int i = 0; i < size; i++)
		{
			if (_actor_serial == actorList[i].actorSerial)
			{
				// Only the first matching serial is removed, and entries after it shift without
				// renumbering; a serial of 0 can match an empty slot, since InitDummy sets serial
				// 0.
				actorList.RemoveAt(i);
				break;
			}
		}
	}

	public void Swap(int _src_index, int _dst_index)
	{
		int size = actorList.Count;
		if (0 <= _src_index && _src_index < size &&
			0 <= _dst_index && _dst_index < size)
		{
            BattleActorData src = actorList[_src_index];
            BattleActorData dst = actorList[_dst_index];

			// The indices are exchanged before the entries, so slotIndex and fixedFieldPosIndex
			// stay with the list position while the heroes move. Example: A at 0 (position 0) and
			// B at 3 (position 8) end as B at 0 with position 0 and A at 3 with position 8.
			// Out-of-range indexes do nothing.
			int tempIndex = src.slotIndex;
			src.slotIndex = dst.slotIndex;
			dst.slotIndex = tempIndex;

			tempIndex = src.fixedFieldPosIndex;
			src.fixedFieldPosIndex = dst.fixedFieldPosIndex;
			dst.fixedFieldPosIndex = tempIndex;
			
			actorList[_src_index] = dst;
			actorList[_dst_index] = src;
		}
	}

	public bool CopyTo(int _start_index, int _length, BattleActorDataGroup _target)
	{
		int size = actorList.Count;
		if( _start_index < 0 || _start_index >= size)
		{
			if (UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.LogError("invalid startIndex=" + _start_index);
			}
			return false;
		}

		// Example: with 10 entries and start 5, length 5 ends at 9 and passes, while length 6 ends
		// at 10 and fails.
		int lastIndex = _start_index + _length - 1;
		if (_length <= 0 || lastIndex < 0 || lastIndex >= size)
		{
			if (UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.LogError("invalid length=" + _length);
			}
			return false;
		}

		if (null != _target)
		{
			// Resize with reset drops the target's old entries; teamIndex is set by Clone or
			// CloneTo, not here.
			_target.Resize(_length);
			for (int i = 0; i < _length; i++)
			{
				int index = (i + _start_index);
				// Copies struct values; the lists inside each entry still refer to the same list
				// objects in both groups.
				_target.actorList[i] = actorList[index];
			}
			return true;
		}

		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError("invalid actorDataGroup");
		}
		return false;
	}

	public BattleActorDataGroup Clone()
	{
		BattleActorDataGroup group = new BattleActorDataGroup();
		group.teamIndex = this.teamIndex;
		int size = actorList.Count;
		// An empty source skips CopyTo, whose start check would fail at size 0, and yields a group
		// with only teamIndex.
		if (0 < size)
		{
			CopyTo(0, size, group);
		}

		return group;
	}

	public BattleActorDataGroup CloneTo(int _start_index, int _length)
	{
		BattleActorDataGroup group = new BattleActorDataGroup();
		if (true == CopyTo(_start_index, _length, group))
		{
			group.teamIndex = this.teamIndex;
		}
		else
		{
            // Null signals that the range was invalid.
            group = null;
		}

		return group;
	}

	public void InitData(int _team_index, ProtoDefine.GameProtocol.DefPVPPlayer _data, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefHeroState> _state_list = null)
	{
		teamIndex = _team_index;
		actorList.Clear();
		if (null != _data && null != _data.heros)
		{
			int size = _data.heros.Count;
			for (int i = 0; i < size; i++)
			{
				ProtoDefine.GameProtocol.DefHeroDetail actor = _data.heros[i];
                BattleActorData item = new BattleActorData();
				if (null != actor)
				{
					// The state is matched by heroUid; without a match it is null and the hero
					// gets the default state.
					ProtoDefine.GameProtocol.DefHeroState state = GetDefaultState(actor.heroUid, _state_list);
					// The slot comes from where heroUid sits in _data.teams, or the list position
					// when it is absent. Entries are still added in hero order, so slotIndex may
					// differ from the list index.
					int slot_index = GetSlotIndex(actor.heroUid, _data.teams);
					if (0 > slot_index)
					{
						slot_index = i;
					}
					item.SetEnemyLeaderSkill(actor.leaderSkill);
					item.InitData(actor, slot_index, state);
				}
				else
				{
					// A null hero becomes an empty slot numbered by its list position.
					item.InitDummy(i);
				}
				actorList.Add(item);
			}
		}
	}

	public void InitData(int _team_index, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefHeroDetail> _hero_list, 
						System.Collections.Generic.List<ulong> _slot_list, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefHeroState> _state_list = null)
	{
		teamIndex = _team_index;
		actorList.Clear();
		// A null hero list leaves the group empty with only teamIndex set.
		if (null != _hero_list)
		{
			int size = _hero_list.Count;
			for (int i = 0; i < size; i++)
			{
				ProtoDefine.GameProtocol.DefHeroDetail actor = _hero_list[i];
                BattleActorData item = new BattleActorData();
				if (null != actor)
				{
					ProtoDefine.GameProtocol.DefHeroState state = GetDefaultState(actor.heroUid, _state_list);
					// The slot order comes from _slot_list, and works the same way as in the PVP
					// overload.
					int slot_index = GetSlotIndex(actor.heroUid, _slot_list);
					if (0 > slot_index)
					{
						slot_index = i;
					}
					item.SetEnemyLeaderSkill(actor.leaderSkill);
					item.InitData(actor, slot_index, state);
				}
				else
				{
					item.InitDummy(i);
				}
				actorList.Add(item);
			}
		}
	}

	public bool IsValidSlotIndex(int _index)
	{
		return (0 <= _index && _index < slotCount);
	}

	public bool IsValidActorIndex(int _index)
	{
		int size = actorList.Count;
		if (0 <= _index && _index < size)
		{
			return actorList[_index].IsValidActor();
		}

		return false;
	}	

	public bool IsAliveActor(int _index)
	{
		int size = actorList.Count;
		if (0 <= _index && _index < size)
		{
			return actorList[_index].IsAliveActor();
		}
		return false;
	}

	public bool IsDeadActor(int _index)
	{
		int size = actorList.Count;
		if (0 <= _index && _index < size)
		{
			return actorList[_index].IsDeadActor();
		}
		return false;
	}

	public ulong[] GetActorSerialArray()
	{
		int size = actorList.Count;
		if ( 0 < size )
		{
			ulong[] arraySerial = new ulong[size];
			for (int i = 0; i < size; i++)
			{
				arraySerial[i] = actorList[i].actorSerial;
			}

			return arraySerial;
		}
		return null;
	}	

	public static int GetSlotIndex(ulong _actor_serial, System.Collections.Generic.List<ulong> _slot_list)
	{
		// _slot_list must be non-null; returns the first matching index, or -1 when there is none.
		int size = _slot_list.Count;
		for (int i = 0; i < size; i++)
		{
			if (_actor_serial == _slot_list[i])
			{
				return i;
			}
		}
		return -1;
	}

	private static ProtoDefine.GameProtocol.DefHeroState GetDefaultState(ulong _actor_serial, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefHeroState> _state_list)
	{
		// A null list or no match returns null, which InitData turns into the default state.
		if (null != _state_list)
		{
			int size = _state_list.Count;
			for (int i = 0; i < size; i++)
			{
				ProtoDefine.GameProtocol.DefHeroState state = _state_list[i];
				if (null != state && _actor_serial == state.heroUid)
				{
					return state;
				}
			}		
		}
		return null;
	}

	/// <summary>
	/// 같은 번들(같은 영웅의 다른 등급 등)의 액터가 그룹에 있는가.
	/// </summary>
	public bool IsExistActorBundle(int _bundleID)
	{
		for (int i = 0, max = actorList.Count; i < max; ++i)
		{
			// Empty slots are skipped before the bundle lookup.
			if (0 < actorList[i].actorID && Helper_Actor.GetBundleID(actorList[i].actorID) == _bundleID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 그룹 전투력: 유효한 액터마다 레벨, 초월, 각성, 룬, 장신구, 전장 비율로 계산한 전투력의 합.
	/// </summary>
	public int GetCombatPower()
	{
		// Summed as float and truncated once at the end. Example: 1200.7 plus 800.6 gives 2001.3,
		// returned as 2001.
		float total = 0f;
		for (int i = 0, max = actorList.Count; i < max; ++i)
		{
			BattleActorData data = actorList[i];
			// Entries with actorID 0 or below, or with no sheet row, add nothing.
			GDS_ClientDefine.GDS_Actor script = (0 < data.actorID) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(data.actorID) : null;
			if (null == script)
				continue;

			total += GameCalculation.GetCombatPower(script, data.actorLevel, data.transLevel, data.transCount,
				data.GetAwakeArray(),
				(null != data.equipRuneList) ? data.equipRuneList.ToArray() : null,
				(null != data.equipAccessoryList) ? data.equipAccessoryList.ToArray() : null,
				data.inFieldRatioAttackPower, data.inFieldRatioMagicPower, data.inFieldRatioMaxHP,
				data.inFieldRatioEnergyRegen, data.inFieldRatioDefense, data.inFieldRatioResist);
		}
		return (int)total;
	}
}
