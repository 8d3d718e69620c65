/*
 * Persists battle-related player choices in Unity PlayerPrefs. These are the auto-battle flag, the
 * team slot picked per map type, the last scenario played, front and rear leader-skill ids for
 * each battle mode, repeat-battle toggles per dungeon kind, and the last daily difficulty. Every
 * value is stored as an int, with bools as 1 or 0, under a fixed string key; some keys are built
 * by appending a team index, so each Save and its Load must compose identical keys. The Loads read
 * PlayerPrefs directly and fall back to 0 or false when a key is absent. Reset and Logout write
 * zeros over overlapping sets of these keys.
 */
using System;

using UnityEngine;


namespace DataStorage
{
	public static partial class Battle
	{
		/// <summary>
		/// Written as 1 or 0 by SaveAutoBattle and used as LoadAutoBattle's fallback, so a fresh
		/// install starts with auto battle off.
		/// </summary>
		public const bool Default_AutoBattle = false;

		/// <summary>
		/// Only the auto-battle flag is read here; team and leader-skill values are read when their
		/// own Load methods are called.
		/// </summary>
		public static void ApplyOption()
		{
			LoadAutoBattle();
		}

		/// <summary>
		/// Unlike Logout, this also clears auto battle and the per-map team slots. The last
		/// scenario, guild siege leader skills, arena minor defense leader skills and repeat-battle
		/// options keep their stored values.
		/// </summary>
		public static void Reset()
		{
			SaveAutoBattle(Default_AutoBattle);

			// Walks GDE_MapType values upward from Scenario while the integer value stays below
			// 19, saving team slot 0 for each. The key text comes from the enum's ToString, so a
			// value with no declared name gets a key made from its number.
			for(var i = GDE_MapType.Scenario; (int)i < 19; ++i)
			{
				SaveBattleTeamIndex(i, 0);
			}

			// Team-indexed leader skills are cleared for indices 0, 1 and 2 only; keys saved under
			// higher indices are left as they are.
			for(var i = 0; i < 3; ++i)
			{
				SaveTeamLeaderSkill(i, 0, 0);

				SaveTeamArenaTeamLeaderSkill(i, 0, 0);
				SaveTeamArenaDefenseLeaderSkill(i, 0, 0);

				SaveWorldTeamArenaLeaderSkill(i, 0, 0);
				SaveWorldTeamArenaDefenseLeaderSkill(i, 0, 0);
			}

			SaveArenaTeamLeaderSkill(0, 0);
			SaveArenaDefenseLeaderSkill(0, 0);

			SaveExpeditionLeaderSkill(0, 0);

			// Index 0 is the only team index SaveGuildRaidLeaderSkill writes for, so this call
			// does clear the guild raid pair.
			SaveGuildRaidLeaderSkill(0, 0, 0);

			SaveArenaMinorLeaderskill(0, 0);

			SaveLastDailyDiff(0);
		}

		/// <summary>
		/// Clears the same leader-skill and daily-difficulty keys as Reset, but keeps auto battle
		/// and the per-map team slots.
		/// </summary>
		public static void Logout()
		{
			for(var i = 0; i < 3; ++i)
			{
				SaveTeamLeaderSkill(i, 0, 0);

				SaveTeamArenaTeamLeaderSkill(i, 0, 0);
				SaveTeamArenaDefenseLeaderSkill(i, 0, 0);

				SaveWorldTeamArenaLeaderSkill(i, 0, 0);
				SaveWorldTeamArenaDefenseLeaderSkill(i, 0, 0);
			}

			SaveArenaTeamLeaderSkill(0, 0);
			SaveArenaDefenseLeaderSkill(0, 0);

			SaveExpeditionLeaderSkill(0, 0);

			SaveGuildRaidLeaderSkill(0, 0, 0);

			SaveArenaMinorLeaderskill(0, 0);

			SaveLastDailyDiff(0);
		}

		public static void SaveAutoBattle(bool _is_on)
		{
			PlayerPrefs.SetInt("battle_auto", (_is_on == true) ? 1 : 0);
		}
		/// <summary>
		/// Any stored value above 0 counts as on; a missing key falls back to Default_AutoBattle.
		/// </summary>
		public static bool LoadAutoBattle()
		{
			var Default = Battle.Default_AutoBattle ? 1 : 0;
			return PlayerPrefs.GetInt("battle_auto", Default) > 0;
		}

