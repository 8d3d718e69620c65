using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the account's currencies by price type.
/// </summary>
public class CurrencyMgr
{
	private static CurrencyMgr _instance = null;
	public static CurrencyMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new CurrencyMgr();
			return _instance;
		}
	}

	/// <summary>
	/// Fires for every price type; listeners filter the one they show.
	/// </summary>
	public static event Action<GDE_PriceType, int>	eventChangedCurrency;

	private readonly Dictionary<GDE_PriceType, int> _currencies = new Dictionary<GDE_PriceType, int>();

	public int GetCurrency(GDE_PriceType _type)
	{
		int value;
		return _currencies.TryGetValue(_type, out value) ? value : 0;
	}

	public void SetCurrency(GDE_PriceType _type, int _value)
	{
		_currencies[_type] = _value;

		if (eventChangedCurrency != null)
			eventChangedCurrency(_type, _value);
	}

	public void InitCurrency(List<DefCurrency> _currencies_list)
	{
		if (_currencies_list == null)
			return;

		for (int i = 0; i < _currencies_list.Count; ++i)
			SetCurrency((GDE_PriceType)_currencies_list[i].type, _currencies_list[i].value);
	}
}
