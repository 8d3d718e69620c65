using UnityEngine;

/// <summary>
/// Pairs an arena grade display with its localized caption for one direction of change.
/// </summary>
public class ArenaGradeEffect : MonoBehaviour
{
    public ArenaGradeUI arenaGrade;
    public LocalizeString gradeText;
}
