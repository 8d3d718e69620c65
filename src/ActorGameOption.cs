/*
 * Mirrors the combat display options between six toggles and DataStorage.Option_Game. Enabling the
 * component loads the saved values into the toggles. Disabling it writes them back, fires the
 * static third-tone event with the value just saved, and applies the HP bar choice to actors
 * already in the current battle stage. Nothing is saved while the panel stays open.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ActorGameOption : MonoBehaviour
{
    [System.Serializable]
    public struct CombatOptionToggle
    {
        /// <summary>
        /// This toggle is inverted: it is on when the stored HP bar timer is off, so on means the
        /// bars stay visible.
        /// </summary>
        public Toggle ToggleHpBar;
        public Toggle ToggleCombatText;
        public Toggle ToggleSkillIcon;
        public Toggle ToggleSkillName;
        public Toggle ToggleThirdTone;
        public Toggle ToggleDirection;

        public void LoadCombatGameOption()
        {
            ToggleHpBar.isOn = !DataStorage.Option_Game.LoadHPBarTimer();
            ToggleCombatText.isOn = DataStorage.Option_Game.LoadCombatText();
            ToggleSkillIcon.isOn = DataStorage.Option_Game.LoadCombatSkillEffectIcon();
            ToggleSkillName.isOn = DataStorage.Option_Game.LoadSkillName();
            ToggleThirdTone.isOn = DataStorage.Option_Game.LoadSkillThirdTone();
            ToggleDirection.isOn = DataStorage.Option_Game.LoadSkillDirection();
        }

        public void SaveCombatGameOption()
        {
            // Negated again on save to match the inverted load, so a toggle left on stores false
            // for the timer.
            DataStorage.Option_Game.SaveHPBarTimer(!ToggleHpBar.isOn);
            DataStorage.Option_Game.SaveCombatText(ToggleCombatText.isOn);
            DataStorage.Option_Game.SaveCombatSkillEffectIcon(ToggleSkillIcon.isOn);
            DataStorage.Option_Game.SaveSkillName(ToggleSkillName.isOn);
            DataStorage.Option_Game.SaveSkillThirdTone(ToggleThirdTone.isOn);
            DataStorage.Option_Game.SaveSkillDirection(ToggleDirection.isOn);

            // The value is read back from storage after saving, not taken from the toggle, and the
            // event fires only when something is subscribed.
            if (null != eventChangeOnThridThon)
                eventChangeOnThridThon(DataStorage.Option_Game.LoadSkillThirdTone());
        }
    }

    public CombatOptionToggle _combatOptionToggle;
    public static event System.Action<bool> eventChangeOnThridThon;
    void OnEnable()
    {
        _combatOptionToggle.LoadCombatGameOption();
    }

    void OnDisable()
    {
        _combatOptionToggle.SaveCombatGameOption();
        // Runs after the save so it reads the value just stored.
        ActorHpBarChange();
    }

    /// <summary>
    /// The HP bars of the running battle follow the saved option at once: shown unless the bar is
    /// set to show only for a while after a change.
    /// </summary>
    void ActorHpBarChange()
    {
        BattleStage stage = BattleMgr.instance.GetCurrentStage();
        if (null == stage)
            return;

        bool visible = !DataStorage.Option_Game.LoadHPBarTimer();
        // Only the Player and Enemy lists are touched. A null list counts as empty, and null
        // actors or bars are skipped.
        foreach (ActorType type in new ActorType[] { ActorType.Player, ActorType.Enemy })
        {
            System.Collections.Generic.List<Actor> actors = stage.GetActorList(type);
            for (int i = 0, count = (null != actors) ? actors.Count : 0; i < count; ++i)
            {
                if (null != actors[i] && null != actors[i].hpBarUI)
                    actors[i].hpBarUI.SetVisible(visible);
            }
        }
    }
}
