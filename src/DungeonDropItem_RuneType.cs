using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class DungeonDropItem_RuneType : MonoBehaviour {
    public UIAssetIcon runeImage;
    public LocalizeString runeNameText;
    public LocalizeString optionText1;
    public LocalizeString optionText2;
    public GradeMinMax gradeMinMax;
    public AlignUI_List alignList;
    private DungeonDropInfo _dropInfo;

    /// <summary>
    /// Runs Init again on each enable, a moment later, so the option rows align after the object is
    /// active.
    /// </summary>
    private void OnEnable() {
        StartCoroutine(OnProcess_TryAlign());
    }

    IEnumerator OnProcess_TryAlign() {
        // A short wait so activation completes before the layout is rebuilt.
        yield return new WaitForSeconds(0.01f);
        Init(_dropInfo);
    }

    private void AddAlignList(RectTransform _rectTransform) {
        if (null != alignList) {
            alignList.AddAlignList(_rectTransform);
        }
    }
}