		/// <summary>
		/// The key uses the enum member name, e.g. "battle_team_Scenario", so renaming a
		/// GDE_MapType member leaves its saved slot under the old key.
		/// </summary>
		public static void SaveBattleTeamIndex(GDE_MapType _map_type, int _team_index)
		{
			PlayerPrefs.SetInt(GetBattleTeamKey(_map_type), _team_index);
		}
		private static string GetBattleTeamKey(GDE_MapType _map_type)
		{
			return "battle_team_" + _map_type.ToString();
		}

		/// <summary>
		/// The three values go under separate keys and are read back one at a time by the three
		/// Load methods below.
		/// </summary>
		public static void SaveLastPlayScenarioInfo(int _diff_type, int _scenario_id, int _map_id)
		{
			PlayerPrefs.SetInt("scenario_diff_type", _diff_type);
			PlayerPrefs.SetInt("scenario_id", _scenario_id);
			PlayerPrefs.SetInt("scenario_map_id", _map_id);
		}
		/// <summary>
		/// PlayerPrefs.GetInt without a default returns 0 when nothing was saved; the two Loads
		/// below behave the same.
		/// </summary>
		public static int LoadLastPlayScenarioID()
		{
			return PlayerPrefs.GetInt("scenario_id");
		}
		public static int LoadLastPlayScenarioMapID()
		{
			return PlayerPrefs.GetInt("scenario_map_id");
		}
		public static int LoadLastPlayScenarioDifficultyType()
		{
			return PlayerPrefs.GetInt("scenario_diff_type");
		}

		/// <summary>
		/// Front and rear share the "team_&lt;index&gt;_" prefix; e.g. index 2 writes
		/// "team_2_front" and "team_2_rear".
		/// </summary>
		public static void SaveTeamLeaderSkill(int _team_index, int _front, int _rear)
		{
			PlayerPrefs.SetInt("team_" + _team_index + "_front", _front);
			PlayerPrefs.SetInt("team_" + _team_index + "_rear", _rear);
		}
		/// <summary>
		/// A missing key gives 0 for either output, the same value Reset and Logout write.
		/// </summary>
		public static void LoadTeamLeaderSkill(int _team_index, out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("team_" + _team_index + "_front", 0);
			_rear = PlayerPrefs.GetInt("team_" + _team_index + "_rear", 0);
		}

		public static void SaveArenaTeamLeaderSkill(int _front, int _rear)
		{
			PlayerPrefs.SetInt("arena_front", _front);
			PlayerPrefs.SetInt("arena_rear", _rear);
		}
		public static void LoadArenaTeamLeaderSkill(out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("arena_front", 0);
			_rear = PlayerPrefs.GetInt("arena_rear", 0);
		}

		public static void SaveArenaDefenseLeaderSkill(int _front, int _rear)
		{
			PlayerPrefs.SetInt("arena_defense_front", _front);
			PlayerPrefs.SetInt("arena_defense_rear", _rear);
		}
		public static void LoadArenaDefenseLeaderSkill(out int _front, out int _rear)
		{
			_front	= PlayerPrefs.GetInt("arena_defense_front", 0);
			_rear	= PlayerPrefs.GetInt("arena_defense_rear", 0);
		}

		/// <summary>
		/// The "team_arena_" prefix keeps these keys apart from the plain "team_" keys, so arena
		/// teams and regular teams with the same index don't overwrite each other.
		/// </summary>
		public static void SaveTeamArenaTeamLeaderSkill(int _team_index, int _front, int _rear)
		{
			PlayerPrefs.SetInt("team_arena_" + _team_index + "_front", _front);
			PlayerPrefs.SetInt("team_arena_" + _team_index + "_rear", _rear);
		}
		/// <summary>
		/// Reads the keys SaveTeamArenaTeamLeaderSkill writes; absent keys give 0.
		/// </summary>
		public static void LoadTeamAreanTeamLeaderSkill(int _team_index, out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("team_arena_" + _team_index + "_front", 0);
			_rear = PlayerPrefs.GetInt("team_arena_" + _team_index + "_rear", 0);
		}

