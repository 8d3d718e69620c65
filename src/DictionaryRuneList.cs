/*
 * Builds the rune dictionary's card list, with one card per rune set ordered by set ID. Each
 * enable rebuilds the grouping from the rune sheet and refreshes the scroll, whose item callback
 * gives each card its set ID. DictionaryRuneSetInfo reads both the set-ID order and the per-set
 * rune lists from here.
 */
using UnityEngine;
using System.Collections.Generic;
using GDS_ClientDefine;

public partial class DictionaryRuneList : MonoBehaviour {

    public ScrollContent_RuneCardSlotUI scrollContent;
    private List<GDS_Rune> _runeDataList = new List<GDS_Rune>();
    private Dictionary<int, List<GDS_Rune>> _DicRuneSetList = new Dictionary<int, List<GDS_Rune>>();
    private List<int> _RuneSetList = new List<int>();

    private int Click_runeSetID;

    public Dictionary<int, List<GDS_Rune>> DicRuneSetList
    {
        get
        {
            if (null != _DicRuneSetList)
            {
                return _DicRuneSetList;
            }
            return null;
        }
    }

    void OnEnable()
    {
        if (null != scrollContent)
        {
            // Set before ListupHasList refreshes the scroll, so the refresh has a callback to fill
            // cards with.
            scrollContent.eventItemUpdate = OnUpdateItemSlot;
        }

        ListupHasList();
    }
    void OnDisable() { }

    void OnUpdateItemSlot(int runeIdx, RuneCardSlotUI _instance)
    {
        if (null != _DicRuneSetList)
        {
            // 리스트 아이템 인덱스보다 리스트 카운트가 더 높아야 들어옴.
            if (runeIdx < _DicRuneSetList.Count)
            {
                // 리스트 아이템 인덱스 == 룬리스트 인덱스
                List<GDS_Rune> DicRuneSetListItem = new List<GDS_Rune>();
                // Card index i maps to the i-th entry of the sorted set-ID list.
                _DicRuneSetList.TryGetValue(_RuneSetList[runeIdx], out DicRuneSetListItem);

                if (null != DicRuneSetListItem)
                {
                    // 룬 첫 셋 0 기준으로 정보를 넘겨준다.
                    _instance.Init(_RuneSetList[runeIdx], 0);
                }
                else
                {
                    _instance.Init(_RuneSetList[runeIdx], 0);
                }
            }
            else
                _instance.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every rune of the rune sheet, by set; one card per set.
    /// </summary>
    void ListupHasList()
    {
        // Cleared rather than replaced, so the references handed out by DicRuneSetList and
        // RuneSetList stay valid and see the rebuilt data.
        _DicRuneSetList.Clear();
        _RuneSetList.Clear();

        foreach (GDS_Rune rune in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneMgr>().DataList.Values)
        {
            List<GDS_Rune> set_list;
            if (false == _DicRuneSetList.TryGetValue(rune.RuneSet, out set_list))
            {
                set_list = new List<GDS_Rune>();
                _DicRuneSetList.Add(rune.RuneSet, set_list);
                // A set ID is recorded once, when its first rune is met.
                _RuneSetList.Add(rune.RuneSet);
            }
            set_list.Add(rune);
        }

        // Sorted ascending: sets 7, 2 and 5 in sheet order become cards for 2, 5 and 7.
        _RuneSetList.Sort();

        if (null != scrollContent)
            scrollContent.TryListUpdate(_RuneSetList.Count);
    }

    /// <summary>
    /// The set ids in card order.
    /// </summary>
    public List<int> RuneSetList { get { return _RuneSetList; } }
}
