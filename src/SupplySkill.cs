/*
 * Runs one expedition supply at a time through a lazily created singleton. Execute releases the
 * previous supply, picks the handler by the row's SupplyType, subscribes to field changes and
 * initializes the handler. Update ticks it and releases it once Duration seconds pass; a battle
 * field change releases it early.
 */
using UnityEngine;

public partial class SupplySkill : MonoBehaviour 
{
	private static SupplySkill _instance;
	
	private static SupplySkill Instance
	{
		get
		{
			if (null == _instance)
			{
				GameObject go = new GameObject("SupplySkill");
				go.transform.position = Vector3.zero;
				go.transform.rotation = Quaternion.identity;
				_instance = go.AddComponent<SupplySkill>();
			}
			
			return _instance;
		}
	}

	public static event System.Action<int> eventFiredSupplySkill;

	BattleStage		battleStage;

	SupplyBase[]	supplies;
	SupplyBase		current_supply;

	float	elapse;
	float	duration;

	bool	initialized = false;


	void Awake()
	{		
		// The index is the numeric SupplyType: 0 first aid, 1 stun grenade, 2 flare. These
		// instances are reused, so each keeps its own state between uses.
		supplies = new SupplyBase [3];
		supplies[0] = new Supply_FirstAid();
		supplies[1] = new Supply_StunGrenade();
		supplies[2] = new Supply_Flare();
	}

	public static void Execute(GDS_ClientDefine.GDS_ExpeditionSupply supply_script)
	{
		Instance.Init(supply_script);
	}

	void Release()
	{
		if (initialized)
		{
			initialized = false;

			if (current_supply != null)
			{
				current_supply.Release();
				current_supply = null;
			}

			if (null != battleStage)
			{
				battleStage.eventChangedBattleField -= OnChangeBattleField;
				battleStage = null;
			}
		}
	}

	void Update()
	{	
		if (!initialized)
			return;
		
		if (current_supply == null)
			return;

		current_supply.Update(Time.deltaTime);

		elapse += Time.deltaTime;		
		// Duration 10 releases on the first frame with at least 10 s elapsed, counted in frame
		// deltas.
		if (elapse >= duration)
		{			
			Release();
		}		
	}

	SupplyBase GetSupply(GDS_ClientDefine.GDS_ExpeditionSupply supply_script)
	{
		if (supply_script != null)
		{
			return supplies[(int)supply_script.SupplyType];
		}

		return null;
	}

	
	void OnChangeBattleField( int _cur_field_index, int _max_field_count)
	{
		Release();
	}

	/// <summary>
	/// 보급 하나를 쓴다: 앞의 보급을 끝내고, 지금 전투에서 그 보급을 Duration 동안 건다.
	/// </summary>
	void Init(GDS_ClientDefine.GDS_ExpeditionSupply supply_script)
	{
		Release();

		current_supply = GetSupply(supply_script);
		// A null row means nothing is applied, but the previous supply has still been released.
		if (current_supply == null)
			return;

		battleStage = BattleMgr.instance.GetCurrentStage();
		if (null != battleStage)
			battleStage.eventChangedBattleField += OnChangeBattleField;

		elapse = 0f;
		duration = supply_script.Duration;
		initialized = true;
		current_supply.Init(supply_script);

		// Listeners get the row's ID only after the supply has been applied.
		if (null != eventFiredSupplySkill)
			eventFiredSupplySkill(supply_script.ID);
	}
}
