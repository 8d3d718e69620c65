/*
 * Builds the accessory dictionary's card list. ListupHasList groups every row of the accessory
 * sheet by its AccSet id, sorts the set ids, and sizes the scroll content to one card per set. The
 * scroll content sets up each card through OnUpdateItemSlot with the set id at that position.
 * DicAccessorySetList and AccessorySetList expose the grouping and the order to
 * DictionaryAccessorySetInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;

public partial class DictionaryAccessoryList : MonoBehaviour
{
    public ScrollContent_AccessoryCardSlotUI scrollContent;

    public Dictionary<int, List<GDS_Accessory>> DicAccessorySetList
    {
        get
        {
            if (this._DicAccessorySetList != null)
                return this._DicAccessorySetList;

            return null;
        }
    }

    private Dictionary<int, List<GDS_Accessory>> _DicAccessorySetList = new Dictionary<int, List<GDS_Accessory>>();

    private List<int> _AccessorySetList = new List<int>();
    int Click_accessorySetID = 0;

    private void OnEnable()
    {
        if (null != this.scrollContent)
        {
            // Assignment replaces any earlier callback, so enabling the object again does not
            // stack handlers.
            this.scrollContent.eventItemUpdate = this.OnUpdateItemSlot;
        }

        // The grouping is rebuilt from the sheet on every enable.
        this.ListupHasList();
    }

    private void OnDisable()
    {
    }

    #region # Event Function

    void OnUpdateItemSlot(int runeIdx, AccessoryCardSlotUI _instance)
    {
        if (this._DicAccessorySetList != null)
        {
            // An index past the number of sets hides the card instead of setting it up.
            if (runeIdx < this._DicAccessorySetList.Count)
            {
                List<GDS_Accessory> temp_list = new List<GDS_Accessory>();
                this._DicAccessorySetList.TryGetValue(this._AccessorySetList[runeIdx], out temp_list);
                if (temp_list != null)
                {
                    // The card receives only the set id at this position and 0, not the set's
                    // accessories.
                    _instance.Init(this._AccessorySetList[runeIdx], 0);
                }
                else
                {
                    _instance.Init(this._AccessorySetList[runeIdx], 0);
                }
            }
            else
            {
                _instance.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// Every accessory of the accessory sheet, by set; one card per set.
    /// </summary>
    public void ListupHasList()
    {
        this._DicAccessorySetList.Clear();
        this._AccessorySetList.Clear();

        foreach (GDS_Accessory accessory in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AccessoryMgr>().DataList.Values)
        {
            List<GDS_Accessory> set_list;
            // The first accessory of a set creates its list and records the id, so each set id
            // appears once in _AccessorySetList.
            if (false == this._DicAccessorySetList.TryGetValue(accessory.AccSet, out set_list))
            {
                set_list = new List<GDS_Accessory>();
                this._DicAccessorySetList.Add(accessory.AccSet, set_list);
                this._AccessorySetList.Add(accessory.AccSet);
            }
            set_list.Add(accessory);
        }

        // Ascending id order fixes the card order and the order the set panel's arrows step
        // through.
        this._AccessorySetList.Sort();

        if (null != this.scrollContent)
            this.scrollContent.TryListUpdate(this._AccessorySetList.Count);
    }

    /// <summary>
    /// The set ids in card order.
    /// </summary>
    public List<int> AccessorySetList { get { return this._AccessorySetList; } }
}
