/// <summary>
/// Shared enumerations and small data structs used across battle, asset loading, chat, cartoons, UI
/// and game-data tables. Most enums number members implicitly, each one above the last explicit
/// value. Many close with End or max, whose value equals the count of members from 0 upward; those
/// starting at None = -1 keep the first real member at 0. The [System.Flags] enums give each member
/// its own bit, so values combine with bitwise OR and are tested with masks. Several enums give two
/// names one value, which affects switch labels and System.Enum name lookups. Only
/// EventCameraSequenceInfo carries a method.
/// </summary>
public enum AbilityFromType
{
	PassiveSkill_Self,
	PassiveAwake_Self,
	PassiveRune_Self,
	PassiveAccessory_Self,
	Affect_Self,
	/// <summary>
	/// The _Other members repeat the five _Self sources in the same order, so each _Other value is
	/// its _Self value plus 5; for example, PassiveRune_Self is 2 and PassiveRune_Other is 7.
	/// </summary>
	PassiveSkill_Other,
	PassiveAwake_Other,
	PassiveRune_Other,
	PassiveAccessory_Other,
	Affect_Other,
	InField,
	ExpeditionWeather,
	EvnAffect,
	TeamBonus,
	LeaderSkill,
	GuildBonus,
	Accessory,
	Trans,

	/// <summary>
	/// End is 18, one past Trans at 17, so it equals the number of sources and can size a
	/// per-source array.
	/// </summary>
	End
}

[System.Serializable]
public struct ArenaGradeData
{
	/// <summary>
	/// Unity serializes both fields when this struct sits in a serialized field, so they can be set
	/// in the inspector; assigning the struct copies both values.
	/// </summary>
	public UnityEngine.Sprite gradeSprite;
	public UnityEngine.Color tintColor;
}

public enum ArenaScrollListType
{
	/// <summary>
	/// None is -1 so that TopRank stays at 0; Record is 1, Reward is 2 and End is 3, the count of
	/// real list types.
	/// </summary>
	None = -1,
	TopRank = 0,
	Record,
	Reward,

	End,
}

public enum ArenaSeasonType
{ 
	/// <summary>
	/// Current is 0, so an unset ArenaSeasonType value selects Current.
	/// </summary>
	Current,
	Previous,
}

[System.Serializable]
public enum ActorDataAlignType
{
	/// <summary>
	/// Normal is 0 and ExploreGrade is 11, leaving End at 12, the number of alignment modes.
	/// </summary>
	Normal,
	Level,
	Grade,
	Time,
	Class,
	Combat,
	Attack,
	Attribute,
	Exp,
	ExploreLevel,
	ExploreCombat,
	ExploreGrade,

	End
}

[System.Flags]
public enum ActorFlag
{ 
	/// <summary>
	/// Each flag holds one bit: Friend | Boss gives 0x0006, and (flags &amp; ActorFlag.Boss) != 0
	/// tests one bit without regard to the others.
	/// </summary>
	None = 0,
	EventActor = 0x0001,
	Friend = 0x0002,
	Boss = 0x0004,
}

public enum ActorHandleType
{
	/// <summary>
	/// Model starts at 0 and Event ends at 11, so End is 12 and each handle type can index a
	/// 12-entry array.
	/// </summary>
	Model = 0,
	Status,
	Ability,
	Animation,
	Move,
	Attack,
	Effect,
	Skill,
	Affect,
	Projectile,
	Sound,
	Event,

	End
}

[System.Flags]
public enum ActorIgnoreClassFilter
{
	/// <summary>
	/// Each bit is 1 shifted left by the matching GDE_ActorClass value, because both enums list the
	/// classes in the same order; for example, Magic is 3 there and 0x08 here.
	/// </summary>
	None		= 0x00000000,
	Defense		= 0x00000001,
	Melee		= 0x00000002,
	Range		= 0x00000004,
	Magic		= 0x00000008,
	Support		= 0x00000010,
	Material	= 0x00000020,
}

[System.Flags]
public enum ActorIgnoreElementFilter
{
	/// <summary>
	/// The bits follow GDE_ActorElement order the same way: Fire at 0 maps to 0x01 and Dark at 4
	/// maps to 0x10.
	/// </summary>
	None	= 0x00000000,
	Fire	= 0x00000001,
	Water	= 0x00000002,
	Earth	= 0x00000004,
	Light	= 0x00000008,
	Dark	= 0x00000010,
}

[System.Flags]
public enum ActorIgnoreFilter
{
	/// <summary>
	/// The filters are independent bits, so ExistsTeam | Upper4Grade is 0x0A and either one can be
	/// cleared without touching the other.
	/// </summary>
	None			= 0x00000000,
	ProfileActor	= 0x00000001,
	ExistsTeam		= 0x00000002,
	CurrentTeam		= 0x00000004,
	Upper4Grade		= 0x00000008,
}

[System.Flags]
public enum ActorMaterialState
{
	/// <summary>
	/// Several states can be set at once; for example, Die | Struck is 0x0005, and clearing one
	/// uses AND with the complement of its bit.
	/// </summary>
	None = 0,
	Die = 0x0001,
	Affect = 0x0002,
	Struck = 0x0004,
	ActiveSkill = 0x0008,
}

[System.Flags]
public enum ActorPropertyFlag
{
	None = 0,
	/// <summary>
	/// The three property bits are independent, so setting UsingAlphaSync leaves the other two
	/// unchanged.
	/// </summary>
	IgnoreActiveSkill_ScreenEffect = 0x00000001,
	UsingAlphaSync = 0x00000002,
	ApplyMaterial_ForStruck_of_SpecialSkill = 0x00000004,
}

[System.Serializable]
public enum ActorStateType
{
	/// <summary>
	/// None is 0, so a default ActorStateType is None; the other states follow in order, from Idle
	/// at 1 to SpecialSkill at 17.
	/// </summary>
	None = 0,
	Idle,
	Moving,
	Attack,
	ActiveSkill,
	SkillCast,
	Skill,
	Struck,
	PauseIdle,
	PauseStruck,
	Die,
	Revive,
	PreMesmrization,
	Mesmerization,
	Victory,
	MovingNextBattleField,
	Event,
	SpecialSkill,
}

