using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class DungeonDropItem_AccessoryType : MonoBehaviour {
    public UIAssetIcon accessoryImage;
    public LocalizeString runeNameText;
    public LocalizeString optionText1;
    public LocalizeString optionText2;
    public LocalizeString optionText3;
    public GradeMinMax gradeMinMax;
    public AlignUI_List alignList;
    private DungeonDropInfo _dropInfo;

    /// <summary>
    /// Runs Init again on each enable, a moment later, so the layout aligns after the object
    /// becomes active.
    /// </summary>
    private void OnEnable() {
        StartCoroutine(OnProcess_TryAlign());
    }

    IEnumerator OnProcess_TryAlign() {
        // A short wait so the row finishes activating before the layout is built.
        yield return new WaitForSeconds(0.01f);
        Init(_dropInfo);
    }

    private void AddAlignList(RectTransform _rectTransform) {
        if (null != alignList) {
            alignList.AddAlignList(_rectTransform);
        }
    }
}
