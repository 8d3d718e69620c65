/*
 * Shows the held runes grouped by rune set, as a scrolling list with one card per set, together
 * with the total rune count. On enable, and after each unequip or sale, the list copies the set
 * dictionary from RuneDataMgr and tells the scroll content to redraw with one item per set. The
 * scroll content then calls OnScrollUpdateRuneListItem, hooked in Awake, to fill each visible card
 * by its index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class RuneInventory_AllList : MonoBehaviour
{
	public LocalizeString runeCountText;
	public ScrollContent_RuneCardSlotUI scrollContent;

	/// <summary>
	/// Maps a rune set ID to the held runes of that set. A card's index is that entry's position in
	/// enumeration order.
	/// </summary>
	private Dictionary<int, List<RuneData>> _runeSetDataDic = new Dictionary<int, List<RuneData>>();

	#region public function;
	public void InitData()
	{
		// init rune data list;
		InitRuneDataList();

		// init new rune data;
		InitNewRuneData();
	}
	#endregion;

	#region private function;
	void OnScrollUpdateRuneListItem(int _item_index, RuneCardSlotUI _instance)
	{
		if (_runeSetDataDic != null && 0 < _runeSetDataDic.Count)
		{
			if (_item_index < _runeSetDataDic.Count)
			{
				int _data_key = 0;
				List<RuneData> _rune_list = null;
				// Finds the entry by walking the dictionary from its start up to the index, so a
				// card's key and rune count come from the entry at that position.
				FindIndexRuneList(_item_index, out _data_key, out _rune_list);

				_instance.Init(_data_key, _rune_list.Count);
				_instance.SetActiveNewImage(_data_key);
			}
		}
	}

	void FindIndexRuneList(int _index, out int _key, out List<RuneData> _rune_list)
	{
		_key = 0;
		_rune_list = new List<RuneData>();

		if (_runeSetDataDic != null && 0 < _runeSetDataDic.Count)
		{
			int dic_index = 0;
			foreach (var item in _runeSetDataDic)
			{
				if (dic_index == _index)
				{
					_key = item.Key;
					_rune_list = item.Value;
					return;
				}

				dic_index++;
			}
		}
	}
	#endregion;

	/// <summary>
	/// The held runes by set.
	/// </summary>
	void InitRuneDataList()
	{
		// A fresh dictionary holding the manager's entries, so later manager changes show only
		// after the next rebuild. The lists inside are the same references.
		_runeSetDataDic = new Dictionary<int, List<RuneData>>(RuneDataMgr.Instance.GetRuneSetDic());
	}

	/// <summary>
	/// The new marks follow the new runes; the count shows the runes held.
	/// </summary>
	void InitNewRuneData()
	{
		if (null != runeCountText)
		{
			runeCountText.SetParam(RuneDataMgr.Instance.runeCount.ToString());
		}
	}

	void Init()
	{
		InitNewRuneData();

		if (null != scrollContent)
		{
			// Asks for one scroll item per rune set.
			scrollContent.TryListUpdate(_runeSetDataDic.Count, false);
		}
	}

	#region rune process;
	void UpdateRuneDataList()
	{
		// init rune data list;
		InitRuneDataList();

		// init ui;
		Init();
	}

	void OnUnequipRune(RuneData _rune_data, ActorData _actor_data)
	{
		UpdateRuneDataList();
	}

	void OnSellRune(int _rune_set_id)
	{
		UpdateRuneDataList();
	}
	#endregion;

	#region virtual - protected function;
	void OnEnable()
	{
		UpdateRuneDataList();

		// rune data action;
		RuneDataMgr.eventUnequipRune += OnUnequipRune;
		RuneDataMgr.eventSellRune += OnSellRune;
	}

	void OnDisable()
	{
		// rune data action;
		RuneDataMgr.eventUnequipRune -= OnUnequipRune;
		RuneDataMgr.eventSellRune -= OnSellRune;
	}

	void Awake()
	{
		if (null != scrollContent)
		{
			// Assigned with = rather than +=, so it replaces any handler already set on the scroll
			// content.
			scrollContent.eventItemUpdate = OnScrollUpdateRuneListItem;
		}
	}

	#endregion;
}
