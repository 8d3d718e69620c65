/*
 * Maps each UI sound type to the sound asset name played for it. The constructor does nothing and
 * GetName is static, so no instance is needed to look up a name.
 */
namespace DefineSound.UI
{
	public class UISound
	{
		public UISound()
		{
		}

		/// <summary>
		/// Returns the fixed asset name for the type, or string.Empty for any type without a case,
		/// for example UISoundType.None.
		/// </summary>
		public static string GetName(UISoundType _type)
		{
			switch (_type)
			{
				case UISoundType.Btn_Normal:
					return "ui_btn_normal";

				case UISoundType.Btn_Back:
					return "ui_btn_back";

				case UISoundType.Btn_Sell:
					return "ui_btn_sell";

				case UISoundType.Btn_Skill_LevelUp:
					return "ui_btn_skill_levelup";

				case UISoundType.Btn_Start_Battle:
					return "ui_btn_start_battle";

				// The rune enchant names carry a 01 suffix that the enum names lack, so an enum
				// value and its asset name cannot be derived from one another.
				case UISoundType.Rune_Enchant_Fail:
					return "ui_enchant_fail01";

				case UISoundType.Rune_Enchant_Success:
					return "ui_enchant_success01";

				case UISoundType.Rune_Enchant_Process:
					return "ui_enchant_process01";

				case UISoundType.Rune_Equip:
					return "ui_rune_equip";

				case UISoundType.Btn_Tab:
					return "ui_btn_tab";

				case UISoundType.Friend_Point:
					return "ui_friendpoint_gift";

				case UISoundType.Growup_Effect:
					return "ui_growup_effect";

				case UISoundType.LevelUP:
					return "ui_levelup_window";

				case UISoundType.Reward_Star:
					return "ui_reward_star";

				// Summon types map to spawn_ names rather than ui_ names.
				case UISoundType.Summon_Normal:
					return "spawn_normal01";

				case UISoundType.Summon_Success:
					return "spawn_success01";

				case UISoundType.Reward_Box_Open:
					return "ui_box_open";

                case UISoundType.Reward_Popup:
                    return "ui_reward_popup";

				case UISoundType.Reward_Actor:
					return "ui_reward_actor";

                case UISoundType.Awake_Success:
                    return "ui_awake_success";

                // SequenceView.SequenceBossSound picks these boss sequence types by step, so
                // renaming an asset here changes what that step plays.
                case UISoundType.Sequence_fantaras_1:
                    return "sequence_fantaras01";

                case UISoundType.Sequence_fantaras_2:
                    return "sequence_fantaras02";

                case UISoundType.Sequence_fantaras_3:
                    return "sequence_fantaras03";

                case UISoundType.Sequence_haboc_1:
                    return "sequence_haboc01";

                case UISoundType.Sequence_haboc_2:
                    return "sequence_haboc02";

                case UISoundType.Sequence_haboc_3:
                    return "sequence_haboc03";

                case UISoundType.Sequence_kraken_1:
                    return "sequence_kraken01";

                case UISoundType.Sequence_kraken_2:
                    return "sequence_kraken02";

                case UISoundType.Sequence_numero_1:
                    return "sequence_numero01";

                case UISoundType.Sequence_numero_2:
                    return "sequence_numero02";

                case UISoundType.Sequence_numero_3:
                    return "sequence_numero03";

                // Sequence_phaethon maps to sequence_sharaid01, not to a phaethon-named asset.
                case UISoundType.Sequence_phaethon:
                    return "sequence_sharaid01";

                case UISoundType.Sequence_drake:
                    return "sequence_drake01";

                case UISoundType.Energy_Touch:
                    return "ui_energy_touch";

                case UISoundType.Energy_Drain:
                    return "ui_energy_drain";

                case UISoundType.MsgBox_Error:
                    return "ui_error_msgbox";

				case UISoundType.Exploration_Complete:
					return "exploration_complete";

				case UISoundType.Exploration_Fail:
					return "exploration_fail";

				case UISoundType.Exploration_Start:
					return "exploration_start";

				case UISoundType.Alchemy_Combine_progress:
					return "ui_alchemy_combine_progress";

				case UISoundType.Alchemy_Combine_Success:
					return "ui_alchemy_combine_success";

				// Roulette types map to ui_friend_roulette_ names.
				case UISoundType.Roulette_Start:
					return "ui_friend_roulette_start";

				case UISoundType.Roulette_End:
					return "ui_friend_roulette_end";
				// Unmapped types yield an empty string rather than an exception, so adding an enum
				// value without a case here silently lands in this branch.
				default:
					return string.Empty;
			}
		}
	}
}
