/*
 * Shows an accessory set drop: the set's icon, the names of its set-bonus skills and the grade
 * range, then lays out the filled texts through the align list. Init keeps the drop info so that
 * OnEnable can run it again 0.01 seconds later, which repeats the layout once the object is
 * active.
 */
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
    /// <summary>
    /// Last drop passed to Init, replayed by OnProcess_TryAlign.
    /// </summary>
    private DungeonDropInfo _dropInfo;

    private void OnEnable() {
        StartCoroutine(OnProcess_TryAlign());
    }

    IEnumerator OnProcess_TryAlign() {
        yield return new WaitForSeconds(0.01f);
        Init(_dropInfo);
    }

    private void AddAlignList(RectTransform _rectTransform) {
        if (null != alignList) {
            alignList.AddAlignList(_rectTransform);
        }
    }

    /// <summary>
    /// 장신구 세트의 아이콘과 2/3/4 세트 효과, 나오는 등급 범위.
    /// </summary>
    public void Init(DungeonDropInfo _drop_info) {
        _dropInfo = _drop_info;

        GDS_ClientDefine.GDS_AccessorySet script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_AccessorySet>(_drop_info.accessorySetID);
        // The list is cleared before the set lookup, so an unknown set ID leaves nothing queued
        // for alignment.
        if (null != alignList) {
            alignList.ClearAlignList();
        }
        if (null == script) {
            return;
        }

        if (null != accessoryImage) {
            // An icon path in the drop info wins over the set sheet's icon; a null or empty one
            // falls back to the sheet's.
            accessoryImage.LoadImage(string.IsNullOrEmpty(_drop_info.iconPath) ? script.IconPath : _drop_info.iconPath);
        }
        SetSkillText(optionText1, script.Set2PassiveSkill);
        SetSkillText(optionText2, script.Set3PassiveSkill);
        SetSkillText(optionText3, script.Set4PassiveSkill);
        DungeonDropItem_RuneType.SetGrade(gradeMinMax, _drop_info);

        if (null != alignList) {
            alignList.Align();
        }
    }

    /// <summary>
    /// A text gets its key and joins the align list only if it exists and its skill ID has a sheet
    /// row, so Align places just those texts.
    /// </summary>
    void SetSkillText(LocalizeString _text, int _skill_id) {
        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id);
        if (null != _text && null != skill) {
            _text.SetLocaleKey(skill.InName);
            AddAlignList(_text.transform as RectTransform);
        }
    }
}