[System.Serializable]
public enum ActorType
{
	/// <summary>
	/// Unknown is 0, so an unset value is never taken for Player (1) or Enemy (2); End is 3.
	/// </summary>
	Unknown = 0,
	Player,
	Enemy,
	End
}

public enum Affect_Bone
{
	/// <summary>
	/// These eight members share the values 0 to 7 with the first eight members of BONE_TYPE, in
	/// the same order, so an int cast from one enum to the other lands on the member at the same
	/// position.
	/// </summary>
	FootStep,
	HeadTop,
	Spine,
	Head,
	L_Hand,
	R_Hand,
	L_Weapon_Tail,
	R_Weapon_Tail, // 20140805 호출 이펙트때문에 추가
}

public enum AfterGiftType
{ 
	/// <summary>
	/// The implicit values are firstGrade5 0, firstGrade6 1 and repeatGrade6 2.
	/// </summary>
	firstGrade5,  // 최초 5성 진화 fist grade 5
	firstGrade6,  // 최초 6성 
	repeatGrade6, // 반복 레벨 6 repeat grade 6
}

public struct AnimEventSaveInfo
{
	/// <summary>
	/// A plain value-type record; a default instance has null strings, zero floats and vectors, and
	/// false flags, and each assignment copies every field.
	/// </summary>
	public string sAnimState;
	public float timeTotal;
	public float timeHit;
	public float normalHitRatio;
	public string sEventType;
	public string sEffectName;
	public UnityEngine.Vector3 vEffectOffsetPos;
	public UnityEngine.Vector3 vEffectOffsetRot;
	public string sBoneType;
	public string sEffectAttachType;
	public string sEffectForwardType;
	public float fAdjustmentPosition;
	public string sSoundName;
	public bool isInheritOwnerScale;
	public string sProjectileName;
	public float fActorAlpha;
	public string sTeleportHitType;
	public UnityEngine.Vector3 vTeleportHitOffsetPos;
	public bool bDontMoveToOriginalPosition;
	public string sSoundSyncBundleType;
	/// <summary>
	/// The _scfx_ group defaults to 0, false, null and a Color with all four channels at 0 when the
	/// struct is not filled in.
	/// </summary>
	public float _scfx_time_execute_trans;
	public float _scfx_time_undo_trans;
	public float _scfx_time_keep;
	public string _scfx_move_target_bone_name;
	public UnityEngine.Vector3 _scfx_move_target_bone_offsetPos;
	public bool _scfx_move_to_target;
	public float _scfx_zoom_size;
	public float _scfx_shake_power;
	public float _scfx_dark_intensity;
	public UnityEngine.Color _scfx_color;
	public float _scfx_speed;
	public string _scfx_bg_effect_name;
	public UnityEngine.Vector3 _scfx_bg_effect_offsetPos;
}

public enum AssetBundleSceneType
{
	/// <summary>
	/// None is 0, so Login is 1 and Tutorial, the last member, is 17.
	/// </summary>
	None = 0,

	//Always
	Login,

	Battle,
	Common,// Always
	LobbyAlways,
	//lobby
	Lobby,
	Exploration,
	Arena,
	TeamArena,
	Expedition,
	Raid,
	Adventure,
	ActorInfo,
	Dictioonary,
	Chat,
	Guild,
	EndlessTower,

	Tutorial,
}
#region Enum AssetBundleType
/// <summary>
/// Bundle kinds are numbered in declaration order from Unknown at 0, so GameBinData is 1, Cartoon0
/// through Cartoon20 run from 21 to 41, and End is 83. Inserting a member shifts every value after
/// it, which changes the meaning of any stored integer form of a later member.
/// </summary>
public enum AssetBundleType
{
	/// <summary>
	/// Unknown holds 0, the value that a default AssetBundleType takes.
	/// </summary>
	Unknown = 0,

	/// <summary>
	/// !완료! Data//AssetBundles/*
	/// </summary>
	GameBinData,      // AssetBundles/GameBinData
	/// <summary>
	/// !완료! Data/AssetBundles/Localize
	/// </summary>
	Localize,         // AssetBundles/Localize 

	/// <summary>
	/// !완료! Data/AssetBundles/Font
	/// </summary>
	Font,           // AssetBundles/Font

	/// <summary>
	/// Data/AssetBundles/AnimSync/AnimSyncData
	/// </summary>
	AnimSyncData,   // AssetBundles/AnimSync/AnimSyncData

	/// <summary>
	/// Data/AssetBundles/Projectile/ProjectileInfoData
	/// </summary>
	ProjectileInfoData,   // AssetBundles/Projectile/ProjectileInfoData

	/// <summary>
	/// Data/AssetBundles/Characters/Component
	/// </summary>
	ActorComponent, // AssetBundles/Characters/Component

	/// <summary>
	/// 배틀 모델 character_enemy / character_player
	/// </summary>
	ActorModel,  // Data/AssetBundles/Characters/Character0~n

	/// <summary>
	/// Data/AssetBundles/Effects 기존 사용되는 이펙트 들
	/// </summary>
	Effects,   // AssetBundles/Effects

	/// <summary>
	/// Data/AssetBundles/Effects_Affect 버프/디버프 이펙트 전용
	/// </summary>
	Effect_Affect,   // AssetBundles/Effect_Affect/

	/// <summary>
	/// Data/AssetBundles/Effects_Awake 각성, 거성 이펙트
	/// </summary>
	Effect_Awake,   // AssetBundles/Effect_Awake/

	/// <summary>
	/// Data/AssetBundles/Projectile 프로젝타일 전용 
	/// </summary>
	Projectiles,    // AssetBundles/Projectile

	/// <summary>
	/// Data/AssetBundles/SOUND/Component
	/// </summary>
	SoundComponent, // Data/AssetBundles/SOUND/Component

	/// <summary>
	/// Data/AssetBundles/SOUND/Common
	/// </summary>
	SoundCommon,    // Data/AssetBundles/SOUND/Common

	/// <summary>
	/// Data/AssetBundles/SOUND/Actor
	/// </summary>
	SoundActor,     // Data/AssetBundles/SOUND/Actor

	/// <summary>
	/// Data/AssetBundles/SOUND/UI
	/// </summary>
	SoundUI,        // Data/AssetBundles/SOUND/UI