		/// <summary>
		/// All four values are read before any write, so no temporary key is needed. For example,
		/// src 0 = (5, 7) and dst 1 = (9, 2) end as src 0 = (9, 2) and dst 1 = (5, 7). Equal
		/// indices leave the values unchanged, and unsaved slots take part as 0 and are written
		/// back as 0. Team arena defense keys are not swapped.
		/// </summary>
		public static void SwapTeamArenaLeaderSkill(int _src_team_index, int _dst_team_index)
		{
			var SrcFrontSkill	= PlayerPrefs.GetInt("team_arena_" + _src_team_index + "_front", 0);
			var SrcRearSkill	= PlayerPrefs.GetInt("team_arena_" + _src_team_index + "_rear", 0);

			var DstFrontSkill	= PlayerPrefs.GetInt("team_arena_" + _dst_team_index + "_front", 0);
			var DstRearSkill	= PlayerPrefs.GetInt("team_arena_" + _dst_team_index + "_rear", 0);

			PlayerPrefs.SetInt("team_arena_" + _src_team_index + "_front", DstFrontSkill);
			PlayerPrefs.SetInt("team_arena_" + _src_team_index + "_rear", DstRearSkill);

			PlayerPrefs.SetInt("team_arena_" + _dst_team_index + "_front", SrcFrontSkill);
			PlayerPrefs.SetInt("team_arena_" + _dst_team_index + "_rear", SrcRearSkill);
		}

		public static void SaveTeamArenaDefenseLeaderSkill(int _team_index, int _front, int _rear)
		{
			PlayerPrefs.SetInt("team_arena_defense_" + _team_index + "_front", _front);
			PlayerPrefs.SetInt("team_arena_defense_" + _team_index + "_rear", _rear);
		}
		public static void LoadTeamArenaDefenseLeaderSkill(int _team_index, out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("team_arena_defense_" + _team_index + "_front", 0);
			_rear = PlayerPrefs.GetInt("team_arena_defense_" + _team_index + "_rear", 0);
		}

		/// <summary>
		/// Neither Reset nor Logout touches the guild siege leader-skill keys.
		/// </summary>
		public static void SaveGuildSiegeLeaderSkill(int _front, int _rear)
		{
			PlayerPrefs.SetInt("guildsiege_front", _front);
			PlayerPrefs.SetInt("guildsiege_rear", _rear);
		}
		public static void LoadGuildSiegeLeaderSkill(out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("guildsiege_front", 0);
			_rear = PlayerPrefs.GetInt("guildsiege_rear", 0);
		}

		/// <summary>
		/// The rear key has a hyphen where the front key has an underscore. Save and load must keep
		/// these exact strings, or the stored rear skill is not found.
		/// </summary>
		public static void SaveGuildSiegeDefenseLeaderSkill(int _front, int _rear)
		{
			PlayerPrefs.SetInt("guildsiege_defense_front", _front);
			PlayerPrefs.SetInt("guildsiege-defense_rear", _rear);
		}
		public static void LoadGuildSiegeDefenseLeaderSkill(out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("guildsiege_defense_front", 0);
			_rear = PlayerPrefs.GetInt("guildsiege-defense_rear", 0);
		}

		public static void SaveExpeditionLeaderSkill(int _front, int _rear)
		{
			PlayerPrefs.SetInt("expedition_front", _front);
			PlayerPrefs.SetInt("expedition_rear", _rear);
		}
		public static void LoadExpeditionLeaderSkill(out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("expedition_front", 0);
			_rear = PlayerPrefs.GetInt("expedition_rear", 0);
		}

		/// <summary>
		/// Only team index 0 is stored; any other index returns without writing. Because the keys
		/// carry no index, there is a single guild raid pair.
		/// </summary>
		public static void SaveGuildRaidLeaderSkill(int _team_index, int _front, int _rear)
		{
			if (_team_index != 0)
			{
				return;
			}
			PlayerPrefs.SetInt("guildraid_front", _front);
			PlayerPrefs.SetInt("guildraid_rear", _rear);
		}
		/// <summary>
		/// Takes no team index and returns the pair saved for index 0.
		/// </summary>
		public static void LoadGuildRaidLeaderSkill(out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("guildraid_front", 0);
			_rear = PlayerPrefs.GetInt("guildraid_rear", 0);
		}

