using System.Collections.Generic;
using UnityEngine;


public partial class HeroDungeonList : MonoBehaviour
{
    public ScrollContent_HeroDungeonListItem scrollContent;
    private List<DungeonData> _dataList = new List<DungeonData>();

    void OnEnable()
    {
        BattleHandle_HeroDungeon.eventSelectedHeroDungeon += OnSelectedHeroDungeon;
        BattleHandle_HeroDungeon.eventChangedHeroList += OnChangedHeroList;
    }

    void OnDisable()
    {
        BattleHandle_HeroDungeon.eventSelectedHeroDungeon -= OnSelectedHeroDungeon;
        BattleHandle_HeroDungeon.eventChangedHeroList -= OnChangedHeroList;
    }

    void Awake()
    {
        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateSpecialDungeonListItem;
        }
    }

    /// <summary>
    /// Scroll cells whose index has no data are left unchanged.
    /// </summary>
    void OnScrollUpdateSpecialDungeonListItem(int _item_index, HeroDungeonListItem _instance)
    {
        if (null != _dataList && 0 < _dataList.Count)
        {
            if (_item_index < _dataList.Count)
            {
                _instance.Init(_dataList[_item_index]);
                bool bSelected = IsSelectedDungeon(_item_index);
                _instance.SetActiveSelectedImage(bSelected);
            }
        }
    }

    /// <summary>
    /// Only the visible items are refreshed, which updates the selection highlight without
    /// reloading the list.
    /// </summary>
    void OnSelectedHeroDungeon(DungeonData _data)
    {
        scrollContent.TryListUpdate();
    }

    void OnChangedHeroList()
    {
        Init();
    }
}