	/// <summary>
	/// Data/AssetBundles/SOUND/Voice
	/// </summary>
	SoundVoice,     // Data/AssetBundles/SOUND/Voice

	/// <summary>
	/// Data/AssetBundles/SOUND/BGM
	/// </summary>
	BGM,            // Data/AssetBundles/SOUND/BGM

	/// <summary>
	/// Data/AssetBundles/Characters/Component2
	/// </summary>
	ModelETC,        // Data/AssetBundles/Characters/Component2

	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Component
	/// </summary>
	CartoonComponent,// AssetBundles/Cartoon/Component

	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Prologue
	/// </summary>
	Prologue,		// AssetBundles/Cartoon/Prologue

	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon0
	/// </summary>
	Cartoon0,		// AssetBundles/Cartoon/Cartoon0

	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon1
	/// </summary>
	Cartoon1,		// AssetBundles/Cartoon/Cartoon1
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon2
	/// </summary>
	Cartoon2,		// AssetBundles/Cartoon/Cartoon2
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon3
	/// </summary>
	Cartoon3,		// AssetBundles/Cartoon/Cartoon3
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon4
	/// </summary>
	Cartoon4,		// AssetBundles/Cartoon/Cartoon4
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon5
	/// </summary>
	Cartoon5,		// AssetBundles/Cartoon/Cartoon5
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon6
	/// </summary>
	Cartoon6,		// AssetBundles/Cartoon/Cartoon6
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon7
	/// </summary>
	Cartoon7,		// AssetBundles/Cartoon/Cartoon7
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon8
	/// </summary>
	Cartoon8,		// AssetBundles/Cartoon/Cartoon8
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon9
	/// </summary>
	Cartoon9,		// AssetBundles/Cartoon/Cartoon9
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon10
	/// </summary>
	Cartoon10,		// AssetBundles/Cartoon/Cartoon10
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon11
	/// </summary>
	Cartoon11,		// AssetBundles/Cartoon/Cartoon11
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon12
	/// </summary>
	Cartoon12,		// AssetBundles/Cartoon/Cartoon12
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon13
	/// </summary>
	Cartoon13,		// AssetBundles/Cartoon/Cartoon13
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon14
	/// </summary>
	Cartoon14,		// AssetBundles/Cartoon/Cartoon14
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon15
	/// </summary>
	Cartoon15,		// AssetBundles/Cartoon/Cartoon15
	/// <summary>
	/// !완료! Data/AssetBundles/Cartoon/Cartoon16
	/// </summary>
	Cartoon16,		// AssetBundles/Cartoon/Cartoon16

	/// <summary>
	///  Data/AssetBundles/Cartoon/Cartoon17
	/// </summary>
	Cartoon17,

	/// <summary>
	///  Data/AssetBundles/Cartoon/Cartoon18
	/// </summary>
	Cartoon18,

	/// <summary>
	///  Data/AssetBundles/Cartoon/Cartoon19
	/// </summary>
	Cartoon19,

	/// <summary>
	///  Data/AssetBundles/Cartoon/Cartoon20
	/// </summary>
	Cartoon20,

	/// <summary>
	/// 튜토 1~6
	/// </summary>
	Tutorial1,		// AssetBundles/Cartoon/Tutorial1
	/// <summary>
	/// 튜토 7~9
	/// </summary>
	Tutorial2,		// AssetBundles/Cartoon/Tutorial2
	/// <summary>
	/// 튜토 10~12
	/// </summary>
	Tutorial3,		// AssetBundles/Cartoon/Tutorial3

	/// <summary>
	/// infinite update 1~30
	/// </summary>
	Charupdate1,	// AssetBundles/Cartoon/Charupdate1
	/// <summary>
	/// infinite update 31~60
	/// </summary>
	Charupdate2,	// AssetBundles/Cartoon/Charupdate2

	/// <summary>
	/// infinite update 61~
	/// </summary>
	Charupdate3,	// AssetBundles/Cartoon/Charupdate3

	// Data/AssetBundles/UI/Component_Tooltip
	UI_Tooltip,  // 툴팁 레이아웃 true/false
	// Data/AssetBundles/UI/Component_Battle
	UI_Battle,   // 배틀 모든 곳에서 사용하는 UI 레이아웃
	// Data/AssetBundles/UI/Component_Chat
	UI_Chat,	  // 채팅
	// Data/AssetBundles/UI/Component_MsgBox
	UI_MsgBox,	// messagebox 공용으로 
	// Data/AssetBundles/UI/Component_Icon_Actor
	UI_Icon_Actor,
	// Data/AssetBundles/UI/Component_Icon_Skill
	UI_Icon_Skill,
	// Data/AssetBundles/UI/Component_Icon_Item
	UI_Icon_Item,
	// Data/AssetBundles/UI/Component_Icon_Rune
	UI_Icon_Rune,
	// Data/AssetBundles/UI/Component_Icon_Shop
	UI_Icon_Shop,
	// Data/AssetBundles/UI/Component_Icon_Star
	UI_Icon_Star,
	// Data/AssetBundles/UI/Component_Icon_Tutorial
	UI_Icon_Tutorial,
	// Data/AssetBundles/UI/Component_Icon_Condition
	UI_Icon_Condition,
	// Data/AssetBundles/UI/Component_Icon_SpecialDungeon
	UI_Icon_SpecialDungeon,
	// Data/AssetBundles/UI/Component_Icon_GuildRaid
	UI_Icon_GuildRaid,
	// Data/AssetBundles/UI/Component_Icon_Accessory
	UI_Icon_Accessory,
	// Data/AssetBundles/UI/Component_Icon_ETC
	UI_Icon_ETC,

	// Data/AssetBundles/UI/Component_Lobby
	Env_Lobby,

	//================================
	// Data/AssetBundles/UI/Component_PVP
	Env_PVP,
	// Data/AssetBundles/UI/Component_Raid
	Env_Raid,
	// Data/AssetBundles/UI/Component_Daily
	Env_Daily,
	// Data/AssetBundles/UI/Component_Expedition
	Env_Expedition,
	// Data/AssetBundles/UI/Component_Hero_Dungeon
	Env_Hero_Dungeon,
	// Data/AssetBundles/UI/Component_Event_Hero_Dungeon
	Env_Event_Hero_Dungeon,
	// Data/AssetBundles/UI/Component_GuildSiege
	Env_GuildSiege,

