using UnityEngine;

/// <summary>
/// Pairs an arena grade display with its localized caption for one direction of change.
/// </summary>
public class ArenaGradeEffect : MonoBehaviour
{
    public ArenaGradeUI arenaGrade;
    public LocalizeString gradeText;

    /// <summary>
    /// 계급 변화 연출: 방금 싸운 아레나의 지금 계급과 그 문구 (마이너, 팀, 월드 팀 아레나 결과도 이 창을 연다).
    /// </summary>
    public void Init(string _text_key)
    {
        object current = UIMgr.Instance.battleHandle;
        BattleHandle_Arena handle = (BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena);
        if (null != arenaGrade)
        {
            if (current is BattleHandle_ArenaMinor minor)
                arenaGrade.SetGrade(minor.curGrade, minor.curScore);
            else if (current is BattleHandle_TeamArena team)
                arenaGrade.SetGrade(team.curGrade, team.curScore);
            else if (current is BattleHandle_WorldTeamArena world)
                arenaGrade.SetGrade(world.curGrade, world.curScore);
            else
                arenaGrade.SetGrade(handle.curGrade, handle.curScore);
        }
        if (null != gradeText)
            gradeText.SetLocaleKey(_text_key);
    }
}
