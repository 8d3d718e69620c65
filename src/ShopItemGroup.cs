/*
 * Supplies a scrolling shop list with the entries of one category. UpdateShopItemList picks the
 * entries and tells ScrollContent_ShopItem how many rows there are. The scroll content then calls
 * OnScrollUpdateShopListItem with a row index and a ShopItem to fill. While the group is enabled,
 * a limit change reported by ShopMgr relists the current category by force.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GDS_ClientDefine;
public partial class ShopItemGroup : MonoBehaviour
{
	public ScrollRect shopScrollRect;
	public int[] effectOnShopIDArray;

	private ScrollContent_ShopItem _shopScrollContent;
	private GDE_ShopCategoryType _curCategoryType = GDE_ShopCategoryType.None;

	private List<GDS_Shop> _categoryList;
	private List<GDS_ShopSpecialDungeon> _categorySpecialList;

	public void Init()
	{
		if(null != shopScrollRect)
		{
			_shopScrollContent = shopScrollRect.content.GetComponent<ScrollContent_ShopItem>();
			if(null != _shopScrollContent)
			{
				// Must be set before any list update, since rows are filled only through this
				// callback.
				_shopScrollContent.eventItemUpdate = OnScrollUpdateShopListItem;
			}
		}
	}

	private bool IsSpecialShop()
	{
		return (_curCategoryType == GDE_ShopCategoryType.SpecialDungeon );
	}

	private void ClearList()
	{
		if(_categoryList != null && 0< _categoryList.Count )
		{
			_categoryList.Clear();
		}
	}

	private void OnScrollUpdateShopListItem(int _item_index, ShopItem _instance)
	{
		if ( null == _instance)
		{
			return;
		}

		if(0 <= _item_index )
		{
			if(IsSpecialShop())
			{
				// Which list the index refers to follows _curCategoryType, so it is the list built
				// on the last update.
				if(_categorySpecialList != null && _item_index < _categorySpecialList.Count )
				{
					_instance.Init(_categorySpecialList[_item_index]);
				}				
			}
			else
			{
				if (_categoryList != null && _item_index < _categoryList.Count)
				{
					GDS_Shop _shop_script = _categoryList[_item_index];
					_instance.Init(_shop_script);

					bool _enableEffect = false;
					if(_shop_script != null)
					{
						// Any sale badge turns the effect on; otherwise only IDs in
						// effectOnShopIDArray do. It is set after Init because Init turns the
						// effect off.
						_enableEffect = _shop_script.SaleType != GDE_ShopSaleType.None ? true : IsEffectOn(_shop_script.ID);
					}

					_instance.SetItemEffect(_enableEffect);
				}
			}			
		}
	}

	/// <summary>
	/// Lists the goods of a category. The same category is listed again only when forced (a limit
	/// changed), and then the scroll keeps its position.
	/// </summary>
	public void UpdateShopItemList(GDE_ShopCategoryType _category_type, bool _is_force)
	{
		if (!_is_force && _curCategoryType == _category_type)
		{
			return;
		}

		_curCategoryType = _category_type;
		ClearList();

		int count = 0;
		if (IsSpecialShop())
		{
			// The special category lists every special dungeon entry sorted by ID, without
			// filtering by category.
			_categorySpecialList = new List<GDS_ShopSpecialDungeon>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopSpecialDungeonMgr>().DataList.Values);
			_categorySpecialList.Sort((GDS_ShopSpecialDungeon _left, GDS_ShopSpecialDungeon _right) => _left.ID.CompareTo(_right.ID));
			count = _categorySpecialList.Count;
		}
		else
		{
			_categoryList = ShopMgr.GetCategoryList(_category_type);
			count = _categoryList.Count;
		}

		if (null != _shopScrollContent)
		{
			// The second argument is true for a new category and false for a forced relist.
			_shopScrollContent.TryListUpdate(count, !_is_force);
		}
	}

	private bool IsEffectOn(int _id)
	{
		if (effectOnShopIDArray != null && 0 < effectOnShopIDArray.Length)
		{
			for (int i = 0, max = effectOnShopIDArray.Length; i < max; i++)
			{
				if (effectOnShopIDArray[i] == _id)
				{
					return true;
				}
			}
		}
		return false;
	}

	private void OnChangedLimitItemInfo()
	{
		UpdateShopItemList(_curCategoryType,true);
	}

	void OnEnable()
	{
		ShopMgr.eventChangedLimitItemInfo += OnChangedLimitItemInfo;
	}

	void OnDisable()
	{
		// Forgetting the category makes the first non-forced update after re-enabling list again
		// instead of being skipped.
		_curCategoryType = GDE_ShopCategoryType.None;
		ShopMgr.eventChangedLimitItemInfo -= OnChangedLimitItemInfo;
	}
}
