/*
 * Set panel of the accessory dictionary that steps through accessory sets in the order
 * DictionaryAccessoryList shows them. Its arrow buttons wrap a card index over that list's set
 * ids. For each set, it hands the set's sheet row and accessories to DictionaryAccessoryInfo. Open
 * and Close slide it with a TweenPosition between two fixed local positions.
 */
using System.Collections.Generic;

using UnityEngine;

using GDS_ClientDefine;

public partial class DictionaryAccessorySetInfo : MonoBehaviour
{
    public DictionaryAccessoryList accessoryListUI;
    public DictionaryAccessoryInfo accessoryInfoUI;
    int AccessorySetCount;
    int AccessorySetCardIndex = 0;
    public AnimationCurve aniCloseCurve;
    public AnimationCurve aniOpenCurve;
    private TweenPosition _Tw_Position;
    private List<int> _AccessorySetList = new List<int>();

    void Awake()
    {
        _Tw_Position = GetComponent<TweenPosition>();
    }

    public void Open()
    {
        // A panel sitting at (-190, -35), where Close leaves it, is left alone. From any other
        // position, Open jumps to (0, -35) and plays the open curve.
        if (transform.localPosition != new Vector3(-190, -35))
        {
            transform.localPosition = new Vector3(0.0f, -35);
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
        // Resets only the position, with no tween.
        transform.localPosition = new Vector3(0.0f, -35);
    }

    void OnEnable()
    {
        // Takes the list's current set order each time the panel is enabled.
        InitAccessorySetIndex();
    }

    public void OnClick_UpSetIndex()
    {
        AccessorySetCardIndex++;

        // With 5 sets, going up from index 4 gives 5, which wraps to 0.
        if (AccessorySetCount - 1 < AccessorySetCardIndex)
        {
            AccessorySetCardIndex = 0;
        }

        AccessorySetInit(_AccessorySetList[AccessorySetCardIndex]);
    }

    public void OnClick_DownIndex()
    {
        AccessorySetCardIndex--;

        if (0 > AccessorySetCardIndex)
        {
            // Going down from index 0 wraps to the last set.
            AccessorySetCardIndex = AccessorySetCount - 1;
        }

        AccessorySetInit(_AccessorySetList[AccessorySetCardIndex]);
    }

    /// <summary>
    /// The sets in the order the accessory list shows them.
    /// </summary>
    void InitAccessorySetIndex()
    {
        // This holds the list's own List object, so later ListupHasList calls show through here.
        _AccessorySetList = (null != accessoryListUI) ? accessoryListUI.AccessorySetList : new List<int>();
        AccessorySetCount = _AccessorySetList.Count;

        // The current index is kept while it is still in range; otherwise it resets to 0.
        if (AccessorySetCardIndex < 0 || AccessorySetCount <= AccessorySetCardIndex)
            AccessorySetCardIndex = 0;
    }

    /// <summary>
    /// Shows one accessory set: its card index follows and the info panel takes the set's
    /// accessories.
    /// </summary>
    public void AccessorySetInit(int _accessory_set_id)
    {
        InitAccessorySetIndex();

        int index = _AccessorySetList.IndexOf(_accessory_set_id);
        // A set id that is not in the list leaves the card index unchanged.
        if (0 <= index)
            AccessorySetCardIndex = index;

        List<GDS_Accessory> accessory_list = null;
        if (null != accessoryListUI)
            accessoryListUI.DicAccessorySetList.TryGetValue(_accessory_set_id, out accessory_list);

        if (null != accessoryInfoUI)
            accessoryInfoUI.SetListItemCount(GameDataSheetManager.GetData<GDS_AccessorySet>(_accessory_set_id), accessory_list);
    }
}
