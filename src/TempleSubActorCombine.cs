using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;

public partial class TempleSubActorCombine : MonoBehaviour
{
	public	TempleWindow						_templeWindow;
	public	TempleActorCombineList				_actorCombineList;

	public	ActorCardSlotUI						_actorCardSlot;
	public	Text								_actorTitle;
	public	Text								_actorPower;
	public	Text								_actorAttackPower;
	public	Text								_actorMagicPower;
	public	Text								_actorMaxHP;
	public	Text								_actorDefense;
	public	Text								_actorResist;

	public	TempleSubActorCombineSelecter		_actorCombineSelecter;
	public	Button								ActorCombineButton;
	public	GameObject							ableButton;
	public	GameObject							disableButton;

	public	LobbySkillSlotGroup					SkillSlotGroup;

	public	List<TempleSubActorCombineSlot>		_stuffActorSlot;

	GDS_ClientDefine.GDS_ActorCombine			_actorCombineData		= null;
	ActorDataList								_actorDataList			= null;
	bool										_initialized			= false;


	ActorBasicStat								_basicStat				= new ActorBasicStat();
	TotalAbility								_totalAbility			= new TotalAbility();
	Dictionary<GDE_AbilityType, float>			_zeroAbility			= new Dictionary<GDE_AbilityType, float>();
	List<ulong>									stuffActorUids			= new List<ulong>();

	/// <summary>
	/// _initialized guards the setup so the zero table is filled only once, even if Awake runs
	/// again.
	/// </summary>
	void Awake()
	{
		if (_initialized == false)
		{
			_zeroAbility.Clear();
			// Every ability type from AddAttackPower up to, but not including, Max gets a zero
			// entry. This relies on the enum values being contiguous.
			for (GDE_AbilityType step = GDE_AbilityType.AddAttackPower; step < GDE_AbilityType.End; step++)
			{
				_zeroAbility.Add(step, 0.0f);
			}

			_totalAbility.Clear();
			_initialized = true;
		}
	}

	void SetSkillInfo(GDS_ClientDefine.GDS_Actor _actor_script)
	{
		if (null != SkillSlotGroup)
		{
			SkillSlotGroup.Init(_actor_script, 0, 0);
		}
	}

	void SetStuffSlot()
	{
		if (_actorCombineData == null)
			return;
		// At least four slots are required, because exactly four material actors are set; with
		// fewer, no slot is filled.
		if (_stuffActorSlot != null && _stuffActorSlot.Count > 3)
		{
			SetStuffAt(0, _actorCombineData.MaterialActor1);
			SetStuffAt(1, _actorCombineData.MaterialActor2);
			SetStuffAt(2, _actorCombineData.MaterialActor3);
			SetStuffAt(3, _actorCombineData.MaterialActor4);
		}
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
		if (null != _actorCombineList)
		{
			_actorCombineList.SelectClear();
		}
	}

	/// <summary>
	/// Only actors with this id that are at their max level count as combine material. The result
	/// is empty, never null, when nothing matches or there is no list.
	/// </summary>
	public List<ActorData> FindActorList(int _stuff_actor_id)
	{
		List<ActorData> find_actor_data = new List<ActorData>();

		if (_actorDataList != null)
		{
			foreach (ActorData curactor in _actorDataList.actorList)
			{
				if (curactor.actorID == _stuff_actor_id && curactor.actorLevel == curactor.actorMaxLevel)
				{
					find_actor_data.Add(curactor);
				}
			}
		}

		return find_actor_data;
	}

	/// <summary>
	/// The _active argument is not read; the button is always made interactable. _actorCombineData
	/// must be non-null for the price to be shown.
	/// </summary>
	void ButtonActive(bool _active)
	{
		if (null != ActorCombineButton)
		{
			ActorCombineButton.interactable = true;
			ableButton.SetActive(true);
			disableButton.SetActive(false);
			ActorCombineButton.GetComponentInChildren<GoldView>().SetGold(Helper_Account.ConvertGoodsNumber(_actorCombineData.Price));
		}
	}

	/// <summary>
	/// Disabling the object runs Close, which clears the list selection.
	/// </summary>
	void OnDisable()
	{
		Close();
	}
}
