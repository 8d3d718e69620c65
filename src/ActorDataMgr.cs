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

	/// <summary>
	/// Adds or refreshes one hero of the server; a new serial raises eventAddedActorData.
	/// </summary>
	public ActorData AddActorData(DefHero _hero)
	{
		ActorData data = GetActorData(_hero.heroUid);
		bool is_new = (data == null);
		if (is_new)
			data = new ActorData();

		data.InitData(_hero.heroUid, GameDataSheetManager.GetData<GDS_Actor>(_hero.heroId), _hero.exp, _hero.awakeLevel, _hero.leaderSkill, _hero.transCount, _hero.isLock);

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
}