		/// <summary>
		/// Pairs with LoadArenaMinorLeaderSkill. Reset and Logout zero these keys, but not the
		/// minor defense keys below.
		/// </summary>
		public static void SaveArenaMinorLeaderskill(int _front, int _rear)
		{
			PlayerPrefs.SetInt("arena_minor_front", _front);
			PlayerPrefs.SetInt("arena_minor_rear", _rear);
		}
		public static void LoadArenaMinorLeaderSkill(out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("arena_minor_front", 0);
			_rear = PlayerPrefs.GetInt("arena_minor_rear", 0);
		}

		public static void SaveArenaMinorDefenseLeaderSkill(int _front, int _rear)
		{
			PlayerPrefs.SetInt("arena_minor_defense_front", _front);
			PlayerPrefs.SetInt("arena_minor_defense_rear", _rear);
		}
		public static void LoadArenaMinorDefenseLeaderSkill(out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("arena_minor_defense_front", 0);
			_rear = PlayerPrefs.GetInt("arena_minor_defense_rear", 0);
		}

		/// <summary>
		/// Keyed per team index like the team arena skills; Reset and Logout clear indices 0 to 2
		/// for both the attack and the defense sets.
		/// </summary>
		public static void SaveWorldTeamArenaLeaderSkill(int _team_index, int _front, int _rear)
		{
			PlayerPrefs.SetInt("world_team_arena_" + _team_index + "_front", _front);
			PlayerPrefs.SetInt("world_team_arena_" + _team_index + "_rear", _rear);
		}
		public static void LoadWorldTeamAreanLeaderSkill(int _team_index, out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("world_team_arena_" + _team_index + "_front", 0);
			_rear = PlayerPrefs.GetInt("world_team_arena_" + _team_index + "_rear", 0);
		}

		/// <summary>
		/// Uses the same read-all-then-write exchange as SwapTeamArenaLeaderSkill, on the world
		/// team arena keys only; the world defense keys stay in place.
		/// </summary>
		public static void SwapWorldTeamArenaLeaderSkill(int _src_team_index, int _dst_team_index)
		{
			var SrcFrontSkill = PlayerPrefs.GetInt("world_team_arena_" + _src_team_index + "_front", 0);
			var SrcRearSkill = PlayerPrefs.GetInt("world_team_arena_" + _src_team_index + "_rear", 0);

			var DstFrontSkill = PlayerPrefs.GetInt("world_team_arena_" + _dst_team_index + "_front", 0);
			var DstRearSkill = PlayerPrefs.GetInt("world_team_arena_" + _dst_team_index + "_rear", 0);

			PlayerPrefs.SetInt("world_team_arena_" + _src_team_index + "_front", DstFrontSkill);
			PlayerPrefs.SetInt("world_team_arena_" + _src_team_index + "_rear", DstRearSkill);

			PlayerPrefs.SetInt("world_team_arena_" + _dst_team_index + "_front", SrcFrontSkill);
			PlayerPrefs.SetInt("world_team_arena_" + _dst_team_index + "_rear", SrcRearSkill);
		}

		public static void SaveWorldTeamArenaDefenseLeaderSkill(int _team_index, int _front, int _rear)
		{
			PlayerPrefs.SetInt("world_team_arena_defense_" + _team_index + "_front", _front);
			PlayerPrefs.SetInt("world_team_arena_defense_" + _team_index + "_rear", _rear);
		}
		public static void LoadWorldTeamArenaDefenseLeaderSkill(int _team_index, out int _front, out int _rear)
		{
			_front = PlayerPrefs.GetInt("world_team_arena_defense_" + _team_index + "_front", 0);
			_rear = PlayerPrefs.GetInt("world_team_arena_defense_" + _team_index + "_rear", 0);
		}
		
