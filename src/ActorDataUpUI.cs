/*
 * Fills a before-and-after panel for a hero whose level went up: its card, grade, old and new
 * level, old and new combat power, and one preview row per AbilityPreviewUI. The before values
 * come from the HeroBeforInfo the caller builds, and the after values come from the ActorData
 * itself. Each linked element is optional and is skipped when null.
 */
using UnityEngine;


public class ActorDataUpUI : MonoBehaviour
{
    public ActorCardSlotUI      actorCardSlot;
    public ActorGradeUI         gradeUI;
    public LocalizeString       curLevelText;
    public LocalizeString       nextLevelText;
    public LocalizeString       curCombatText;
    public LocalizeString       nextCombatText;
    public AbilityPreviewUI[]   abilityPreviewArray;

    public void Init(ActorData _actor_data, HeroBeforInfo _befor_info)
    {
        // A null hero leaves every element as it was.
        if (null == _actor_data)
        {
            return;
        }

        if (null != actorCardSlot)
        {
            actorCardSlot.Init(_actor_data, false, false, 0.0f);
        }

        if (null != gradeUI)
        {
            gradeUI.SetGrade(_actor_data.actorGrade, _actor_data.awakenLevel, false);
        }

        if (null != curLevelText)
        {
            curLevelText.SetLocaleKey(_befor_info.beforLevel.ToString(), new string[0]);
        }

        if (null != nextLevelText)
        {
            nextLevelText.SetLocaleKey(_actor_data.actorLevel.ToString(), new string[0]);
        }

        if (null != curCombatText)
        {
            curCombatText.SetLocaleKey(_befor_info.beforCombat.ToString(), new string[0]);
        }

        if (null != nextCombatText)
        {
            nextCombatText.SetLocaleKey(_actor_data.combatPower.ToString(), new string[0]);
        }

        InitAbilityPreviewGroup(_actor_data, _befor_info);
    }

    private void InitAbilityPreviewGroup(ActorData _actor_data, HeroBeforInfo _befor_info)
    {
        if (null == _actor_data)
        {
            return;
        }

        // The simulator is set up once with the hero's transcendence, awakening slots and equipped
        // runes, and only its Level changes between reads. For a before level of 29 and a current
        // level of 30, each row gets the ability at 29 and at 30.
        if (LobbyActorSimulator.Begin(_actor_data.actorScript, _actor_data.actorLevel, _actor_data.transLevel, _actor_data.transCount, _actor_data.awakeInven.awakeSlots, _actor_data.RuneInven.EquipSlots, null))
        {
            int maxCount = abilityPreviewArray.Length;
            for (int i = 0; i < maxCount; i++)
            {
                if (null == abilityPreviewArray[i])
                {
                    continue;
                }

                LobbyActorSimulator.Level = _befor_info.beforLevel;
                float beforValue = LobbyActorSimulator.GetPrevAbility(abilityPreviewArray[i].prevAbilType);

                LobbyActorSimulator.Level = _actor_data.actorLevel;
                float nextValue = LobbyActorSimulator.GetPrevAbility(abilityPreviewArray[i].prevAbilType);

                abilityPreviewArray[i].SetAbility(beforValue, nextValue);
            }
        }
        // End runs whether or not Begin succeeded.
        LobbyActorSimulator.End();
    }
}
