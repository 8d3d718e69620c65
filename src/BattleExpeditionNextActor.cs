using UnityEngine;

/// <summary>
/// 원정전 나올 다음 기사 표식
/// </summary>
public partial class BattleExpeditionNextActor : MonoBehaviour
{
    public UnityEngine.UI.Image actor_icon;
    public ActorGradeUI gradeUI;
    public ActorClassUI classUI;
    public UnityEngine.UI.Text actor_name;
    public UnityEngine.UI.Text actor_level;

    BattleActorData next_actor_data;

    void OnChangedNextBattleActorData(ActorType _actor_type, int _slot_index, BattleActorData _summon_actor, ActorFlag _flag)
    {
        if (ActorType.Player == _actor_type)
        {
            // Only player-side changes refresh the preview.
            ReflashNextActor();
        }
    }

    /// <summary>
    /// Clears every part of the preview; a level of 0 shows empty text.
    /// </summary>
    void Unload()
    {
        UnloadIcon();
        ResetGrade();
        ResetClass();
        SetLevel(0);
        SetName(string.Empty);
    }

    void SetGrade(int grade, int awake_level)
    {
        if (null != gradeUI)
        {
            gradeUI.SetGrade(grade, awake_level, false);
            gradeUI.gameObject.SetActive(true);
        }
    }

    void ResetGrade()
    {
        if (null != gradeUI)
        {
            gradeUI.Reset();
            gradeUI.gameObject.SetActive(false);
        }
    }

    void SetClass(GDE_ActorClass actor_class, GDE_ActorElement actor_element)
    {
        if (null != classUI)
        {
            classUI.SetClassImage(actor_class, actor_element);
            classUI.gameObject.SetActive(true);
        }
    }

    void ResetClass()
    {
        if (null != classUI)
        {
            classUI.UnloadClassImage();
            classUI.gameObject.SetActive(false);
        }
    }

    void SetLevel(int level)
    {
        if (null != actor_level)
        {
            // Levels of zero or below show nothing.
            actor_level.text = (level <= 0) ? string.Empty : level.ToString();
        }
    }

    void SetName(string actorName)
    {
        if (null != actor_name)
        {
            actor_name.text = actorName;
        }
    }
}
