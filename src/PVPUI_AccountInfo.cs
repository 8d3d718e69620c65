/*
 * Shows an arena opponent's level, nickname, score and rank. The two Init overloads read either a
 * battle record's enemy fields or a match list entry's fields into the same setters. Null data
 * leaves the display as it was, and each setter skips a widget that is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class PVPUI_AccountInfo : MonoBehaviour
{
    public Text levelText;
    public Text nickNameText;
    public Text scoreText;
    public ArenaGradeUI gradeUI;
    public LocalizeString gradeText;

    public void Init(ArenaRecordListData _data)
    {
        if (_data != null)
        {
            SetLevel(_data.enemyLevel);
            SetNickName(_data.enemyNickName);
            SetScore(_data.enemyScore);
            SetGrade(_data.enemyGrade);
        }
    }

    public void Init(ArenaMatchListData _data)
    {
        if (_data != null)
        {
            SetLevel(_data.level);
            SetNickName(_data.nickName);
            SetScore(_data.score);
            SetGrade(_data.grade);
        }
    }

    void SetLevel(int _level) {
        if (null != levelText) {
            levelText.text = _level.ToString();
        }
    }

    void SetNickName(string _nick_name) {
        if (null != nickNameText) {
            nickNameText.text = _nick_name;
        }
    }

    void SetScore(int _score) {
        if (null != scoreText) {
            scoreText.text = _score.ToString();
        }
    }

    /// <summary>
    /// 계급 마크와 계급 이름.
    /// </summary>
    void SetGrade(int _grade) {
        if (null != gradeUI) {
            gradeUI.SetGrade(_grade);
        }

        // The rank name comes from the arena grade sheet; with no row for the grade, the previous
        // name stays.
        GDS_ClientDefine.GDS_ArenaGrade script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaGrade>(_grade);
        if (null != gradeText && null != script) {
            gradeText.SetLocaleKey(script.InName);
        }
    }
}
