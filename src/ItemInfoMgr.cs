using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the counts of the account's items by item id.
/// </summary>
public class ItemInfoMgr
{
	private static ItemInfoMgr _instance = null;
	public static ItemInfoMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ItemInfoMgr();
			return _instance;
		}
	}

	public static event Action<int, int>	eventChangedItemInfo;

	private readonly Dictionary<int, int> _items = new Dictionary<int, int>();

	public int GetItemCount(int _item_id)
	{
		int count;
		return _items.TryGetValue(_item_id, out count) ? count : 0;
	}

	/// <summary>
	/// The held items (count above 0) of the given item types, in item id order.
	/// </summary>
	public List<ItemInfo> GetItemInfoList(params GDE_ItemType[] _item_types)
	{
		List<ItemInfo> list = new List<ItemInfo>();
		foreach (KeyValuePair<int, int> pair in _items)
		{
			GDS_ClientDefine.GDS_Item script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(pair.Key);
			if (pair.Value <= 0 || null == script || Array.IndexOf(_item_types, script.ItemType) < 0)
				continue;

			ItemInfo info = new ItemInfo();
			info.item_script = script;
			info.SetFinalCount(pair.Value);
			list.Add(info);
		}
		list.Sort((ItemInfo _left, ItemInfo _right) => _left.item_script.ID.CompareTo(_right.item_script.ID));
		return list;
	}

	public void SetItemCount(int _item_id, int _count)
	{
		_items[_item_id] = _count;

		if (eventChangedItemInfo != null)
			eventChangedItemInfo(_item_id, _count);
	}

	public void InitItems(List<DefItem> _item_list)
	{
		if (_item_list == null)
			return;

		for (int i = 0; i < _item_list.Count; ++i)
			SetItemCount(_item_list[i].itemId, _item_list[i].count);
	}
}
