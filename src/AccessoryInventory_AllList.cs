/*
 * Shows one card per accessory set with how many accessories it holds, plus the total accessory
 * count. It copies the manager's set dictionary into _accessorySetDataDic and rebuilds that copy
 * and the scroll view on enable and after each unequip, sell or enhance event. The scroll callback
 * turns an item index into a dictionary entry by walking the dictionary in its enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class AccessoryInventory_AllList : MonoBehaviour
{
    public LocalizeString accessoryCountText;
    public ScrollContent_AccessoryCardSlotUI scrollContent;

    Dictionary<int, List<AccessoryData>> _accessorySetDataDic = new Dictionary<int, List<AccessoryData>>();

    public void InitData()
    {
        InitAccessoryDataList();
        InitNewAccessoryData();
    }

    void OnScrollUpdateAccessoryListItem(int _item_index, AccessoryCardSlotUI _instance)
    {
        // Indexes at or past the number of sets are skipped. A negative index finds no entry and
        // gives key zero with an empty list.
        if (null != _accessorySetDataDic && 0 < _accessorySetDataDic.Count && _item_index < _accessorySetDataDic.Count)
        {
            int _key = (int)EN_Constance.ZERO;
            List<AccessoryData> _accessory_data_list = null;

            FindIndexAccessoryList(_item_index, out _key, out _accessory_data_list);

            _instance.Init(_key, _accessory_data_list.Count);
            _instance.SetActiveNewImage(_key);
        }
    }

    /// <summary>
    /// Walks the entries until the counter equals _index; for example, index 2 returns the third
    /// entry enumerated. When nothing is found, the key is zero and the list is a fresh empty one,
    /// never null, so callers can read Count.
    /// </summary>
    void FindIndexAccessoryList(int _index, out int _key, out List<AccessoryData> _accessory_list)
    {
        _key = (int)EN_Constance.ZERO;
        _accessory_list = new List<AccessoryData>();
        if (null != _accessorySetDataDic && 0 < _accessorySetDataDic.Count)
        {
            int count = (int)EN_Constance.ZERO;
            foreach (KeyValuePair<int, List<AccessoryData>> _accessory in _accessorySetDataDic)
            {
                if (count == _index)
                {
                    _key = _accessory.Key;
                    _accessory_list = _accessory.Value;
                    break;
                }
                ++count;
            }
        }
    }

    void InitAccessoryDataList()
    {
        // A new dictionary, so sets added to or removed from the manager's dictionary do not
        // change this one; the List values are still the same objects.
        _accessorySetDataDic = new Dictionary<int, List<AccessoryData>>(AccessoryDataMgr.Instance.GetAccessorySetDic());
    }

    void InitNewAccessoryData()
    {
        if (null != accessoryCountText)
        {
            accessoryCountText.SetParam(AccessoryDataMgr.Instance.accessoryCount.ToString());
        }
    }

    void Init()
    {
        InitNewAccessoryData();

        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_accessorySetDataDic.Count, false);
        }
    }

    private void UpdateAccessoryDataList()
    {
        InitAccessoryDataList();
        Init();
    }
    void OnUnequipAccessory(AccessoryData _accessory_data, ActorData _actor_data)
    {
        UpdateAccessoryDataList();
    }

    void OnSellAccessory(int _accessory_set_id)
    {
        UpdateAccessoryDataList();
    }

    void OnEnable()
    {
        // Rebuilds before subscribing, so the view is current on every enable.
        UpdateAccessoryDataList();
        AccessoryDataMgr.eventUnequipAccessory += OnUnequipAccessory;
        AccessoryDataMgr.eventSellAccessory += OnSellAccessory;
        AccessoryDataMgr.eventEnhanceAccessory += OnEnhanceAccessory;
    }

    void OnDisable()
    {
        AccessoryDataMgr.eventUnequipAccessory -= OnUnequipAccessory;
        AccessoryDataMgr.eventSellAccessory -= OnSellAccessory;
        AccessoryDataMgr.eventEnhanceAccessory -= OnEnhanceAccessory;
    }

    void Awake()
    {
        if(null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateAccessoryListItem;
        }
    }

    void OnEnhanceAccessory(AccessoryData _accessory_data)
    {
        UpdateAccessoryDataList();
    }
}
