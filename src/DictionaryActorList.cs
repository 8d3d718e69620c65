/*
 * Lists the dictionary's heroes by group in a scrolling card list, with one tab per group. Awake
 * buckets the collection sheet rows by Group_Number and wires the scroll's item callback. A click
 * on a tab of this panel's toggle group picks the bucket, and the scroll then asks
 * OnScrollUpdateActorCard to fill each card from that bucket.
 */
using UnityEngine;
using GDS_ClientDefine;
using System.Collections.Generic;

public class DictionaryActorList : MonoBehaviour
{
    public ToggleGroupUI toggleGroup;
    public ScrollContent_ActorCardSlotUI scrollContent;

    // 모든 컬렉션 그룹 데이터.
    private Dictionary<int, List<GDS_Collection_Hero>>  _collectionDic  = new Dictionary<int, List<GDS_Collection_Hero>>();
    /// <summary>
    /// Bucket of the tab now shown. The scroll callback reads it by card index, and it is null when
    /// the tab's group has no rows.
    /// </summary>
    private List<GDS_Collection_Hero> _collectionGroupList;
    public void Init()
    {
        if (null != toggleGroup)
        {
            toggleGroup.SetDefaultToggleIndex(0);
            toggleGroup.SetToggleOn(0);
        }
    }

    void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        // eventClickToggle is static and fires for every toggle group, so clicks from other groups
        // are ignored.
        if (_groupUI != toggleGroup)
            return;

        // 컬렉션은 ID 값이 그룹에 같이 존재할 수 없어서 이렇게 할 수 밖에 없다.
        var collection_id = (_cur_index + 1);
        // Tab index 0 selects group 1, and tab index 2 selects group 3.
        TryCollectionList(collection_id);
    }

    void TryCollectionList(int _group_id)
    {
        if(null != scrollContent)
        {
            _collectionGroupList = GetCollectionHero(_group_id);

            // A missing group refreshes the scroll with 0 items and selects no card.
            var count = (_collectionGroupList != null) ? _collectionGroupList.Count : 0;
            scrollContent.TryListUpdate(count);
            if(0 < count)
                scrollContent.SelectedItemIndex(0);
        }
    }

    List<GDS_Collection_Hero> GetCollectionHero(int _group_id)
    {
        List<GDS_Collection_Hero> _collection_list;
        if (_collectionDic != null && 0 < _collectionDic.Count)
        {
            if (_collectionDic.TryGetValue(_group_id, out _collection_list))
                return _collection_list;
        }

        return null;
    }

    void OnEnable()
    {
        ToggleGroupUI.eventClickToggle += OnClickToggle;
    }
    void OnDisable()
    {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
    }

    /// <summary>
    /// The dictionary's heroes by group, as the collection sheet lists them.
    /// </summary>
    void Awake()
    {
        // Within each group, rows keep the order in which the sheet's DataList yields them.
        foreach (GDS_Collection_Hero collection in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Collection_HeroMgr>().DataList.Values)
        {
            List<GDS_Collection_Hero> group;
            if (false == _collectionDic.TryGetValue(collection.Group_Number, out group))
            {
                group = new List<GDS_Collection_Hero>();
                _collectionDic.Add(collection.Group_Number, group);
            }
            group.Add(collection);
        }

        if (null != scrollContent)
            scrollContent.eventItemUpdate = OnScrollUpdateActorCard;
    }

    /// <summary>
    /// A card shows the entry's hero at level 1; a hero the account holds is marked.
    /// </summary>
    void OnScrollUpdateActorCard(int _item_index, ActorCardSlotUI _instance)
    {
        // An index past the bucket, or a row whose actor is missing from the sheet, gives a
        // cleared card.
        GDS_Collection_Hero collection = (_collectionGroupList != null && _item_index < _collectionGroupList.Count) ? _collectionGroupList[_item_index] : null;
        GDS_Actor actor_script = (collection != null) ? GameDataSheetManager.GetData<GDS_Actor>(collection.Collection_ActorID) : null;
        if (actor_script == null)
        {
            _instance.Clear();
            return;
        }

        // The card always shows level 1 against the hero's LevelMax, whatever level an owned copy
        // has.
        _instance.Init(actor_script, 1, actor_script.LevelMax);
        _instance.SetCheck(IsOwnedActor(actor_script.ID));
    }

    /// <summary>
    /// Linear scan of the account's actor list. It returns true on the first actor with a matching
    /// ID and false if none matches.
    /// </summary>
    internal static bool IsOwnedActor(int _actor_id)
    {
        foreach (ActorData actor_data in ActorDataMgr.Instance.actorDatas)
        {
            if (actor_data.actorID == _actor_id)
                return true;
        }
        return false;
    }
}