		/// <summary>
		/// Each flag is stored as 1 or 0 through Convert.ToInt32.
		/// </summary>
		public static void SaveRepeatBattleOption_Scenario(bool _popup, bool _sell_rune, bool _actor_maxlevel)
		{
			PlayerPrefs.SetInt("repeatbattle_scenario_popup", Convert.ToInt32(_popup));
			PlayerPrefs.SetInt("repeatbattle_scenario_sellrune", Convert.ToInt32(_sell_rune));
			PlayerPrefs.SetInt("repeatbattle_scenario_actormaxlevel", Convert.ToInt32(_actor_maxlevel));
		}
		/// <summary>
		/// Convert.ToBoolean treats any nonzero int as true, so a stored -1 reads as on, unlike the
		/// "&gt; 0" check LoadAutoBattle uses. Missing keys read as false.
		/// </summary>
		public static void LoadRepeatBattleOption_Scenario(out bool _popup, out bool _sell_rune, out bool _actor_maxlevel)
		{
			_popup = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_scenario_popup", 0));
			_sell_rune = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_scenario_sellrune", 0));
			_actor_maxlevel = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_scenario_actormaxlevel", 0));
		}

		/// <summary>
		/// Stores the same three flags as the scenario options, under "repeatbattle_special_" keys.
		/// Neither Reset nor Logout touches any repeat-battle option.
		/// </summary>
		public static void SaveRepeatBattleOption_SpecialDungeon(bool _popup, bool _sell_rune, bool _actor_maxlevel)
		{
			PlayerPrefs.SetInt("repeatbattle_special_popup", Convert.ToInt32(_popup));
			PlayerPrefs.SetInt("repeatbattle_special_sellrune", Convert.ToInt32(_sell_rune));
			PlayerPrefs.SetInt("repeatbattle_special_actormaxlevel", Convert.ToInt32(_actor_maxlevel));
		}
		public static void LoadRepeatBattleOption_SpecialDungeon(out bool _popup, out bool _sell_rune, out bool _actor_maxlevel)
		{
			_popup = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_special_popup", 0));
			_sell_rune = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_special_sellrune", 0));
			_actor_maxlevel = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_special_actormaxlevel", 0));
		}

		public static void SaveRepeatBattleOption_Daily(bool _popup, bool _sell_rune, bool _actor_maxlevel)
		{
			PlayerPrefs.SetInt("repeatbattle_daily_popup", Convert.ToInt32(_popup));
			PlayerPrefs.SetInt("repeatbattle_daily_sellrune", Convert.ToInt32(_sell_rune));
			PlayerPrefs.SetInt("repeatbattle_daily_actormaxlevel", Convert.ToInt32(_actor_maxlevel));
		}
		public static void LoadRepeatBattleOption_Daily(out bool _popup, out bool _sell_rune, out bool _actor_maxlevel)
		{
			_popup = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_daily_popup", 0));
			_sell_rune = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_daily_sellrune", 0));
			_actor_maxlevel = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_daily_actormaxlevel", 0));
		}

		public static void SaveRepeatBattleOption_AncientDungeon(bool _popup, bool _sell_rune, bool _actor_maxlevel)
		{
			PlayerPrefs.SetInt("repeatbattle_ancient_popup", Convert.ToInt32(_popup));
			PlayerPrefs.SetInt("repeatbattle_ancient_sellrune", Convert.ToInt32(_sell_rune));
			PlayerPrefs.SetInt("repeatbattle_ancient_actormaxlevel", Convert.ToInt32(_actor_maxlevel));
		}
		public static void LoadRepeatBattleOption_AncientDungeon(out bool _popup, out bool _sell_rune, out bool _actor_maxlevel)
		{
			_popup = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_ancient_popup", 0));
			_sell_rune = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_ancient_sellrune", 0));
			_actor_maxlevel = Convert.ToBoolean(PlayerPrefs.GetInt("repeatbattle_ancient_actormaxlevel", 0));
		}

		/// <summary>
		/// Reset and Logout both write 0 here, which is also the value LoadLastDailyDiff returns
		/// for a missing key.
		/// </summary>
		public static void SaveLastDailyDiff(int _lastDiff)
		{
			PlayerPrefs.SetInt("last_daily_diff", _lastDiff);
		}

		public static void LoadLastDailyDiff(out int _lastDiff)
		{
			_lastDiff = PlayerPrefs.GetInt("last_daily_diff", 0);
		}
	}
}
