/*
 * Rune crafting window. On open it shows held jewel counts, groups craft sheet rows by the rune
 * set they produce, and lists one card per set. It picks grade toggle 0, selects set 1 (or the
 * first set), and subscribes to toggle, slot-touch and added-rune events; close removes the
 * subscriptions. _RuneSetList (sorted set ids) maps scroll slot indexes to sets, and
 * Click_runeSetID holds the selection. A crafted rune opens the reward popup and refreshes the
 * counts and prices.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public partial class RuneWorkShopWindow : MainWindow
{
    //Inspector
    public ScrollContent_RuneCardSlotUI scrollContent = null;
    /// <summary>
    /// Filled in jewel id order, one entry per jewel. Entries beyond the jewel count are hidden.
    /// </summary>
    public List<RuneIngredientUI> _Runeingredient;
    public ToggleGroupUI toggleGroup = null;
    public subRuneMakeWindow craftworkdShop;
    public RuneMakeWindow runeRewardWindow;

    public GameObject TutorialGameObject_1 = null;
    public GameObject TutorialGameObject_2 = null;

    public GameObject ProbButton = null;

    /// <summary>
    /// The selected set id. It picks which card shows the selection mark.
    /// </summary>
    private int Click_runeSetID = 0;

    /// <summary>
    /// The values match the grade toggle index and the index into a set's id-sorted craft rows.
    /// </summary>
    public enum RuneGradeType
    {
        Low = 0,
        Middle,
        High
    }

    private RuneGradeType runeGradeType;

    /// <summary>
    /// Keyed by rune set id. It holds the result runes of that set's craft rows.
    /// </summary>
    private Dictionary<int, List<GDS_ClientDefine.GDS_Rune>> _DicRuneSetList = new Dictionary<int, List<GDS_ClientDefine.GDS_Rune>>();
    /// <summary>
    /// The same keys sorted ascending. Index i is scroll slot i.
    /// </summary>
    private List<int> _RuneSetList = new List<int>();

    //temp
    private List<GDS_ClientDefine.GDS_Rune> temp_gdsrune = new List<GDS_ClientDefine.GDS_Rune>();
    protected override WindowType GetWindowType()
    {
        return WindowType.runeWorkShop;
    }

    /// <summary>
    /// Hooks the slot refresh callback before any list update.
    /// </summary>
    protected override void InitWindow()
    {

        //slot relate
        if (null != scrollContent)
            scrollContent.eventItemUpdate = OnUpdateItemSlot;
    }

    /// <summary>
    /// OpenRuneCraftCard must fill _RuneSetList before ListupHasList and SetRuneSet_Inventory_Info
    /// read it. SetInitToggle sets grade 0 before the first set is chosen.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        InitJewelInventory();
        OpenRuneCraftCard();
        ListupHasList();
        SetInitToggle();

        //Rune Set
        SetRuneSet_Inventory_Info(1);

        ToggleGroupUI.eventClickToggle += OnClickToggle;

        TouchSlotUI.eventClick += OnTouchSlot;

        RuneDataMgr.eventAddedEquipRune += RuneMakeWindowSucess;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        TouchSlotUI.eventClick -= OnTouchSlot;
        RuneDataMgr.eventAddedEquipRune -= RuneMakeWindowSucess;
        yield return null;
    }

    /// <summary>
    /// The rune jewels of the jewel sheet, in id order, with how many are held.
    /// </summary>
    void InitJewelInventory()
    {
        List<GDS_ClientDefine.GDS_RuneJewel> jewels = new List<GDS_ClientDefine.GDS_RuneJewel>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneJewelMgr>().DataList.Values);
        // Sorted by ID because dictionary value order is not guaranteed.
        jewels.Sort((GDS_ClientDefine.GDS_RuneJewel _left, GDS_ClientDefine.GDS_RuneJewel _right) => _left.ID.CompareTo(_right.ID));

        for (int i = 0; null != _Runeingredient && i < _Runeingredient.Count; ++i)
        {
            if (null == _Runeingredient[i])
                continue;

            UIMgr.SetActive(_Runeingredient[i].gameObject, i < jewels.Count);
            if (i < jewels.Count)
            {
                _Runeingredient[i].SetIngrdient(jewels[i].IconPath, ItemInfoMgr.Instance.GetItemCount(jewels[i].ID));
                _Runeingredient[i].SetTooltipData(jewels[i].InName, jewels[i].InName + "_desc");
            }
        }
    }

    /// <summary>
    /// The rune sets a craft row makes, one card each in set id order.
    /// </summary>
    void OpenRuneCraftCard()
    {
        // Cleared so that reopening the window does not add the sets twice.
        _DicRuneSetList.Clear();
        _RuneSetList.Clear();

        // Rows whose result rune is not in the sheet are skipped.
        foreach (GDS_ClientDefine.GDS_RuneCraft craft in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneCraftMgr>().DataList.Values)
        {
            GDS_ClientDefine.GDS_Rune rune = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(craft.ResultRune);
            if (null == rune)
                continue;

            List<GDS_ClientDefine.GDS_Rune> runes;
            if (!_DicRuneSetList.TryGetValue(rune.RuneSet, out runes))
            {
                runes = new List<GDS_ClientDefine.GDS_Rune>();
                _DicRuneSetList.Add(rune.RuneSet, runes);
                // Each set id enters the list only once, on its first row.
                _RuneSetList.Add(rune.RuneSet);
            }
            runes.Add(rune);
        }
        _RuneSetList.Sort();
    }

    /// <summary>
    /// Picks a set: the craft panel shows its craft, the cards its mark. A set without craft rows
    /// falls back to the first one.
    /// </summary>
    void SetRuneSet_Inventory_Info(int _rune_set_id)
    {
        // An unknown id falls back to the lowest set. Called with 1 while the sets are 3 and 5, it
        // picks 3. With no sets, the id stays as given.
        if (!_RuneSetList.Contains(_rune_set_id) && 0 < _RuneSetList.Count)
            _rune_set_id = _RuneSetList[0];

        Click_runeSetID = _rune_set_id;

        GDS_ClientDefine.GDS_RuneSet setScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RuneSet>(_rune_set_id);
        // If the set is missing from the sheet, the craft panel keeps what it showed.
        if (null != craftworkdShop && null != setScript)
            craftworkdShop.SetRuneSetInfo(setScript);

        if (null != scrollContent)
            scrollContent.TryListUpdate(_RuneSetList.Count, false);
    }

    /// <summary>
    /// Touching a set card picks that set.
    /// </summary>
    void OnTouchSlot(TouchSlotUI _slot_ui, PointerEventData _event_data)
    {
        if (null == _slot_ui || null == scrollContent)
            return;

        // The slot's position in the scroll content indexes the sorted set list; an out-of-range
        // index is ignored.
        int index = scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject);
        if (0 <= index && index < _RuneSetList.Count)
            SetRuneSet_Inventory_Info(_RuneSetList[index]);
    }


    /// <summary>
    /// Scroll callback for slot runeIdx. Both branches init the card the same way, with the set id
    /// and 0. A slot past the set count is hidden.
    /// </summary>
    void OnUpdateItemSlot(int runeIdx, RuneCardSlotUI _instance)
    {
        if (null != _DicRuneSetList)
        {
            if (runeIdx < _DicRuneSetList.Count)
            {
                temp_gdsrune = null;
                _DicRuneSetList.TryGetValue(_RuneSetList[runeIdx], out temp_gdsrune);

                if (null != temp_gdsrune)
                {
                    _instance.Init(_RuneSetList[runeIdx], 0);
                }
                else
                {
                    _instance.Init(_RuneSetList[runeIdx], 0);
                }

                if (Click_runeSetID == _RuneSetList[runeIdx])
                    _instance.Select(true);
                else
                    _instance.Select(false);
            }
            else
            {
                _instance.gameObject.SetActive(false);
            }
        }
    }

    void ListupHasList()
    {
        // Lists cards only when there is at least one set.
        if (null != _RuneSetList && _RuneSetList.Count > 0 && null != scrollContent)
        {
            scrollContent.TryListUpdate(_RuneSetList.Count);
        }
    }

    void SetInitToggle()
    {
        toggleGroup.SetToggleOnIndex(0);
        // Calls the handler directly so that grade 0 (Low) and tooltip 1 are applied before any
        // click.
        OnClickToggle(0, 0, toggleGroup);
    }

    /// <summary>
    /// The second argument is taken as the chosen grade. The tooltip index is one-based, so toggle
    /// 0 gives tooltip 1. Events from other toggle groups are ignored.
    /// </summary>
    public void OnClickToggle(int _index, int _temp, ToggleGroupUI _groupUI)
    {
        if (_groupUI != this.toggleGroup)
            return;

        craftworkdShop.SetTooltipData(_temp + 1);
        // Reselects the grade and, once a set is shown, recomputes its craft row and prices.
        craftworkdShop._runeSetInfo.SetRuneRandomGrade((RuneGradeType)_temp);
    }

    /// <summary>
    /// After a craft adds a rune, the popup shows it. Jewel counts and the current set's prices are
    /// then read again.
    /// </summary>
    void RuneMakeWindowSucess(RuneData _runeData)
    {
        runeRewardWindow.Open(_runeData);
        InitJewelInventory();
        SetRuneSet_Inventory_Info(Click_runeSetID);
    }
}
