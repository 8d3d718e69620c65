/*
 * Steps through rune sets in the order of the rune list, pushes the chosen set into the rune info
 * panel, and slides itself in and out with a TweenPosition. The set-ID list is taken from
 * DictionaryRuneList on each enable and on each RuneSetInit. RuneSetCardIndex tracks the position
 * in that list so the arrow buttons wrap around at both ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GDS_ClientDefine;

public partial class DictionaryRuneSetInfo : MonoBehaviour
{
    public DictionaryRuneList runeListUI;
    public DictionaryRuneInfo runeInfoUI;

    private int RuneSetCount;
    private int RuneSetCardIndex = 0;
    private List<int> _RuneSetList = new List<int>();

    #region Animation

    public AnimationCurve aniCloseCurve;
    public AnimationCurve aniOpenCurve;

    private TweenPosition _Tw_Position;

    void Awake()
    {
        _Tw_Position = GetComponent<TweenPosition>();
    }

    public void Open()
    {
        // At (-190, -35), the spot Close sets, Open does nothing. Anywhere else, the panel jumps
        // to (0, -35) and plays the open curve.
        if (transform.localPosition != new Vector3(-190, -35))
        {
            transform.localPosition = new Vector3(0, -35);
            _Tw_Position.animationCurve = aniOpenCurve;
            _Tw_Position.ResetToBeginning();
            _Tw_Position.enabled = true;
        }
    }

    public void Close()
    {
        transform.localPosition = new Vector3(-190, -35);
        _Tw_Position.animationCurve = aniCloseCurve;
        _Tw_Position.ResetToBeginning();
        _Tw_Position.enabled = true;
    }

    public void CloseRuneSet()
    {
        transform.localPosition = new Vector3(0, -35);
    }
    #endregion

    void OnEnable()
    {
        InitRuneSetIndex();
    }

    public void OnClick_UpSetIndex()
    {
        RuneSetCardIndex++;
        // With 3 sets, up from index 2 wraps to 0, and down from 0 wraps to 2.
        if (RuneSetCount - 1 < RuneSetCardIndex)
        {
            RuneSetCardIndex = 0;
        }

        RuneSetInit(_RuneSetList[RuneSetCardIndex]);
    }

    public void OnClick_DownIndex()
    {
        RuneSetCardIndex--;
        if (RuneSetCardIndex < 0)
        {
            RuneSetCardIndex = RuneSetCount - 1;
        }

        RuneSetInit(_RuneSetList[RuneSetCardIndex]);
    }

    /// <summary>
    /// The sets in the order the rune list shows them.
    /// </summary>
    void InitRuneSetIndex()
    {
        // Shares the rune list's own List instance, so it follows that list's rebuilds. Without a
        // rune list, it is empty.
        _RuneSetList = (null != runeListUI) ? runeListUI.RuneSetList : new List<int>();
        RuneSetCount = _RuneSetList.Count;

        // An index that a shorter list leaves out of range is reset to 0.
        if (RuneSetCardIndex < 0 || RuneSetCount <= RuneSetCardIndex)
            RuneSetCardIndex = 0;
    }

    /// <summary>
    /// Shows one rune set: its card index follows and the info panel takes the set's runes.
    /// </summary>
    public void RuneSetInit(int _rune_set_id)
    {
        InitRuneSetIndex();

        int index = _RuneSetList.IndexOf(_rune_set_id);
        // An ID that is not in the list keeps the previous index.
        if (0 <= index)
            RuneSetCardIndex = index;

        List<GDS_Rune> rune_list = null;
        if (null != runeListUI)
            runeListUI.DicRuneSetList.TryGetValue(_rune_set_id, out rune_list);

        if (null != runeInfoUI)
            runeInfoUI.SetListItemCount(GameDataSheetManager.GetData<GDS_RuneSet>(_rune_set_id), rune_list);
    }
}
