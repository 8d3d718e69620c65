/// <summary>
/// Groups integer action codes into one nested enum per feature. Each enum's first member is
/// CodeMask.mask_interval (100) times a feature number plus an offset, so each feature owns a block
/// of 100 values, and ErrorCode numbers its features with the same multiples. Members without an
/// initializer take the previous value plus one.
/// </summary>
public class CodeMask
{
	public const int mask_interval = 100;
}


/// <summary>
/// Feature blocks used here are Common 0, Login 1, Account 2, Actor 3, Rune 4, Team 6, Shop 7,
/// Supply 9, Explore 11, Assessment 12 and Accessory 13. Each enum holds fewer than 100 members, so
/// no value repeats across these enums.
/// </summary>
public class ActionCode
{
	public enum Account
	{
		Expand_actor_inven = CodeMask.mask_interval * 2 + 0,
	}

	public enum Assessment
	{
		CrimeReport = CodeMask.mask_interval * 12 + 0,
	}

	public enum Common
	{
		QuitGame = CodeMask.mask_interval * 0 + 0,
		/// <summary>
		/// These members take implicit increments: QuitGameForce is 1 and RestartGameForce is 2.
		/// </summary>
		QuitGameForce,
		RestartGameForce,
	}

	public enum Actor
	{
		/// <summary>
		/// Explicit offsets run from 300 up to trans_slot_max at 319, so a new member written after
		/// it as offset 20 would be 320, still inside the block.
		/// </summary>
		Combine = CodeMask.mask_interval * 3 + 0,
		Combine_unregiste_team_member = CodeMask.mask_interval * 3 + 1,
		Promote = CodeMask.mask_interval * 3 + 2,
		Next_Level_max = CodeMask.mask_interval * 3 + 3,
		combine_unregiste_account_leader = CodeMask.mask_interval * 3 + 4,
		Promote_slot_max = CodeMask.mask_interval * 3 + 5,
		Explore_hero_team = CodeMask.mask_interval * 3 + 6,
		sell_alert_title = CodeMask.mask_interval * 3 + 7,
		Hero_lock = CodeMask.mask_interval * 3 + 8,
		explore_hero_sell = CodeMask.mask_interval * 3 + 9,
		AwakeSkillSet = CodeMask.mask_interval * 3 + 10,

		combine_msgbox_fullmax		    = CodeMask.mask_interval * 3 + 11,
		combine_msgbox_cancel		    = CodeMask.mask_interval * 3 + 12,
		combine_msgbox_max		    = CodeMask.mask_interval * 3 + 13,

		combine_slot_max					= CodeMask.mask_interval * 3 + 14,
		character_combine_awakereset		= CodeMask.mask_interval * 3 + 15,
		character_combine_awakereset_2		= CodeMask.mask_interval * 3 + 16,
		combine_unregiste_arena_defense		= CodeMask.mask_interval * 3 + 17,
		awake_msgbox_empty_material		= CodeMask.mask_interval * 3 + 18,
		trans_slot_max						= CodeMask.mask_interval * 3 + 19,
	}

	public enum Team
	{
		/// <summary>
		/// Registe is 600 and the following members count up to Exchange_team_slot at 605.
		/// </summary>
		Registe = CodeMask.mask_interval * 6 + 0,
		Unregiste,
		UnregistAll,
		QuickRegiste,
		Move_to_empty_slot,
		Exchange_team_slot,
	}

	public enum Rune
	{
		Add = CodeMask.mask_interval * 4 + 0,
		Equip,
		Unequip,
		Enchant,
		Sell,
		RuneCraft,
	}

	public enum Shop
	{
		Buy = CodeMask.mask_interval * 7 + 0,
	}

	public enum Explore
	{
		ExploreInfo = CodeMask.mask_interval * 11 + 0,
		ExploreStart = CodeMask.mask_interval * 11 + 1,
		ExploreEnd = CodeMask.mask_interval * 11 + 2,
		ExplorePossible = CodeMask.mask_interval * 11 + 3,
		ExploreProcessing = CodeMask.mask_interval * 11 + 4,
		ExploreTeam = CodeMask.mask_interval * 11 + 5,
	}

	public enum Login
	{
		ForceLogout = CodeMask.mask_interval * 1 + 0,
		AlreadyLogin,
	}

	public enum Supply
	{
		Upgrade = CodeMask.mask_interval * 9 + 0,
	}

	public enum Accessory
	{
		/// <summary>
		/// Accessory repeats Rune's member names in block 13, so Accessory.Add is 1300 while
		/// Rune.Add is 400. Inserting a member in the middle shifts every later value in the enum.
		/// </summary>
		Add = CodeMask.mask_interval * 13 + 0,
		Equip,
		Unequip,
		Enchant,
		Promote,
		Sell,
		RuneCraft,
	}
}
