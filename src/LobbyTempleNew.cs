using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Right bottom new check UI.
/// </summary>
public partial class LobbyTempleNew : MonoBehaviour
{
	public GameObject newCkeck;     // new 체크 Object
	
	private bool _init = false;

	private List<ItemInfo> _itemAcotrSummon = new List<ItemInfo>();     // 영혼의 석판 new 체크 아이템 리스트
	private List<ItemInfo> _itemAccessorySummon = new List<ItemInfo>(); // 신성한 유물 new 체크 아이템 리스트
	private List<ItemInfo> _itemFragment = new List<ItemInfo>();        // 파편의 신전 new 체크 아이템 리스트
		
	#region ..override functions..
	/// <summary>
	/// init. -> OnEnable.
	/// </summary>
	void OnEnable()
	{
		// The flag makes Init run once per enable; OnDisable clears it so the next enable
		// initialises again.
		if (false == _init)
		{
			_init = true;
			Init();
		}
	}
	
	/// <summary>
	/// destroy. -> OnDisable.
	/// </summary>
	void OnDisable()
	{
		if (_init)
		{
			_init = false;
		}
		
		if (null != newCkeck)
		{
			// The new marker is hidden on disable, so it shows only after Init checks again.
			newCkeck.SetActive(false);      // new표시 끄기
		}
	}
	#endregion

	/// <summary>
	/// The new mark shows while any of the summon stone, relic or fragment lists holds an item.
	/// </summary>
	void Init()
	{
		bool isNew = 0 < _itemAcotrSummon.Count || 0 < _itemAccessorySummon.Count || 0 < _itemFragment.Count;
		UIMgr.SetActive(newCkeck, isNew);
	}
}
