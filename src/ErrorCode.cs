/// <summary>
/// Groups error codes by feature in nested enums, most based on the same CodeMask blocks as
/// ActionCode, so a feature's errors share the hundred used by its actions. Account uses literal
/// values instead, while Common starts at 0 and AwakeSkill at 1, outside any block.
/// </summary>
public class ErrorCode
{
	public enum Account
	{
		/// <summary>
		/// The literals 200 to 202 equal CodeMask.mask_interval * 2 + 0..2, but they would not move
		/// if mask_interval changed.
		/// </summary>
		not_enough_gold = 200,
		not_enough_runedust = 201,
		already_max_actor_inven = 202,
	}

	public enum Common
	{
		/// <summary>
		/// wating_from_server_respone is 0 and invalid_network_state is 1, the same numbers as
		/// ActionCode.Common's first two members.
		/// </summary>
		wating_from_server_respone = 0,
		invalid_network_state,
	}

	public enum Assessment
	{
		CrimeReport_Comment = CodeMask.mask_interval * 12 + 0,
		CrimeReport_Reported,
	}
	
	public enum AwakeSkill
	{
		/// <summary>
		/// AwakeSkill counts from 1 up to MissMatchSkillGroup at 5, inside block 0 rather than a
		/// block of its own.
		/// </summary>
		Hero = 1,
		AwakeSlot,
		AwakeLevel,
		NotFoundAwakeSkill,
		MissMatchSkillGroup,
	}

	public enum Actor
	{
		/// <summary>
		/// Twenty members count up from 300 and end with sell_leader at 319.
		/// </summary>
		not_found_script = CodeMask.mask_interval * 3 + 0,
		not_found_model,
		invalid_actor_data,
		same_profile_actor,
		max_level,
		no_max_level,
		empty_next_grade,
		invalid_serial_list,
		invalid_promote_consumes,
		try_profile_hero_in_comsume,
		empty_consume_actors,
		overflow_max_count,
		team_member_in_consume_list,
		next_level_max,
		promote_materials_Lack,
		empty_hero_sell,
		Hero_Lock,
		Include_Team,
		Invaild_skill_Id,
		sell_leader,
	}

	public enum Item
	{
		not_found_script = CodeMask.mask_interval * 5 + 0,
		invalid_item_data,
		unable_sell_item,
		no_exp_item,
		no_currency_item,
		max_level,
		diffrent_equipped_slot,
		no_equip_item,
		invalid_equipped_actor_data,
	}

	public enum Team
	{
		empty_current_team	= CodeMask.mask_interval * 6 + 0,
		already_same_bundle,
		invalid_team_index,
		invalid_team_slot_index,
		invalid_actor_serial_list,
		invalid_actor_serial_count,
		invalid_slot_index,
		no_registred_team,
		already_registred_team,
		already_guildhero_registred_team,
	}

	public enum Rune
	{
		invalid_rune_data = CodeMask.mask_interval * 4 + 0,
		overflow_max_count,
		invalid_rune_craft_data,
	}

	public enum Shop
	{
		over_limit_count = CodeMask.mask_interval * 7 + 0,
	}

	public enum Friend
	{
		/// <summary>
		/// Friend uses block 10, for which ActionCode has no enum.
		/// </summary>
		friend_request_done = CodeMask.mask_interval * 10 + 0,
	}

	public enum Login
	{
		invalid_account_block_data = CodeMask.mask_interval * 1 + 0,
	}

	public enum Supply
	{
		invalid_supply_data = CodeMask.mask_interval * 9 + 0,
		not_enough_money,
		not_enough_item,
		already_max_level,
	}

	public enum Explore
	{
		/// <summary>
		/// notopenexplore is 1100 and NotOpenExplore is 1106; C# names are case-sensitive, so both
		/// exist with different values.
		/// </summary>
		notopenexplore = CodeMask.mask_interval * 11 + 0,
		Started,
		MisMatchHeroCount,
		AttendHero,
		NotFoundHero,
		NotClearMap,
		NotOpenExplore,
		CoolTime,
		LackPower,
		MisMatchExplore,
		NotFoundExplore,
		NotStarted,
		MaxActorCount,
	}

	public enum Accessory
	{
		invalid_Accessory_data = CodeMask.mask_interval * 13 + 0,
		overflow_max_count,
		invalid_Accessory_craft_data,
	}
}
