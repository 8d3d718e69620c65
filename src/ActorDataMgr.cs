using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;
using GDS_ClientDefine;

/// <summary>
/// Created lazily on first access. Holds the account's heroes by serial and relays hero changes to
/// static events.
/// </summary>
public class ActorDataMgr
{
	private static ActorDataMgr _instance = null;
	public static ActorDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ActorDataMgr();
			return _instance;
		}
	}

	// 빈 슬롯의 영웅 시리얼
	public const ulong EmptyActorSerial = 0;

	public static event Action<ActorData>	eventSelectedActorData;
	public static event Action<HeroInfoType, ActorData>	eventChangedActorData;
	public static event Action<HeroInfoType, bool>	eventChangedHeroInfoMode;
	public static event Action<ActorData>	eventAddedActorData;
	public static event Action<ActorData>	eventRemovedActorData;
	public static event Action<List<ulong>>	eventSellHero;
	public static event Action<bool, ActorData>	eventHerolock;
	public static event Action	eventChangedIngredientList;
	public static event Action<ActorData>	eventChangedIngredientData;
	public static event Action<int, float>	eventAniStartIngredient;
	public static event Action	eventAniAllEndIngredient;
	public static event Action<GDS_Actor>	eventChangedActorScript;
	public static event Action<GDS_Actor, int>	eventChangedActorScriptLevel;
	public static event Action	eventChangedClassAlignType;
	public static event Action	eventChangedElementAlignType;
	public static event Action	eventChangedScrollSize;
	public static event Action<ActorData, int>	eventOpenAwakeSkill;
	public static event Action<int>	eventSelectAwakeSkillIndex;
	public static event Action<ActorData>	eventChangedAwakeSkillGrade;
	public static event Action<bool>	eventEndAwakeEnchantAni;
	public static event Action<bool>	eventOpenRuneInven;
	public static event Action<bool>	eventOpenAccessoryInven;

	private readonly Dictionary<ulong, ActorData> _actors = new Dictionary<ulong, ActorData>();

	public int actorCount { get { return _actors.Count; } }
	public IEnumerable<ActorData> actorDatas { get { return _actors.Values; } }

	public ActorData GetActorData(ulong _actor_serial)
	{
		ActorData data;
		return _actors.TryGetValue(_actor_serial, out data) ? data : null;
	}

	public static void SendEvent_EndAwakeEnchantAni(bool _is_success)
	{
		if (eventEndAwakeEnchantAni != null)
			eventEndAwakeEnchantAni(_is_success);
	}

	public static void SendEvent_ChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		if (eventChangedHeroInfoMode != null)
			eventChangedHeroInfoMode(_info_type, _is_mode);
	}

	public static void SendEvent_ChangedActorData(HeroInfoType _info_type, ActorData _actor_data)
	{
		if (eventChangedActorData != null)
			eventChangedActorData(_info_type, _actor_data);
	}

	public static void SendEvent_ChangedClassAlignType()
	{
		if (eventChangedClassAlignType != null)
			eventChangedClassAlignType();
	}

	public static void SendEvent_ChangedElementAlignType()
	{
		if (eventChangedElementAlignType != null)
			eventChangedElementAlignType();
	}

	public static void SendEvent_OpenRuneInven(bool _is_open)
	{
		if (eventOpenRuneInven != null)
			eventOpenRuneInven(_is_open);
	}

	public static void SendEvent_OpenAccessoryInven(bool _is_open)
	{
		if (eventOpenAccessoryInven != null)
			eventOpenAccessoryInven(_is_open);
	}

	public static void SendEvent_OpenAwakeSkill(ActorData _actor_data, int _open_index)
	{
		if (eventOpenAwakeSkill != null)
			eventOpenAwakeSkill(_actor_data, _open_index);
	}

	public static void SendEvent_SelectAwakeSkillIndex(int _index)
	{
		if (eventSelectAwakeSkillIndex != null)
			eventSelectAwakeSkillIndex(_index);
	}

	/// <summary>
	/// The hero the hero info window shows; its panels follow eventSelectedActorData.
	/// </summary>
	public ActorData selectedActorData { get; private set; }

	public void SelectActorData(ActorData _actor_data)
	{
		selectedActorData = _actor_data;

		if (eventSelectedActorData != null)
			eventSelectedActorData(_actor_data);
	}

	/// <summary>
	/// Heroes picked to be fed to the selected hero (growup, promotion), in the order picked.
	/// </summary>
	private readonly List<ActorData> _ingredientList = new List<ActorData>();
	public List<ActorData> ingredientList { get { return _ingredientList; } }

	/// <summary>
	/// A picked hero is dropped again; a new one is added while fewer than _max_count are picked.
	/// </summary>
	public bool ToggleIngredient(ActorData _actor_data, int _max_count)
	{
		if (_actor_data == null)
			return false;

		if (_ingredientList.Remove(_actor_data) == false)
		{
			if (_max_count <= _ingredientList.Count)
				return false;

			_ingredientList.Add(_actor_data);
		}

		if (eventChangedIngredientList != null)
			eventChangedIngredientList();
		return true;
	}

	public void ClearIngredientList()
	{
		_ingredientList.Clear();

		if (eventChangedIngredientList != null)
			eventChangedIngredientList();
	}

	/// <summary>
	/// The one hero picked to be used up by transcendence; null clears it.
	/// </summary>
	public ActorData ingredientData { get; private set; }

	public void SetIngredientData(ActorData _actor_data)
	{
		ingredientData = _actor_data;

		if (eventChangedIngredientData != null)
			eventChangedIngredientData(_actor_data);
	}

	/// <summary>
	/// Adds or refreshes one hero of the server; a new serial raises eventAddedActorData.
	/// </summary>
	public ActorData AddActorData(DefHero _hero)
	{
		ActorData data = GetActorData(_hero.heroUid);
		bool is_new = (data == null);
		if (is_new)
			data = new ActorData();

		data.awakeInven.Init(_hero.awakeLevel, _hero.awakeIds, _hero.awakeGrades);
		data.InitData(_hero.heroUid, GameDataSheetManager.GetData<GDS_Actor>(_hero.heroId), _hero.exp, _hero.awakeLevel, _hero.leaderSkill, _hero.transCount, _hero.isLock);
		data.awakenPoint = _hero.awakePoint;

		if (is_new)
		{
			_actors.Add(_hero.heroUid, data);

			if (eventAddedActorData != null)
				eventAddedActorData(data);
		}
		return data;
	}

	public void RemoveActorData(ulong _actor_serial)
	{
		ActorData data = GetActorData(_actor_serial);
		if (data == null)
			return;

		_actors.Remove(_actor_serial);
		BattleTeamMgr.Instance.UnregisteMember(data);

		if (eventRemovedActorData != null)
			eventRemovedActorData(data);
	}

	/// <summary>
	/// The account's whole hero list: held heroes missing from it are removed.
	/// </summary>
	public void InitActors(List<DefHero> _heroes)
	{
		List<ulong> removed = new List<ulong>(_actors.Keys);
		for (int i = 0; i < _heroes.Count; ++i)
		{
			removed.Remove(_heroes[i].heroUid);
			AddActorData(_heroes[i]);
		}

		for (int i = 0; i < removed.Count; ++i)
			RemoveActorData(removed[i]);
	}

	public void TryHeroLock(ulong _actor_serial, bool _is_lock)
	{
		C2S_HeroLock req = new C2S_HeroLock();
		req.heroUid = _actor_serial;
		req.isLock = _is_lock;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_HeroLock(S2C_HeroLock _res)
	{
		ActorData data = GetActorData(_res.heroUid);
		if (data == null)
			return;

		data.IsLockActor = _res.isLock;

		if (eventHerolock != null)
			eventHerolock(_res.isLock, data);
	}

	public void TrySellHero(List<ulong> _sell_list)
	{
		C2S_SellHero req = new C2S_SellHero();
		req.heroUids.AddRange(_sell_list);
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// Each sold hero leaves the list first; then the whole sale is announced once.
	/// </summary>
	public void Recv_SellHero(S2C_SellHero _res)
	{
		for (int i = 0; i < _res.heroUids.Count; ++i)
			RemoveActorData(_res.heroUids[i]);

		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		if (eventSellHero != null)
			eventSellHero(_res.heroUids);
	}

	public void TryActorGrowup(ActorData _actor_data, List<ActorData> _ingredient_list, int _add_exp, int _gold, int _add_awake_point)
	{
		C2S_HeroGrowup req = new C2S_HeroGrowup();
		req.heroUid = _actor_data.actorSerialID;
		req.ingredientUids.AddRange(_ingredient_list.ConvertAll(ingredient => ingredient.actorSerialID));
		req.addExp = _add_exp;
		req.gold = _gold;
		req.addAwakePoint = _add_awake_point;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The fed hero takes its new exp and awake points, the ingredients leave the list, then the growth
	/// is announced; a new awake level first opens its awake skill slot.
	/// </summary>
	public void Recv_HeroGrowup(S2C_HeroGrowup _res)
	{
		ActorData data = (_res.hero != null) ? GetActorData(_res.hero.heroUid) : null;
		if (data == null)
			return;

		int awaken_level = data.awakenLevel;
		data.ChangeExp(_res.hero.exp);
		data.awakenLevel = _res.hero.awakeLevel;
		data.awakenPoint = _res.hero.awakePoint;
		if (awaken_level < data.awakenLevel)
			SendEvent_OpenAwakeSkill(data, data.awakenLevel - 1);
		RemoveIngredients(_res.ingredientUids);
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		SendEvent_ChangedActorData(HeroInfoType.Growup, data);
	}

	public void TryActorPromote(ActorData _actor_data, List<ActorData> _ingredient_list, int _next_actor_id, int _gold)
	{
		C2S_HeroPromote req = new C2S_HeroPromote();
		req.heroUid = _actor_data.actorSerialID;
		req.ingredientUids.AddRange(_ingredient_list.ConvertAll(ingredient => ingredient.actorSerialID));
		req.nextHeroId = _next_actor_id;
		req.gold = _gold;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The promoted hero becomes its next grade from exp 0; the ingredients leave the list.
	/// </summary>
	public void Recv_HeroPromote(S2C_HeroPromote _res)
	{
		ActorData data = (_res.hero != null) ? GetActorData(_res.hero.heroUid) : null;
		if (data == null)
			return;

		data.SetBeforData();
		data.ChangeActorGrade(GameDataSheetManager.GetData<GDS_Actor>(_res.hero.heroId), _res.hero.leaderSkill);
		RemoveIngredients(_res.ingredientUids);
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		SendEvent_ChangedActorData(HeroInfoType.Promote, data);
	}

	public void TryActorTranscend(ActorData _actor_data, ActorData _ingredient_data, int _gold)
	{
		C2S_HeroTranscend req = new C2S_HeroTranscend();
		req.heroUid = _actor_data.actorSerialID;
		req.ingredientUid = _ingredient_data.actorSerialID;
		req.gold = _gold;
		req.itemId = GameDB.TransMaterialID;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The hero takes its new transcendence count (and with it a higher max level and its skill).
	/// </summary>
	public void Recv_HeroTranscend(S2C_HeroTranscend _res)
	{
		ActorData data = (_res.hero != null) ? GetActorData(_res.hero.heroUid) : null;
		if (data == null)
			return;

		data.transCount = _res.hero.transCount;
		data.transSkill = Helper_Actor.GetTransSkillID(data.actorScript, data.transCount);
		data.ChangeCombatPower();
		SetIngredientData(null);
		RemoveActorData(_res.ingredientUid);
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		for (int i = 0; i < _res.items.Count; ++i)
			ItemInfoMgr.Instance.SetItemCount(_res.items[i].itemId, _res.items[i].count);

		SendEvent_ChangedActorData(HeroInfoType.Transcend, data);
	}

	/// <summary>
	/// Heroes used up by a growth leave the list and the picked ingredients are cleared: each picked
	/// slot's use is announced first (no clip length is known here, so the slot clears at once), then
	/// the end of them all.
	/// </summary>
	private void RemoveIngredients(List<ulong> _ingredient_uids)
	{
		for (int i = 0; i < _ingredientList.Count; ++i)
		{
			if (eventAniStartIngredient != null)
				eventAniStartIngredient(i, 0f);
		}

		for (int i = 0; i < _ingredient_uids.Count; ++i)
			RemoveActorData(_ingredient_uids[i]);

		ClearIngredientList();

		if (eventAniAllEndIngredient != null)
			eventAniAllEndIngredient();
	}

	public void TryChangeProfileHero(ulong _actor_serial)
	{
		C2S_ChangeProfileHero req = new C2S_ChangeProfileHero();
		req.heroUid = _actor_serial;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// One hero at a time is the profile (leader) hero.
	/// </summary>
	public void Recv_ChangeProfileHero(S2C_ChangeProfileHero _res)
	{
		ActorData data = GetActorData(_res.heroUid);
		if (data == null)
			return;

		foreach (ActorData actor_data in _actors.Values)
			actor_data.IsTeamLeader = (actor_data == data);

		SendEvent_ChangedActorData(HeroInfoType.Profile, data);
	}

	/// <summary>
	/// Takes an awake skill into the hero's slot (grade 0) or upgrades it (_gold paid).
	/// </summary>
	public void TrySetAwakeSkill(ActorData _actor_data, int _slot_index, int _skill_id, int _grade, int _gold)
	{
		C2S_SetAwakeSkill req = new C2S_SetAwakeSkill();
		req.heroUid = _actor_data.actorSerialID;
		req.slotIndex = _slot_index;
		req.skillId = _skill_id;
		req.grade = _grade;
		req.gold = _gold;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_SetAwakeSkill(S2C_SetAwakeSkill _res)
	{
		ActorData data = GetActorData(_res.heroUid);
		if (data == null)
			return;

		data.SetAwakeSkill(_res.slotIndex, _res.skillId, _res.grade);
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		if (eventChangedAwakeSkillGrade != null)
			eventChangedAwakeSkillGrade(data);
	}
}