	// Data/AssetBundles/UI/Component_Scenario_1_3
	Env_Scenario1_3,
	// Data/AssetBundles/UI/Component_Scenario_4_6
	Env_Scenario4_6,
	// Data/AssetBundles/UI/Component_Scenario_7_9
	Env_Scenario7_9,
	// Data/AssetBundles/UI/Component_Scenario_10_12
	Env_Scenario10_12,
	// Data/AssetBundles/UI/Component_Scenario_13_15
	Env_Scenario13_15,
	// Data/AssetBundles/UI/Component_Scenario_16_18
	Env_Scenario16_18,

	// Data/AssetBundles/Cutscene/Component_ScriptedSequence_01/component
	Sequence,

	// Default "Arcanas.Resource/Prefabs/UI/Scene/UILoadingPage"
	LoadPage,

	// Data/AssetBundles/Tutorial/tutorialData
	TutorialData,

	// Data/AssetBundles/UI/Component_Endlesstower
	Env_Endlesstower,

	// Data/AssetBundles/UI/Component_Effects
	UI_Effects,

	// End
	End,

	/// <summary>
	/// None is given 0 explicitly, the same value as Unknown, so the two compare equal, cannot both
	/// be case labels in one switch, and ToString on 0 may return either name.
	/// </summary>
	None = 0,
}
#endregion

public enum AttackInfoType
{
	/// <summary>
	/// None is 0, so Normal (1), Skill (2), Affect (3) and Projectile (4) all differ from a default
	/// value.
	/// </summary>
	None = 0,
	Normal,
	Skill,
	Affect,
	Projectile,
}

public enum AttackType
{
	Normal = 0,
	AutoSkill,
	ActiveSkill,
}

public enum AutoBattleType
{
	Normal = 0,
	AlwaysOn,
	AlwaysOff,
}

public enum BONE_TYPE : int
{
	/// <summary>
	/// The underlying type is int, the same as the default; Locomotion (8) and Weapon_Enchant (9)
	/// extend past the eight values shared with Affect_Bone.
	/// </summary>
	Bip001_Footsteps,
	Bip001_HeadTop,
	Bip001_Spine,
	Bip001_Head,
	Bip001_L_Hand,
	Bip001_R_Hand,
	L_Weapon_Tail,
	R_Weapon_Tail,
	Locomotion,
	Weapon_Enchant,
}

public enum BattleActorSortRuleType
{
	/// <summary>
	/// Default is 0 and the other rules count up in declaration order, so the numeric value is only
	/// the position; for example, S2L3 is 6 and SAME5 is 15.
	/// </summary>
	Default,

	S1L4,
	S1L3,
	S1L2,
	S1L1,
	SAME1,

	S2L3,
	S2L2,
	S2L1,
	SAME2,

	S3L2,
	S3L1,
	SAME3,

	S4L1,
	SAME4,

	SAME5,
}

[System.Flags]
public enum BattleEventFlag
{ 
	/// <summary>
	/// Timer | GenActor is 0x05; OnlyDialog is a separate bit, so it can be set alongside any of
	/// the others.
	/// </summary>
	None		= 0,
	Timer		= 0x00000001,
	Chain		= 0x00000002,
	GenActor	= 0x00000004,
	OnlyDialog	= 0x00000008,
}

public enum BattleFinishType
{
	None		= 0,
	Win			= 1,
	Lose		= 2,
	TimeOver	= 3,
	Cancel		= 4,
	/// <summary>
	/// Disconnect has no explicit value and follows Cancel, so it is 5.
	/// </summary>
	Disconnect,

	/// <summary>
	/// Unknown is a second name for 0, equal to None; a switch cannot list both, and formatting 0
	/// may print either name.
	/// </summary>
	Unknown = 0,				// None
}

public enum BattleRewardType
{
	/// <summary>
	/// Every value is written out, so reordering these lines does not change any reward's number.
	/// </summary>
	None		= 0,
	Rune		= 1,
	Actor		= 2,
	Item		= 3,
	Gold		= 4,
	Stamina		= 5,
	Accessroy	= 6,
}

public enum BattleScenarioReplayStepEnum
{
	NONE,
	SELECT
}

public enum BattleTeamType
{
	/// <summary>
	/// Each mode that has a Defense variant puts it at the next value; for example, TeamArena is 4
	/// and TeamArenaDefense is 5, and GuildSiege is 7 and GuildSiegeDefense is 8.
	/// </summary>
	Normal				= 0,
	Exploration			= 1,
	SingleArena			= 2,
	SingleArenaDefense	= 3,
	TeamArena			= 4,
	TeamArenaDefense	= 5,
	Expedition			= 6,
	GuildSiege			= 7,
	GuildSiegeDefense	= 8,
	GuildRaid			= 9,
	SingleArenaMinor	= 10,
	SingleArenaMinorDefense = 11,
	WorldTeamArena		= 12,
	WorldTeamArenaDefense = 13,

	/// <summary>
	/// End and Unknown are both 14, one past WorldTeamArenaDefense, so 14 is both the count of team
	/// types and the unknown marker; being equal, only one of them can appear as a switch label.
	/// </summary>
	End = 14,
	Unknown = 14,		//End
}

public enum BattleTimeScaleType
{ 
	/// <summary>
	/// x1 is 0 and x2 is 1, so End (2) is the number of time-scale settings.
	/// </summary>
	x1 = 0,
	x2,

	End
}

public enum BundleDownloadType
{
	/// <summary>
	/// The implicit values are 0, 1 and 2, so a default value is FromStreamingAsset.
	/// </summary>
	FromStreamingAsset,
	FromFake,
	FromInternal
}

public enum CachaAniState :int
{
	/// <summary>
	/// gatcha_idle is pinned at 0, so gatcha_end is 4 and end is 5.
	/// </summary>
	gatcha_idle = 0,//가챠가 기본 상태일 때
	gatcha_start, //가챠 동작이 시작할 때
	gatcha_start_normal,
	gatcha_start_god,
	gatcha_end,    //가챠 출력이 끝날 때

	end
}

public enum CartoonPageTransType
{
	Fade,
	Blend,
	Prologue,
}

