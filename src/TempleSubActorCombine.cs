/*
 * Drives the panel for one hero combine recipe. Init shows the result hero at level 1 and fills
 * the four material slots with the account's held heroes of each material kind at max level.
 * Clicking a slot opens the selecter. The selecter reports the chosen hero back through
 * SetStuffActor and, when it closes, calls CheckMaterialActors to set the combine button.
 * OnClickCombine sends the recipe ID and the picked serials to TempleMgr and closes the panel,
 * which also clears the recipe list's selection.
 */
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
	/// <summary>
	/// Maps every ability type to 0. The stat texts in Init read this table so the result hero
	/// shows base stats with no bonuses.
	/// </summary>
	Dictionary<GDE_AbilityType, float>			_zeroAbility			= new Dictionary<GDE_AbilityType, float>();
	/// <summary>
	/// Holds the chosen material serials by slot index; gaps hold EmptyActorSerial.
	/// </summary>
	List<ulong>									stuffActorUids			= new List<ulong>();

	void Awake()
	{
		// The flag stops the zero table from being rebuilt, since Dictionary.Add throws on a
		// repeated key.
		if (_initialized == false)
		{
			_zeroAbility.Clear();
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
		// Needs at least four slots, one for each MaterialActor field. With fewer slots, none is
		// set up.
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

	public List<ActorData> FindActorList(int _stuff_actor_id)
	{
		List<ActorData> find_actor_data = new List<ActorData>();

		if (_actorDataList != null)
		{
			foreach (ActorData curactor in _actorDataList.actorList)
			{
				// Only held heroes with the same actor ID that have reached their max level count
				// as material. The result is a new list, empty when nothing matches or no hero
				// list exists yet.
				if (curactor.actorID == _stuff_actor_id && curactor.actorLevel == curactor.actorMaxLevel)
				{
					find_actor_data.Add(curactor);
				}
			}
		}

		return find_actor_data;
	}

	void ButtonActive(bool _active)
	{
		if (null != ActorCombineButton)
		{
			// CheckMaterialActors replaces the interactable and able/disable states set here right
			// after this call, using its own result. The lasting effect of this call is the price
			// shown on the GoldView.
			ActorCombineButton.interactable = true;
			ableButton.SetActive(true);
			disableButton.SetActive(false);
			ActorCombineButton.GetComponentInChildren<GoldView>().SetGold(Helper_Account.ConvertGoodsNumber(_actorCombineData.Price));
		}
	}

	void OnDisable()
	{
		Close();
	}

	/// <summary>
	/// Shows a combine row: the result hero at level 1 with its base stats and skills, and the
	/// four material heroes the account holds at max level.
	/// </summary>
	public void Init(GDS_ClientDefine.GDS_ActorCombine _combine)
	{
		_actorCombineData = _combine;
		// Cleared so that picks made for a previous recipe never count toward this one.
		stuffActorUids.Clear();

		if (null == _actorDataList)
		{
			_actorDataList = new ActorDataList();
			_actorDataList.Init();
		}
		// The hero list is built only once and then reused; BeginProcess runs on every Init.
		_actorDataList.BeginProcess();

		GDS_ClientDefine.GDS_Actor actorScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_combine.ResultActor);
		if (null != actorScript)
		{
			if (null != _actorCardSlot) _actorCardSlot.Init(actorScript, 1, 1);
			if (null != _actorTitle) _actorTitle.text = LocalizeMgr.GetLocalizeString(actorScript.InName);

			Helper_Actor.SetDefaultStat(ref _basicStat, 1, 0, actorScript);
			_totalAbility.Apply(actorScript, 1, null, null, null, 0, 0f, 0f, 0f, 0f, 0f, 0f);
			float ratioAllBase = _totalAbility.GetAllBaseAbil();

			// Combat power uses the abilities applied just above; the five stats after it use the
			// zero table instead.
			if (null != _actorPower) _actorPower.text = Helper_Account.ConvertGoodsNumber(Mathf.RoundToInt(GameCalculation.GetCombatPower(_basicStat, _totalAbility.total_ability, ratioAllBase, 0)));
			if (null != _actorAttackPower) _actorAttackPower.text = Helper_Account.ConvertGoodsNumber(Mathf.RoundToInt(GameCalculation.GetAttackPower(_basicStat, _zeroAbility, 0f, 0)));
			if (null != _actorMagicPower) _actorMagicPower.text = Helper_Account.ConvertGoodsNumber(Mathf.RoundToInt(GameCalculation.GetMagicPower(_basicStat, _zeroAbility, 0f)));
			if (null != _actorMaxHP) _actorMaxHP.text = Helper_Account.ConvertGoodsNumber(GameCalculation.GetMaxHP(_basicStat, _zeroAbility, 0f, 0));
			if (null != _actorDefense) _actorDefense.text = Helper_Account.ConvertGoodsNumber(Mathf.RoundToInt(GameCalculation.GetDefense(_basicStat, _zeroAbility, 0f, 0)));
			if (null != _actorResist) _actorResist.text = Helper_Account.ConvertGoodsNumber(Mathf.RoundToInt(GameCalculation.GetResist(_basicStat, _zeroAbility, 0f, 0)));
			// Cleared after use so the next Init starts from an empty ability total.
			_totalAbility.Clear();

			SetSkillInfo(actorScript);
		}

		SetStuffSlot();
		CheckMaterialActors();
	}

	/// <summary>
	/// A material slot shows its hero and the held heroes that can fill it.
	/// </summary>
	void SetStuffAt(int _index, int _stuff_actor_id)
	{
		GDS_ClientDefine.GDS_Actor stuffScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_stuff_actor_id);
		// A material ID with no sheet entry hides its slot. The slot is still given the null
		// script and its candidate list.
		UIMgr.SetActive(_stuffActorSlot[_index].gameObject, null != stuffScript);
		_stuffActorSlot[_index].Init(stuffScript, FindActorList(_stuff_actor_id));
	}

	/// <summary>
	/// Sets the held hero chosen for a material slot.
	/// </summary>
	public void SetStuffActor(TempleSubActorCombineSlot _slot, ActorData _actor_data)
	{
		int index = _stuffActorSlot.IndexOf(_slot);
		if (index < 0 || null == _actor_data)
			return;

		// Pads the list with EmptyActorSerial up to the slot's index. An empty list with index 2
		// becomes {empty, empty, serial}.
		while (stuffActorUids.Count <= index)
			stuffActorUids.Add(ActorDataMgr.EmptyActorSerial);
		stuffActorUids[index] = _actor_data.actorSerialID;
	}

	/// <summary>
	/// The combine is possible once every material slot holds a hero and the gold is there; the
	/// button shows the price either way.
	/// </summary>
	public void CheckMaterialActors()
	{
		if (null == _actorCombineData)
			return;

		int[] materials = { _actorCombineData.MaterialActor1, _actorCombineData.MaterialActor2, _actorCombineData.MaterialActor3, _actorCombineData.MaterialActor4 };
		bool able = _actorCombineData.Price <= CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
		for (int i = 0; i < materials.Length; ++i)
		{
			// A material ID of 0 or less needs no hero. Example: materials {101, 102, 0, 0} with
			// picks {s1} fail at i = 1, which has no entry, so the button stays off even with
			// enough gold.
			if (0 < materials[i] && (stuffActorUids.Count <= i || ActorDataMgr.EmptyActorSerial == stuffActorUids[i]))
				able = false;
		}

		ButtonActive(able);
		if (null != ActorCombineButton)
			ActorCombineButton.interactable = able;
		if (null != ableButton) ableButton.SetActive(able);
		if (null != disableButton) disableButton.SetActive(!able);
	}

	public void OnClickCombine()
	{
		// Checking interactable means the request is only sent after CheckMaterialActors has found
		// every needed slot filled and enough gold.
		if (null == _actorCombineData || null == ActorCombineButton || !ActorCombineButton.interactable)
			return;

		// Empty padding entries are left out, so the list holds only picked serials, in slot
		// order.
		List<ulong> materials = stuffActorUids.FindAll(uid => ActorDataMgr.EmptyActorSerial != uid);
		TempleMgr.Instance.TryActorCombine(_actorCombineData.ID, materials);
		Close();
	}
}
