using UnityEngine;

/// <summary>
/// Pairs an arena grade display with its localized caption for one direction of change.
/// </summary>
public class ArenaGradeEffect : MonoBehaviour
{
    public ArenaGradeUI arenaGrade;
    public LocalizeString gradeText;

    /// <summary>
    /// 계급 변화 연출: 지금 아레나 계급과 그 문구.
    /// </summary>
    public void Init(string _text_key)
    {
        BattleHandle_Arena handle = (BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena);
        if (null != arenaGrade)
            arenaGrade.SetGrade(handle.curGrade, handle.curScore);
        if (null != gradeText)
            gradeText.SetLocaleKey(_text_key);
    }
}
