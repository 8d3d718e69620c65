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

	public void TryItemList()
	{
		NetworkMgr.GetInstance().Request(new C2S_ItemList());
	}

	public void Recv_ItemList(S2C_ItemList _res)
	{
		InitItems(_res.items);
	}
}
