/*
 * Shows a rune set drop: the set's icon, skill names from the set's passive skills and the
 * possible grade range, laid out through the align list. Init stores the drop so OnEnable can call
 * it again after 0.01 seconds. SetGrade is also used by the accessory view.
 */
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
    /// <summary>
    /// Drop last passed to Init, replayed when the object is enabled.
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
    /// 룬 세트의 아이콘, 이름, 2/4 세트 효과, 나오는 등급 범위. 정렬 목록을 다시 만든다.
    /// </summary>
    public void Init(DungeonDropInfo _drop_info) {
        _dropInfo = _drop_info;

        GDS_ClientDefine.GDS_RuneSet script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RuneSet>(_drop_info.runeSetID);
        if (null != alignList) {
            alignList.ClearAlignList();
        }
        if (null == script) {
            return;
        }

        if (null != runeImage) {
            // A non-empty icon path in the drop overrides the set sheet's icon.
            runeImage.LoadImage(string.IsNullOrEmpty(_drop_info.iconPath) ? script.IconPath : _drop_info.iconPath);
        }
        SetSkillText(runeNameText, script.Set2PassiveSkill);
        SetSkillText(optionText1, script.Set2PassiveSkill);
        SetSkillText(optionText2, script.Set4PassiveSkill);
        SetGrade(gradeMinMax, _drop_info);

        if (null != alignList) {
            alignList.Align();
        }
    }

    /// <summary>
    /// A missing text, or a skill ID without a sheet row, is skipped and left out of the align
    /// list.
    /// </summary>
    void SetSkillText(LocalizeString _text, int _skill_id) {
        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id);
        if (null != _text && null != skill) {
            _text.SetLocaleKey(skill.InName);
            AddAlignList(_text.transform as RectTransform);
        }
    }

    /// <summary>
    /// Writes the drop's minGrade and maxGrade to the two grade widgets. A null group does nothing,
    /// and each missing widget is skipped on its own.
    /// </summary>
    public static void SetGrade(GradeMinMax _grade, DungeonDropInfo _drop_info) {
        if (null == _grade) {
            return;
        }
        if (null != _grade.minGrade) {
            _grade.minGrade.SetGrade(_drop_info.minGrade);
        }
        if (null != _grade.maxGrade) {
            _grade.maxGrade.SetGrade(_drop_info.maxGrade);
        }
    }
}
