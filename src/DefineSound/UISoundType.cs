/*
 * Numbers the UI sound effects inside the DefineSound.UI namespace. Entries are grouped by
 * feature: buttons, rune enchanting, rewards, summoning, boss sequences, exploration, alchemy and
 * roulette.
 */
namespace DefineSound
{
    namespace UI
    {
        public enum UISoundType
        {
            /// <summary>
            /// None is -1, so it sits below every real sound; Btn_Normal is pinned at 0 and each
            /// later entry counts up by one.
            /// </summary>
            None = -1,

            Btn_Normal = 0,
            Btn_Back,
            Btn_Sell,
            Btn_Skill_LevelUp,
            Btn_Start_Battle,

            Rune_Enchant_Fail,
            Rune_Enchant_Success,
            Rune_Enchant_Process,

            Btn_Tab,

            Friend_Point,
            Growup_Effect,

            LevelUP,
            Reward_Star,

            Summon_Normal,
            Summon_Success,

            Reward_Box_Open,
            Reward_Popup,
            Reward_Actor,

            Sequence_fantaras_1,
            Sequence_fantaras_2,
            Sequence_fantaras_3,
            Sequence_haboc_1,
            Sequence_haboc_2,
            Sequence_haboc_3,
            Sequence_kraken_1,
            Sequence_kraken_2,
            Sequence_numero_1,
            Sequence_numero_2,
            Sequence_numero_3,

            Rune_Equip,

            Awake_Success,

            Energy_Touch,
            Energy_Drain,

            Exploration_Complete,
            Exploration_Fail,
            Exploration_Start,

            Alchemy_Combine_progress,
            Alchemy_Combine_Success,

            Roulette_Start,
            Roulette_End,

            /// <summary>
            /// These follow Roulette_End rather than the other sequence sounds, so they take the
            /// next implicit values: counting from Btn_Normal = 0 gives Sequence_phaethon 40 and
            /// Sequence_drake 41.
            /// </summary>
            Sequence_phaethon,
            Sequence_drake,

            /// <summary>
            /// MsgBox_Error is pinned at 100, so it keeps that value when sounds are inserted above
            /// it, as long as the implicit numbers stay below 100.
            /// </summary>
            MsgBox_Error = 100,
        }
    }
}
