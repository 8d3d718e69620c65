/*
 * Lets the player replay cartoons by category. A toggle picks the category, TryCollectionList
 * builds one entry per cartoon, and the scroll rows show the entries and report a selection to
 * eventCartoonInfo. eventCartoonInfo stores the index and category and sets the title and
 * description keys. The show button plays the stored selection on a child replay cartoon, and a
 * coroutine releases and hides it when playback ends; closing does the same for any replay cartoon
 * still present.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class SubwindowCartoonRepeat : SubWindow {
    public ToggleGroupUI ToggleGroup;
    public ScrollContent_CartoonRepeatListItem scrollContent;

    /// <summary>
    /// Counts set in the inspector for the categories whose entries are not scenario rows; each
    /// count becomes that many null entries.
    /// </summary>
    [System.Serializable]
    public struct CartoonCount
    {
        public int NewCharUpdateCartoon;
        public int TutorialCartoon;
        public int PrologueCartoon;
    }
    public CartoonCount cartoonCount;

    /// <summary>
    /// Title and description of the selected cartoon; eventCartoonInfo changes them only when both
    /// are set.
    /// </summary>
    [System.Serializable]
    public struct CartoonExplation
    {
        public LocalizeString TitleString;
        public LocalizeString DescString;
    }
    public CartoonExplation cartoonExplation;

    private CartoonRepeatType _cartoonType;
    /// <summary>
    /// Selected row index; it picks the scene, the text keys and the highlighted row.
    /// </summary>
    private int _scnarioindex;

    private List<GDS_ClientDefine.GDS_Scenario> _cartoonInfoList = new List<GDS_ClientDefine.GDS_Scenario>();

    private List<GDS_ClientDefine.GDS_Map> _cartoonTempMap = new List<GDS_ClientDefine.GDS_Map>();
    /// <summary>
    /// Category passed with the last selection, which PlayCartoon uses when the show button is
    /// pressed.
    /// </summary>
    private CartoonRepeatType _selectcartoonType;
    private GDS_ClientDefine.GDS_Map mapScript;

    protected override void InitWindow() {
    }

    /// <summary>
    /// Opening lists category 0 and selects its first entry before the toggle group is set to index
    /// 0.
    /// </summary>
    protected override IEnumerator OnProcess_Open() {
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        if (null != scrollContent) {
            scrollContent.eventItemUpdate = OnScrollUpdateCartoonListItem;
        }

        TryCollectionList(0);

        if (null != ToggleGroup)
        {
            ToggleGroup.SetDefaultToggleIndex(0);
            ToggleGroup.SetToggleOn(0);
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        // Passing true includes inactive children, so the replay cartoon is found even when
        // hidden.
        CartoonComponent cartoon = GetComponentInChildren<CartoonComponent_Replay>(true);
        if (null != cartoon)
        {
            cartoon.Release();
            UIMgr.SetActive(cartoon, false);
        }
        yield return null;
    }

    protected override SubWindowType GetWindowType() {
        return SubWindowType.cartoonRepeat;
    }

    public void OnClick_CartoonShow()
    {
        PlayCartoon(_selectcartoonType);
    }

    #region Methods

    #region 리스트 관련

    private void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        //해당 팝업에서 눌림 toggle 그룹이 아니면 return
        if(_groupUI != ToggleGroup)
            return;

        TryCollectionList(_cur_index);
    }

    /// <summary>
    /// The toggle index is the category's value. Without scroll content nothing changes. Otherwise
    /// the selection resets to index 0 of the new category, even for an empty list, and the first
    /// row is selected only when one exists.
    /// </summary>
    private void TryCollectionList(int _group_id) {
        if (null != scrollContent) {
            _cartoonType = (CartoonRepeatType)_group_id;
            _cartoonInfoList = getCollectionCartoonList((CartoonRepeatType)_group_id);
            int _count = _cartoonInfoList != null ? _cartoonInfoList.Count : 0;
            scrollContent.TryListUpdate(_count);

            if(_count > 0)
                scrollContent.SelectedItemIndex(0);

            eventCartoonInfo(0, (CartoonRepeatType)_group_id);
        }
    }

    private void OnScrollUpdateCartoonListItem(int _item_index, CartoonRepeatListItem _instance) {
        if (_cartoonInfoList == null || _cartoonInfoList.Count <= 0) {
            return;
        }

        if (0 <= _item_index && _item_index < _cartoonInfoList.Count) {
            int tempidx = _item_index;
            // The category of the list being shown (set when the list is rebuilt).
            CartoonRepeatType type = _cartoonType;
            // In the tutorial list, row 0 is initialized as Tutorial and every later row as
            // Prologue.
            if (type == CartoonRepeatType.Tutorial && tempidx >= 1)
            {
                type = CartoonRepeatType.Prologue;
            }

            GDS_ClientDefine.GDS_Scenario _script = _cartoonInfoList[tempidx];
            _instance.Init(tempidx, _script, type, eventCartoonInfo);

            // Only the row matching the stored index is highlighted.
            bool isSelected = (_scnarioindex == _item_index);
            _instance.SetSelectItem(isSelected);
        }
    }

    #endregion

    /// <summary>
    /// One entry per cartoon of the category: for scenario cartoons the scenarios of the first
    /// difficulty in id order, for the others cartoonCount empty entries.
    /// </summary>
    private List<GDS_ClientDefine.GDS_Scenario> getCollectionCartoonList(CartoonRepeatType _type) {
        List<GDS_ClientDefine.GDS_Scenario> list = new List<GDS_ClientDefine.GDS_Scenario>();
        int count = 0;
        switch (_type) {
            case CartoonRepeatType.CharUpdate:  count = cartoonCount.NewCharUpdateCartoon;  break;
            case CartoonRepeatType.Tutorial:    count = cartoonCount.TutorialCartoon;       break;
            case CartoonRepeatType.Prologue:    count = cartoonCount.PrologueCartoon;       break;
            case CartoonRepeatType.Scnario:
                foreach (GDS_ClientDefine.GDS_Scenario scenario in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ScenarioMgr>().DataList.Values) {
                    if (GDE_DifficultyType.Normal == scenario.DifficultyType)
                        list.Add(scenario);
                }
                // Sorting makes the row index follow scenario ID order, which the scene name and
                // the text keys are built from.
                list.Sort((_a, _b) => _a.ID.CompareTo(_b.ID));
                break;
        }

        // For Scnario the count stays 0; a category with no case, such as Scnario2, gives an empty
        // list.
        for (int i = 0; i < count; ++i)
            list.Add(null);

        return list;
    }

    /// <summary>
    /// Plays the selected cartoon of the category on the window's replay cartoon: the bundle scene
    /// "Charupdate n", "Tutorial n", "Prologue" or "Cartoon n".
    /// </summary>
    private void PlayCartoon(CartoonRepeatType _type) {
        // For example, CharUpdate index 0 gives "Charupdate1", Tutorial index 1 gives "Tutorial2"
        // and Scnario index 3 gives "Cartoon3". Prologue ignores the index, and any other category
        // leaves the name null and plays nothing.
        string scene_name = null;
        switch (_type) {
            case CartoonRepeatType.CharUpdate:  scene_name = "Charupdate" + (_scnarioindex + 1);  break;
            case CartoonRepeatType.Tutorial:    scene_name = "Tutorial" + (_scnarioindex + 1);    break;
            case CartoonRepeatType.Prologue:    scene_name = "Prologue";                          break;
            case CartoonRepeatType.Scnario:     scene_name = "Cartoon" + _scnarioindex;           break;
        }

        CartoonComponent cartoon = GetComponentInChildren<CartoonComponent_Replay>(true);
        if (null == cartoon || null == scene_name)
            return;

        // The object is turned on before Initialize and Show, and the coroutine started after Show
        // waits for the end.
        cartoon.gameObject.SetActive(true);
        cartoon.Initialize(CartoonResourceType.AssetBundle, true);
        cartoon.Show(scene_name);
        StartCoroutine(OnProcess_WaitCartoonEnd(cartoon));
    }

    /// <summary>
    /// The show's end gives Back to the window again (Initialize pushed the cartoon's handler) and
    /// hides the cartoon.
    /// </summary>
    private IEnumerator OnProcess_WaitCartoonEnd(CartoonComponent _cartoon) {
        // Polls isPlaying once a frame.
        while (_cartoon.isPlaying)
            yield return null;

        _cartoon.Release();
        UIMgr.SetActive(_cartoon, false);
    }

    #region UI에 컬렉션 정보 출력

    /// <summary>
    /// Keys by category: CharUpdate index 0 gives ca_charupdate_title_1 and ca_charupdate_1_desc,
    /// and Scnario index 0 gives ui_cartoon_1 and ui_cartoon_1_desc. Prologue uses the index
    /// without adding 1, Tutorial has fixed keys, and a category with no case sets both texts to
    /// empty keys.
    /// </summary>
    private void eventCartoonInfo(int _index, CartoonRepeatType repeatType) {
        _scnarioindex = _index;
        _selectcartoonType = repeatType;
        if (null != cartoonExplation.TitleString && null != cartoonExplation.DescString) {
            string title = string.Empty;
            string desc = string.Empty;
            switch (repeatType)
            {
                case CartoonRepeatType.CharUpdate:
                    title = string.Format("ca_charupdate_title_{0}", _scnarioindex + 1);
                    desc = string.Format("ca_charupdate_{0}_desc", _scnarioindex + 1);
                    break;
                case CartoonRepeatType.Tutorial:
                    title = string.Format("msgbox_tutorial_process");
                    desc = string.Format("ui_cartoon_tutorial");
                    break;
                case CartoonRepeatType.Prologue:
                    title = string.Format("ui_cartoon_prologue_{0}", _scnarioindex);
                    desc = string.Format("ui_cartoon_prologue_{0}_desc", _scnarioindex);
                    break;
                case CartoonRepeatType.Scnario:
                    title = string.Format("ui_cartoon_{0}", _scnarioindex + 1);
                    desc = string.Format("ui_cartoon_{0}_desc", _scnarioindex + 1);
                    break;
                case CartoonRepeatType.Scnario2:
                    title = string.Format("cartoon_8_title_{0}", _scnarioindex + 1);
                    desc = string.Format("cartoon_8_desc_{0}", _scnarioindex + 1);
                    break;
            }
            cartoonExplation.TitleString.SetLocaleKey(title);
            cartoonExplation.DescString.SetLocaleKey(desc);
        }
        // Asks the scroll content to update its rows, which moves the highlight through
        // OnScrollUpdateCartoonListItem.
        scrollContent.TryListUpdate();
    }
    #endregion

    #endregion
}