public enum CartoonRepeatType
{
	CharUpdate,
	Tutorial,
	Scnario,
	Scnario2,
	Prologue,
}

public enum CartoonResourceType
{
	AssetBundle,
	Resources,
}

public enum CartoonScnario
{
	None = 0,
	/// <summary>
	/// Each cartoon's value is its number, and the CartoonInfoCode in the trailing comment is 20999
	/// plus that value; for example, Cartoon_5 is 5 and pairs with 21004.
	/// </summary>
	Cartoon_1,	// CartoonInfoCode = 21000
	Cartoon_2,	// CartoonInfoCode = 21001
	Cartoon_3,	// CartoonInfoCode = 21002
	Cartoon_4,	// CartoonInfoCode = 21003
	Cartoon_5,	// CartoonInfoCode = 21004
	Cartoon_6,	// CartoonInfoCode = 21005
	Cartoon_7,	// CartoonInfoCode = 21006
	Cartoon_8,	// CartoonInfoCode = 21007
	Cartoon_9,	// CartoonInfoCode = 21008
	Cartoon_10,	// CartoonInfoCode = 21009
	Cartoon_11,	// CartoonInfoCode = 21010
	Cartoon_12,	// CartoonInfoCode = 21011
	Cartoon_13,	// CartoonInfoCode = 21012
	Cartoon_14,	// CartoonInfoCode = 21013
	Cartoon_15,	// CartoonInfoCode = 21014
	Cartoon_16,	// CartoonInfoCode = 21015
	Cartoon_17,	// CartoonInfoCode = 21016
	Cartoon_18,	// CartoonInfoCode = 21017
	Cartoon_19,	// CartoonInfoCode = 21018
	Cartoon_20,	// CartoonInfoCode = 21019

	/// <summary>
	/// End is 21, one past Cartoon_20.
	/// </summary>
	End
}

public enum CartoonTransType
{ 
	OutCirc,	/// start    1
				/// end  0
	InCirc,		/// start    0
				/// end  1
	OutBounce,	/// start    1
				/// end  0
	InBounce,	/// start    0
				/// end  1
	OutBack,	/// start    1
				/// end  0
	InBack,		/// start    0
				/// end  1
	Clerp,		/// start    1
				/// end  0
	Spring,		/// start    1
				/// end  0
}

public enum CartoonType
{ 
	Patch,
	Prologue,
	Scenario,
	Replay,
}

public enum ChatChannelType
{
	Normal,
	Guild
}

public enum ChatDataType
{
	/// <summary>
	/// Unknown is -1, so Normal is 0; End, at 10, counts the members from Normal to GuildTopNotice.
	/// </summary>
	Unknown			= -1,
	Normal,
	NormalNotice,
	Guild,
	GuildNotice,
	GMTopNotice,
	GMNotice,
	GMTip,
	SystemNotice,
	SystemTip,
	GuildTopNotice,

	End
}

public enum ChatElementType
{
	/// <summary>
	/// ChatType is pinned at 0 and Accessory is 16, so End is 17.
	/// </summary>
	Unknown = -1,
	ChatType = 0,
	String,
	LocalizeString,
	User,
	Guild,
	Actor,
	Rune,
	Item,
	ShopItem,
	UseItem,
	HeroFragment,
	HeroCombine,
	Map,
	Image,
	GuildRaid,
	Blank,
	Accessory,

	End

}

public enum ChatError
{
	/// <summary>
	/// Values start at 1, so a default ChatError of 0 matches no named member.
	/// </summary>
	Login = 1,
	Disconnect = 2
}

public enum ChatEventMsgType
{
	// MillRes_Force10
	// 영웅
	GetHero = 10,
	/// <summary>
	/// Each topic starts a block at a multiple of ten and counts up within it; for example,
	/// HeroPromote is 11, after GetHero at 10.
	/// </summary>
	HeroPromote = 11,
	HeroAwake = 12,
	HeroTrans = 13,
	// 룬
	GetRune = 20,
	RuneEnchant = 21,
	// 탐사
	DiscoveryHeroDungeon = 22,
	// 길드
	GuildJoin = 30,
	GuildWarStart = 31,
	GuildWarIndividual = 32,			// 유저의 종전 기여도 
	GuildWarIndividualWin = 33,			// 유저의 종전승 기여도
	GuildWarIndividuallose = 34,		// 유저의 종전패 기여도
	/// <summary>
	/// The guild friendship results restart at 40 and the raid events at 50, leaving 35 to 39 and
	/// 44 to 49 unassigned.
	/// </summary>
	GuildFriendShip_Arena_Win = 40,		// 길드승급비 콜로세움 승,
	GuildFriendShip_Arena_Lose = 41,	// 길드승급비 콜루세우 패
	GuildFriendShip_GuildWar_Win = 42,	// 길드승급비 종전 승,
	GuildFriendShip_GuildWar_Lose = 43,	// 길드승급비 종전 패,
	GuildRaid_CombatStart = 50,			// 길드레이드 전투 시작
	GuildRaid_CombatEnd = 51,			// 길드레이드 전투 종료
	GuildRaid_BossCompleted = 52,		// 길드레이드 보스 색멸

	// 악세서리
	GetAccessory = 60,
	AccessoryPromote = 61,

	// MillRes_Force10
}

public enum ChatFilterType
{
	/// <summary>
	/// Unknown at -1 keeps Normal at 0; GuildTopNotice is 3 and End is 4.
	/// </summary>
	Unknown		= -1,
	Normal		= 0,
	Guild,
	GmTopNotice,
	GuildTopNotice,
	End
}

public enum ChatMsgType
{
	// Common
	GMNotice,
	GMTip,
	GMTopNotice,

	/// <summary>
	/// The first three members take 0 to 2, then each block starts at a multiple of ten:
	/// NormalEvent is 11, GuildEvent is 21 and GuildTopNotice is 22.
	/// </summary>
	NormalChat		= 10,
	NormalEvent,

	GuildChat		= 20,
	GuildEvent,
	GuildTopNotice,
	// Error
	ChatBlock		= 30
}

