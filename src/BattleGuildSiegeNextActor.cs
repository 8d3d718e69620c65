/*
 * Displays the next player hero queued for a guild siege battle. A player-side next-actor change
 * calls ReflashNextActor, which takes the next summon from the guild siege battle handle. It then
 * looks the actor up in the data sheet and shows its icon, grade, class, level and name; if there
 * is no actor or no sheet entry, Unload resets every part and hides the grade and class widgets.
 */
using UnityEngine;

/// <summary>
/// 길드 공성전 다음 배틀 액터 표시
/// </summary>
public partial class BattleGuildSiegeNextActor : MonoBehaviour
{
    public UnityEngine.UI.Image actor_icon; // 액터 표식
    public ActorGradeUI gradeUI;            // grade info
    public ActorClassUI classUI;            // 종족 표식
    public UnityEngine.UI.Text actor_name;  // 액터 이름
    public UnityEngine.UI.Text actor_level; // 액터 레벨

    /// <summary>
    /// Most recent next-actor data, overwritten on each refresh.
    /// </summary>
    BattleActorData next_actor_data;

    void OnChangedNextBattleActorData(ActorType _actor_type, int _slot_index, BattleActorData _summon_actor, ActorFlag _flag)
    {
        // Only player-side changes refresh the display.
        if (ActorType.Player == _actor_type)
        {
            ReflashNextActor();
        }
    }

    void Unload()
    {
        UnloadIcon();
        ResetGrade();
        ResetClass();
        // Level 0 makes SetLevel write empty text.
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
            // Levels of 0 or less appear as empty text.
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

    /// <summary>
    /// 다음에 나올 영웅(살아 있는 교체 영웅 중 첫째)을 보인다. 없으면 비운다.
    /// </summary>
    void ReflashNextActor()
    {
        BattleHandle_GuildSiege handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_GuildSiege>();
        // With no guild siege handle an empty actor data stands in, so the lookup below is skipped
        // unless actorID is positive.
        next_actor_data = (null != handle) ? handle.GetNextSummonActor() : new BattleActorData();

        GDS_ClientDefine.GDS_Actor script = (0 < next_actor_data.actorID) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(next_actor_data.actorID) : null;
        if (null == script)
        {
            // A missing sheet entry also clears the display, not just a missing actor.
            Unload();
            return;
        }

        if (null != actor_icon)
            actor_icon.sprite = Resources.Load<Sprite>(script.IconPath);
        SetGrade(script.Grade, next_actor_data.awakeLevel);
        SetClass(script.ClassType, script.ElementType);
        SetLevel(next_actor_data.actorLevel);
        SetName(LocalizeMgr.GetLocalizeString(script.InName));
    }

    void UnloadIcon()
    {
        if (null != actor_icon)
            actor_icon.sprite = null;
    }
}
