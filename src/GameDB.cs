using System.Runtime.CompilerServices;

using GDS_ClientDefine;
using GDS_ClientReader;

/// <summary>
/// The game's constants. Each one is the row of the Constance sheet whose KeyString is the member's
/// name (CombatConst members carry the prefix "CombatConst_"); ShopConst reads Constance_Shop and
/// Guild reads Constance_Guild the same way. GameDataSheetManager must have loaded the sheets, and a
/// key the sheet lacks throws KeyNotFoundException.
/// </summary>
public static class GameDB
{
	/// <summary>
	/// Every read looks the row up again and nothing is cached. The int cast truncates, so a sheet
	/// value of 2.9 reads as 2.
	/// </summary>
	public static int ActorMaxLevel { get { return (int)Val(); } }
	public static int MaxTranscendenceCount { get { return (int)Val(); } }
	public static int IncMaxLevelByTrans { get { return (int)Val(); } }
	public static int TransMaterialID { get { return (int)Val(); } }
	public static float CombineExpPerLevel { get { return Val(); } }
	public static float Trans3AbilityCorrection { get { return Val(); } }

	public static int AccessoryMaxLv { get { return (int)Val(); } }
	public static int AccessoryPriceCompensation { get { return (int)Val(); } }
	public static int AccessorySlot_Necklace_LimitLevel { get { return (int)Val(); } }
	public static int AccessorySlot_Earring_LimitLevel { get { return (int)Val(); } }
	public static int AccessorySlot_Ring_LimitLevel { get { return (int)Val(); } }
	public static int AccessorySlot_Bracelet_LimitLevel { get { return (int)Val(); } }

	public static float BattleLimitTime { get { return Val(); } }
	public static float BattleLimitTimeRaid { get { return Val(); } }
	public static float BattleLimitTimeArena { get { return Val(); } }
	public static int AutoScenarioCount { get { return (int)Val(); } }
	public static int ArenaTicketMax { get { return (int)Val(); } }
	public static int ArenaMinorTicketMax { get { return (int)Val(); } }
	public static int lobby_stage_id { get { return (int)Val(); } }

	public static float ActiveSkillEnergyCost { get { return Val(); } }
	public static int TeamMaxEnergy { get { return (int)Val(); } }
	public static float MaxActorEnergy { get { return Val(); } }
	public static float MinEnergyRestore { get { return Val(); } }
	public static float MaxEnergyRestore { get { return Val(); } }
	public static float MinHealthRestore { get { return Val(); } }
	public static float MaxHealthRestore { get { return Val(); } }

	public static int DodgeMax { get { return (int)Val(); } }
	public static float AgiCrit { get { return Val(); } }
	public static float AgiDodge { get { return Val(); } }
	public static float StrAP { get { return Val(); } }
	public static float StrDefense { get { return Val(); } }
	public static float StaMaxHP { get { return Val(); } }
	public static float IntMP { get { return Val(); } }
	public static float IntResist { get { return Val(); } }
	public static float DFBase { get { return Val(); } }
	public static float DFRaise { get { return Val(); } }
	public static float RSBase { get { return Val(); } }
	public static float RSRaise { get { return Val(); } }
	public static float LifeStealSingle { get { return Val(); } }
	public static float LifeStealMulti { get { return Val(); } }
	public static float ElementalDamageBonus { get { return Val(); } }
	public static float ElementalDamagePenalty { get { return Val(); } }

	public static float HPBarOffset { get { return Val(); } }
	public static float MonsterCastingTime { get { return Val(); } }
	public static float EventDialogShowTime { get { return Val(); } }
	public static float FixedNextBattleFieldMoveSpeed { get { return Val(); } }

	/// <summary>
	/// CallerMemberName fills _key with the calling property's name, so renaming a property changes
	/// the row it reads.
	/// </summary>
	private static float Val([CallerMemberName] string _key = null)
	{
		return GameDataSheetManager.GetReader<GDS_ConstanceMgr>().DataList[_key].Val;
	}

	/// <summary>
	/// 전투력 계산 가중치
	/// </summary>
	public static class CombatConst
	{
		public static float AttackPower { get { return Val(); } }
		public static float MagicPower { get { return Val(); } }
		public static float RatioCritical { get { return Val(); } }
		public static float RatioCritiDamage { get { return Val(); } }
		public static float RatioHaste { get { return Val(); } }
		public static float RatioHit { get { return Val(); } }
		public static float Defense { get { return Val(); } }
		public static float Resist { get { return Val(); } }
		public static float MaxHP { get { return Val(); } }
		public static float RatioDodge { get { return Val(); } }
		public static float RatioHeal { get { return Val(); } }
		public static float RatioEnergyRegen { get { return Val(); } }
		public static float RatioLifeSteal { get { return Val(); } }
		public static float AdjustBattlePower { get { return Val(); } }

		private static float Val([CallerMemberName] string _key = null)
		{
			// GameDB.Val is named in full because this class's own Val would hide it. _key is
			// passed explicitly, so the outer CallerMemberName does not replace it. AttackPower
			// reads "CombatConst_AttackPower".
			return GameDB.Val("CombatConst_" + _key);
		}
	}

	/// <summary>
	/// 이어하기 가격
	/// </summary>
	public static class ShopConst
	{
		public static int ScenarioContinue { get { return Cost(); } }
		public static int SpecialDungeonContinue { get { return Cost(); } }
		public static int ExpeditionContinueCost { get { return Cost(); } }
		public static int ExpeditionContinueCostInc { get { return Cost(); } }
		public static int ActorSlotExtendCost { get { return Cost(); } }

		private static int Cost([CallerMemberName] string _key = null)
		{
			// Shop rows are read from their Cost column, not Val.
			return (int)GameDataSheetManager.GetReader<GDS_Constance_ShopMgr>().DataList[_key].Cost;
		}
	}

	public static class Guild
	{
		public static int AttackChance { get { return Val(); } }
		public static int GuildWarMaxMember { get { return Val(); } }
		public static int GuildRaid_Event { get { return Val(); } }
		public static int GuildRaid_EventTime { get { return Val(); } }
		public static int GuildRaid_MaxTicket { get { return Val(); } }

		private static int Val([CallerMemberName] string _key = null)
		{
			// This Val hides GameDB.Val inside Guild and reads Constance_Guild instead.
			return (int)GameDataSheetManager.GetReader<GDS_Constance_GuildMgr>().DataList[_key].Val;
		}
	}
}