public enum ChatNotice_WhyFlag
{
	// 알 수 없음.
	Unknown,
	// 상점아이템
	ShopItem,
	// 사용아이템
	UseItem,
	// 영웅프래그먼트
	HeroFragment,
	// 영웅조합
	HeroCombine,
	// 전투
	Battle,
	// 악세 조각
	AccessoryFragment,
	// 악세 각성
	AccessoryPromote,
	// 이벤트
	Event,
}

public enum ChatProtocol
{
	/// <summary>
	/// M2C_Error at 100 has no C2M member with the same number.
	/// </summary>
	M2C_Error = 100,

	/// <summary>
	/// Each C2M request shares its number with the matching M2C message, so a received 110 reads as
	/// either name, both names compare equal, and a single switch cannot carry both labels.
	/// </summary>
	C2M_Ping = 101,
	M2C_Ping = 101,
	C2M_Connect = 110,
	M2C_Connect = 110,
	C2M_ChannelMove = 111,
	M2C_ChannelMove = 111,
	C2M_ChannelJoin = 112,
	M2C_ChannelJoin = 112,
	C2M_ChannelLeave = 113,
	M2C_ChannelLeave = 113,
	C2M_Chat = 120,
	M2C_Chat = 120,
	/// <summary>
	/// C2M_ChatTo at 121 is the only request with no M2C name at the same value.
	/// </summary>
	C2M_ChatTo = 121,
}

public enum CollectionCloseType
{ 
	AllLobby = 0,
	Season2,
}

public enum CombatIconType
{
	/// <summary>
	/// The icons run from 0 to 6 and none is 7, the last member rather than 0, so a default
	/// CombatIconType is scenario.
	/// </summary>
	scenario = 0,
	special,
	arena,
	expedition,
	daily,
	eventDungeon,
	exploration,

	none,
}

internal enum CombatPrepareAlignType
{
	/// <summary>
	/// internal limits this enum to its own assembly; Level is 0, Combat is 1 and Grade is 2.
	/// </summary>
	Level,
	Combat,
	Grade
}

//퀘스트 참고
public enum ConditionType
{
	//total quest & conditionGroup End
	Start = 0,
	//퀘스트 종료 퀘스트의 O,X 처리에 걸림.
	fail = 1,
}

public enum CombatStartSpriteType
{
	stamina,
	arenaPoint,
}

[System.Serializable]
public struct CompareVariableData
{
	public UnityEngine.GameObject parentObj;
	public UnityEngine.UI.Text varText;
}

public enum DailyDungeonDiff
{ 
	/// <summary>
	/// none is 0, so each difficultyN has the value N, up to difficulty13 at 13.
	/// </summary>
	none = 0,
	difficulty1,
	difficulty2,
	difficulty3,
	difficulty4,
	difficulty5,
	difficulty6,
	difficulty7,
	difficulty8,
	difficulty9,
	difficulty10,
	difficulty11,
	difficulty12,
	difficulty13,
}

internal enum DictionaryType
{ 
	actor,
	rune,
	acc,
}

public enum DisassembleRewardType
{
	/// <summary>
	/// none is -1, which keeps rune at 0 and itemRune at 1.
	/// </summary>
	none = -1,
	rune,
	itemRune,
}

public struct DungeonDropInfo
{
	/// <summary>
	/// A default instance has a null iconPath, zero for every ID, count, rewardType and grade, and
	/// isRandom set to false.
	/// </summary>
	public string iconPath;
	public int skillID1;
	public int skillID2;
	public int skillID3;
	public int runeSetID;
	public int actorID;
	public int itemID;
	public int rewardType;
	public int accessorySetID;
	public int count;
	public bool isRandom;
	public int minGrade;
	public int maxGrade;
}

public enum DungeonDropInfoType
{ 
	actor,
	rune,
	item,
}

/// <summary>
/// Awake1 is 0 and Awake5 is 4, so End is 5, the number of slots.
/// </summary>
public enum EAwakeSlot
{
	//각성 레벨
	Awake1 = 0, Awake2, Awake3, Awake4, Awake5,
	//끝
	End,
}

internal enum EExpTextType
{
	/// <summary>
	/// eType1 is pinned at 1 and eType2 follows at 2, so no member has the default value 0.
	/// </summary>
	eType1 = 1,
	eType2,
}

public enum EFFECT_ATTACH_TYPE
{
	ONCE_POSITION = 0,
	ATTACH,
	UPDATE,
}

public enum EFFECT_FORWARD_TYPE
{
	ACTOR = 0,
	PARENT,
	TEAM,
}

public enum EGuildSubWinType
{
	/// <summary>
	/// None is -1, so CreatedGuild sits at 0 and SelectFriendshipBattle at 8.
	/// </summary>
	None = -1,
	CreatedGuild = 0,
	EditGulidMember,
	GuildMember,
	GuildOption,
	MakeGuildMark,
	EditGuildMessage,
	DestroyGuild,
	AttendanceReward,
	SelectFriendshipBattle,
}

public enum ELoadSceneType
{
	/// <summary>
	/// LoadType_None is the default 0; LoadType_Name is 1 and LoadType_Index is 2.
	/// </summary>
	LoadType_None = 0,
	LoadType_Name,
	LoadType_Index,
}

public enum ESlotBorderType
{
	eNomal = 0,
	eBoss,
}

public enum EStarIcon
{
	/// <summary>
	/// The large icons take 0 to 5, Icon_Star_Middle_0 is 6, and the small icons take 7 to 12, so
	/// Icon_Star_Small_n is 7 plus n; End is 13.
	/// </summary>
	Icon_Star_L_0,//유물 5성 아이콘
	Icon_Star_L_1,
	Icon_Star_L_2,
	Icon_Star_L_3,
	Icon_Star_L_4,
	Icon_Star_L_5,

	Icon_Star_Middle_0,//가운데 들어갈 별

	Icon_Star_Small_0,
	Icon_Star_Small_1,
	Icon_Star_Small_2,
	Icon_Star_Small_3,
	Icon_Star_Small_4,
	Icon_Star_Small_5,

	End,
}

public enum EnterBattleBtnType
{
	None,
	Normal,
	Ticket,
	Two_Ticket,
}

public enum EnvScrollLayer
{
	/// <summary>
	/// None is -1, so Front_Bottom is 0 and Front_Top is 5; End is 6, the number of layers.
	/// </summary>
	None = -1,

	Front_Bottom,
	Front1,
	BG1,
	BG2,
	HideGroup,
	Front_Top,

