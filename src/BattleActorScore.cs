/// <summary>
/// Accumulates one actor's battle statistics: identity copied at Init, then running totals and
/// single-value maxima for damage dealt, damage taken and healing, plus element and position bonus
/// amounts. Init copies the identity either from a live Actor or from separate values and zeroes
/// every counter through Clear; the Increase methods then add each reported value. contribution
/// sums the dealt, taken and healing totals, and totalContribution adds the four bonus totals and
/// truncates to int. Boss damage is tracked separately and counts toward neither.
/// </summary>
public class BattleActorScore
{
	public BattleActorScore() { }

	public ActorFlag	actorFlag { get; private set; }		// 배치된 위치, 생존여부, 죽었던 기록 유무
	public int			actorFieldUniqueID { get; private set; }
	public ulong		actorServerSerial { get; private set; }
	public int			actorID { get; private set; }
	public string		name { get; private set; }
	public int			level { get; private set; }
	public int awakeLevel { get; private set; }
	public int leaderSkill { get; private set; }
	public int trnasCount { get; private set; }
	public GDS_ClientDefine.GDS_Actor actorScript { get; private set; }

	public int startFieldIndex { get; private set; }


	/// <summary>
	/// 총 기여도
	/// </summary>
	public int totalContribution
	{
		get
		{
            // The bonuses are float, so the sum is truncated once. Example: contribution 1000 plus
            // bonuses 12.5, 7.4, 0 and 3.2 gives 1023.1, returned as 1023.
            return (int)(contribution + totalElementBonusDamage + totalElementBonusReduction + totalPositionBonusDamage + totalPositionBonusReduction);
        }
	}

	/// <summary>
	/// 기여도
	/// </summary>
	public int contribution
	{
		get
		{
			// Damage taken counts toward contribution just as damage dealt and healing do.
			return (totalAttackDamage + totalStruckDamage + totalHealAttack);
		}
	}

	public int totalBossAttackDamage { get; private set; }
	public int totalAttackDamage { get; private set; }
	public int totalStruckDamage { get; private set; }
	public int totalHealAttack { get; private set; }

	public int maximumAttackDamage { get; private set; }
	public int maximumStruckDamage { get; private set; }
	public int maximumAttackHeal { get; private set; }
	
	/// <summary>
	/// 속성보너스(데미지 증가, 피해감소)
	/// </summary>
	public float totalElementBouns
	{
		get{return totalElementBonusDamage + totalElementBonusReduction;}
		private set{}
	}
	public float totalElementBonusDamage { get; private set; }
	public float totalElementBonusReduction { get; private set; }
	
	/// <summary>
	/// 위치보너스(데미지/피해) 
	/// </summary>
	public float totalPositionBonus
	{
		get{return totalPositionBonusDamage + totalPositionBonusReduction;}
		private set{}
	}
	public float totalPositionBonusDamage { get; private set; }
	public float totalPositionBonusReduction { get; private set; }
   
	public void Init(Actor _actor, int _start_field_index)
	{
		// A null actor leaves every field unchanged, counters included.
		if (null != _actor)
		{
			actorFieldUniqueID = _actor.battleActorUniqueID;
			actorServerSerial = _actor.actorServerSerial;
			actorID = _actor.actorID;
			name = _actor.GetName();
			level = _actor.actorLevel;
			actorScript = _actor.actorScript;

			actorFlag = _actor.GetActorFlag();
			startFieldIndex = _start_field_index;
            awakeLevel = _actor.actorAwakeLevel;
            leaderSkill = _actor.leaderSkill;
            trnasCount = _actor.transCount;
			Clear();
		}
	}

	public void Init(GDS_ClientDefine.GDS_Actor _actorScript, int _actorFieldUniqueID, ulong _serverSerial, int _actorId, string _actorName, int _actorLv, int _awake_level, int _leaderSkill, int _trans_Count, ActorFlag _actorFlag, int _fieldIndex)
	{
		if (_actorScript != null)
		{
			actorScript = _actorScript;
			actorFieldUniqueID = _actorFieldUniqueID;				
			actorServerSerial = _serverSerial;
			actorID = _actorId;
			name = _actorName;
			level = _actorLv;
			actorFlag = _actorFlag;
			startFieldIndex = _fieldIndex;
            awakeLevel = _awake_level;
            leaderSkill = _leaderSkill;
            trnasCount = _trans_Count;
		}
		// Runs even when the script is null, so the counters reset while the identity fields keep
		// their old values.
		Clear();
	}

	void Clear()
	{
		totalBossAttackDamage = 0;
		totalAttackDamage = 0;

		totalStruckDamage = 0;
		totalHealAttack = 0;

		maximumAttackDamage = 0;
		maximumStruckDamage = 0;
		maximumAttackHeal = 0;

		totalElementBonusDamage = 0.0f;
		totalElementBonusReduction = 0.0f;

		totalPositionBonusDamage = 0.0f;
		totalPositionBonusReduction = 0.0f;
	}

	public void IncreaseBossAttackDamage(int _value)
	{
		// Has no maximum and is not part of contribution.
		totalBossAttackDamage += _value;
	}

	public void IncreaseAttackDamage(int _value)
	{
		totalAttackDamage += _value;
		// The maximum keeps the largest single value passed; it starts at 0 after Clear, so
		// negative values never become the maximum.
		maximumAttackDamage = ExtendMath.Max(maximumAttackDamage, _value);
	}

	public void IncreaseStruckDamage(int _value)
	{
		totalStruckDamage += _value;
		maximumStruckDamage = ExtendMath.Max(maximumStruckDamage, _value);
	}

	public void IncreaseHealAttack(int _value)
	{
		totalHealAttack += _value;
		maximumAttackHeal = ExtendMath.Max(maximumAttackHeal, _value);
	}

	public void IncreaseElementBonusAttck(float _value)
	{
		totalElementBonusDamage += _value;
	}

	public void IncreaseElementBonusReduction(float _value)
	{
		totalElementBonusReduction += _value;
	}

	public void IncreasePositionBonusDamage(float _value)
	{
		totalPositionBonusDamage += _value;
	}

	public void IncreasePositionBonusReduction(float _value)
	{
		totalPositionBonusReduction += _value;
	}

	public bool IsActorFlag(ActorFlag _flag)
	{
		// True when any bit of _flag is set, not only when all of them are, so pass a single flag
		// to test one state.
		return (0 != (actorFlag & _flag));
	}
}