	End
}

public enum EquipUnEquipType
{
	/// <summary>
	/// None is 0, Equip is 1, UnEquip is 2 and End is 3.
	/// </summary>
	None = 0,
	Equip,
	UnEquip,

	End
}

[System.Serializable]
public struct EventCameraSequenceInfo
{
	/// <summary>
	/// Unity serializes these nine fields when the struct is a field of a serialized object, and
	/// copying the struct duplicates all nine.
	/// </summary>
	public  float   moveDelayTime;
	public	float	moveTransTime;
	public	float	zoomDelayTime;
	public	float	zoomTransTime;
	public	float	delayTime;
	public	float	startSize;
	public	UnityEngine.Vector3	startPos;
	public	UnityEngine.Vector3	movePos;
	public	UnityEngine.Vector3	returnStartPos;

	/// <summary>
	/// Puts the camera at movePos (the sequence waits delayTime there before it returns).
	/// </summary>
	public void MoveCamera(UnityEngine.Camera _camera)
	{
		// Only the transform position is written, and it changes at once; the timing, size,
		// startPos and returnStartPos fields are not read here, so any waiting or return is left
		// to the caller, and a null camera throws before anything moves.
		_camera.transform.position = movePos;
	}
}

internal enum ExpeditionRewardState
{
	none = 0,
	receive,
}

public struct ExploreRewardInfo
{
	/// <summary>
	/// When the struct is created without values, isSuccess is false and reward holds the default
	/// of its type.
	/// </summary>
	public bool isSuccess;
	public ProtoDefine.GameProtocol.DefReward reward;
}

public enum ExploreType
{
	PossibleMission = 0,
	ProssingMission,
}

public enum ExtendType
{
	RuneSlot = 0,
	ActorSlot,
}

public enum FailDownload
{
	/// <summary>
	/// Every code is written out, from None at 0 to CRC at 4.
	/// </summary>
	None = 0,
	WWWError = 1,
	TimeOut = 2,
	NotReachable = 3,
	CRC = 4
}

internal enum FriendCategory
{ 
	friendList,
	friendAdd,
	friendReq,
}

public enum FriendListSortType
{
	/// <summary>
	/// max is 2, the number of sort orders declared before it.
	/// </summary>
	lastLogin,
	level,
	max
}

public enum FriendListType
{
	/// <summary>
	/// max is 7, the count of list types declared before it.
	/// </summary>
	friend,
	receiveFriendRequested,
	sendFriendRequest,
	recommandFriend,
	combatSystemFriend,
	combatRecommandFriend,
	combatFriend,
	max,
}

public enum GDE_AbilityType
{
	/// <summary>
	/// None is -1, so AddAttackPower is 0 and each line adds one up to RatioResistDispell at 70,
	/// which puts End at 71; inserting a member shifts every later value.
	/// </summary>
	None = -1,
	AddAttackPower,
	AddMagicPower,
	AddMaxHP,
	AddDefense,
	AddResist,
	RatioAttackPower,
	RatioMagicPower,
	RatioHit,
	RatioHaste,
	RatioCritical,
	RatioCritDamage,
	RatioMaxHP,
	RatioDodge,
	RatioDefense,
	RatioResist,
	RatioLifeSteal,
	RatioHeal,
	RatioEnergyRegen,
	RatioDamage,
	RatioPhysicalDamage,
	RatioMagicalDamage,
	RatioDamageReduction,
	RatioPhysicalReduction,
	RatioMagicalReduction,
	RatioMoveSpeed,
	RatioAllBaseAbilityFire,
	RatioAllBaseAbilityWater,
	RatioAllBaseAbilityEarth,
	AddStrength,
	AddAgility,
	AddInteligence,
	AddStamina,
	RatioStrength,
	RatioAgility,
	RatioInteligence,
	RatioStamina,
	AddMaxSkillCooltime,
	AddMaxHPByDefense,
	AddAttackPowerByDefense,
	AddAttackpowerByMaxHP,
	AddAttackPowerByAgility,
	AddMagicPowerByResist,
	AddDefenseByResist,
	AddResistByDefense,
	RatioDefenseByEnemyCount,
	RatioResistBadCondition,
	RatioResistCC,
	RatioPositionBonusDamage,
	RatioPositionBonusReduction,
	RatioBuffAttackPower,
	RatioBuffMagicPower,
	RatioBuffDefense,
	RatioBuffResist,
	RatioResistGoodCondition,
	DamageReflection,
	RatioRewardGold,
	AddAttackpowerByLostHP,
	RatioBuffElement,
	RatioArmorPenetration,
	AddMaxActiveSkillCooltime,
	AddDefenseByMaxHP,
	AddResistByMaxHP,
	PvPRatioDamage,
	PvPRatioDamageReduction,
	RatioResistCritical,
	RatioCritDamReduction,
	PhysicSkillPower,
	MagicSkillPower,
	RatioResistCCReduction,
	HpRecovery,
	RatioResistDispell,
    End
}

public enum GDE_AccessoryType
{
	/// <summary>
	/// Necklace through Bracelet take 0 to 3, and End is 4.
	/// </summary>
	None = -1,
	Necklace,
	Earring,
	Ring,
	Bracelet,
	End
}

public enum GDE_AchieveType
{
	/// <summary>
	/// Scenario_Clear is 0 and MaxLevel_Achieve is 13, so End is 14.
	/// </summary>
	None = -1,
	Scenario_Clear,
	Scenario_Perpect_Clear,
	Gold_Gain,
	Arena_Win,
	Arena_Winning_Streak,
	TeamArena_Win,
	TeamArena_Winning_Streak,
	Rune_Enchant_Count,
	Rune_Enchant_Achieve,
	Hero_Summon_Count,
	Hero_Promote,
	Hero_Max,
	Auto_Success,
	MaxLevel_Achieve,
	End
}

public enum GDE_ActionType
{
	/// <summary>
	/// Attack is 0 and Skill1 to Skill3 take 1 to 3, so each skill's number equals its value; End
	/// is 4.
	/// </summary>
	None = -1,
	Attack,
	Skill1,
	Skill2,
	Skill3,
	End
}

public enum GDE_ActorClass
{
	/// <summary>
	/// This class order sets the bit positions in ActorIgnoreClassFilter: Defense is 0, Material is
	/// 5 and End is 6.
	/// </summary>
	None = -1,
	Defense,
	Melee,
	Range,
	Magic,
	Support,
	Material,
	End
}

public enum GDE_ActorElement
{
	/// <summary>
	/// Fire is 0 and Dark is 4, with End at 5; the order matches the ActorIgnoreElementFilter bits.
	/// </summary>
	None = -1,
	Fire,
	Water,
	Earth,
	Light,
	Dark,
	End
}

public enum GDE_ActorMaterialType
{
	None = -1,
	AvatarAwaken,
	AvatarResetAwaken,
	AvatarMaxLevel,
	AvatarLeaderSkill,
	AvatarTrans,
	End
}

public enum GDE_AddDamageType
{
	/// <summary>
	/// TargetMaxHP is 0 and TargetDot is 7, so End is 8.
	/// </summary>
	None = -1,
	TargetMaxHP,
	MyMaxHP,
	MyDefense,
	MyResist,
	TargetCurHP,
	TargetLostHP,
	TargetBadCondition,
	TargetDot,
	End
}

public enum GDE_AffectProcType
{
	None = -1,
	HitCritical,
	Kill,
	MultiProc,
	End
}

public enum GDE_AffectResultType
{
	/// <summary>
	/// Damage is 0 and MagicalShield is 5, so End is 6.
	/// </summary>
	None = -1,
	Damage,
	Heal,
	Buff,
	Shield,
	PhysicalShield,
	MagicalShield,
	End
}

public enum GDE_AffectType
{
	/// <summary>
	/// DoT is 0 and Taunt is 7, so End is 8.
	/// </summary>
	None = -1,
	DoT,
	CC,
	Heal,
	Shield,
	Buff,
	Debuff,
	TimeBomb,
	Taunt,
	End
}

public enum GDE_AreaEffectType
{
	None = -1,
	Single,
	Circle,
	Front,
	RushKnockBack,
	End
}

public enum GDE_CollectionType
{
	None = -1,
	CT_Fire,
	CT_Water,
	CT_Earth,
	CT_Light,
	CT_Dark,
	CT_Material,
	End
}

public enum GDE_CombatResultType
{
	None = -1,
	Victory,
	Defeat,
	End
}

public enum GDE_ConditionType
{
	/// <summary>
	/// None is -1 and each line adds one, so DoT_Poison is 0, Heal is 11 and
	/// Buff_Dec_AttackMagicPower is 72, which leaves End at 73.
	/// </summary>
	None = -1,
	DoT_Poison,
	DoT_Bleed,
	DoT_Burn,
	CC_Stun,
	CC_Airborne,
	CC_Silence,
	CC_Sleep,
	CC_Charm,
	CC_Root,
	CC_Polymorph,
	CC_Stone,
	Heal,
	Shield_All,
	Shield_Physic,
	Shield_Magic,
	Buff_Blind,
	Buff_Inc_Defense,
	Buff_Inc_Haste,
	Buff_Dec_Defense,
	Buff_Dec_Haste,
	Buff_Inc_Resist,
	Buff_Dec_Resist,
	Buff_Inc_EnergyRegen,
	Buff_Dec_EnergyRegen,
	HealByMaxHP,
	Buff_Inc_AttackPower,
	Buff_Dec_AttackPower,
	Buff_Inc_DamageReduction,
	Buff_Dec_DamageReduction,
	Buff_Inc_Heal,
	Buff_Dec_Heal,
	Buff_Inc_Critical,
	Buff_Dec_Critical,
	Buff_Inc_CriticalDamage,
	Buff_Dec_CriticalDamage,
	Buff_Inc_LifeSteal,
	Buff_Dec_LifeSteal,
	Buff_Inc_Dodge,
	Buff_Dec_Dodge,
	Buff_Inc_MagicPower,
	Buff_Dec_MagicPower,
	TimeBomb,
	CC_Freezing,
	Taunt,
	Shield_All_ByMaxHP,
	Shield_All_HitCount,
	Buff_Resist_CC,
	Buff_Resist_BadCondition,
	Buff_Resist_GoodCondition,
	Shield_All_ByMyMaxhP,
	Shield_Physic_ByMyMaxhP,
	Shield_Magic_ByMyMaxhP,
	HealByMyMaxHP,
	DamageReflection,
	Dot_CopiousBleed,
	Dot_DeadlyPoison,
	Slow,
	hemostasis,
	CC_Stun_Push,
	CC_Stun_Pull,
	HealByDefense,
	CC_Stun_Loc_Mov,
	Stiffen,
	HealByStruckMagic,
	HealByStruckPhysic,
	HealByStruck,
	Buff_Inc_RatioDamage,
	Buff_Dec_RatioDamage,
	Buff_Inc_RatioArmorPenetration,
	Buff_Dec_RatioArmorPenetration,
	RatioResistDispell,
	RatioResistDispell_debuff,
	Buff_Dec_AttackMagicPower,
	End
}

public enum GDE_DailyRewardType
{
	/// <summary>
	/// EvolutionFirstGrade5 is 0 and EvolutionRepeatGrade6 is 4, so End is 5.
	/// </summary>
	None = -1,
	EvolutionFirstGrade5,
	EvolutionFirstFireGrade6,
	EvolutionFirstWaterGrade6,
	EvolutionFirstEarthGrade6,
	EvolutionRepeatGrade6,
	End
}

public enum GDE_DamageType
{
	/// <summary>
	/// Physic is 0, Magic is 1 and End is 2.
	/// </summary>
	None = -1,
	Physic,
	Magic,
	End,
}

public enum GDE_DialogType
{
	None = -1,
	Player,
	Actor,
	EventOwner,
	End
}

public enum GDE_DifficultyType
{
	/// <summary>
	/// Easy to Hell take 0 to 3, then Special1 to Special13 take 4 to 16, so SpecialN is N plus 3;
	/// End is 17.
	/// </summary>
	None = -1,
	Easy,
	Normal,
	Hard,
	Hell,
	Special1,
	Special2,
	Special3,
	Special4,
	Special5,
	Special6,
	Special7,
	Special8,
	Special9,
	Special10,
	Special11,
	Special12,
	Special13,
	End
}
