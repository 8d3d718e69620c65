using GDS_ClientDefine;
using UnityEngine;

// 게임관련 상수 정의.

public class GameConst
{
    // 폰트
    public static Color StruckColor_Normal = new Color(1.0f, 1.0f, 1.0f);    // 흰색
    public static Color StruckColor_Fire = new Color(1.0f, 0f, 0f);     // 붉은색
    public static Color StruckColor_Water = new Color(0f, 0f, 1.0f);      // 파란색
    public static Color StruckColor_Earth = new Color(0f, 1.0f, 0f);     // 녹색

    public static Color AffectColor_Poison = new Color(0f, 0.2f, 0f); // 검은 녹색
    public static Color AffectColor_Bleed = new Color(0.2f, 0f, 0f); // 검은 붉은색
    /// <summary>
    /// Breath uses the same dark red as Bleed, so on screen the two look the same.
    /// </summary>
    public static Color AffectColor_Breath = new Color(0.2f, 0f, 0f); // 검은 붉은색
    public static Color AffectColor_Stone = new Color(0.2f, 0.2f, 0.2f); // 검은 회색
    public static Color AffectColor_Freeze = new Color(0.3f, 0.3f, 1f);   // 엷은 파란색

    // 기본 해상도
    public const float BASE_RESOLUTION_X = 1280f;
    public const float BASE_RESOLUTION_Y = 720f;

    /// <summary>
    /// A fixed step of 0.04 seconds gives 25 updates per second of game time.
    /// </summary>
    public const float FIXED_UPDATE_DELTA_TIME = 0.04f; // 0.04sec
 


    public const int MAX_RUNE_ENCHANT_LEVEL = 15;

    // 엑터 최대 수
    public const int BATTLE_ACTOR_MAX_COUNT = 5;

    // 팀 최대 수
    public const int BATTLE_TEAM_MAX_COUNT = 5; // 라이딩 팀 포함

    // 일반 팀 최대 수 (라이딩 팀 제외)
    public const int NORMAL_TEAM_MAX_COUNT = 5;

    // 일반 팀당 최대 수
    public const int NORMAL_MEMBER_MAX_COUNT = 5;

    // 탐험 팀당 최대 수
    public const int EXPLORATION_MEMBER_MAX_COUNT = 3;

    // 개인 PVP 팀당 최대 수
    public const int SINGLE_ARENA_MEMBER_MAX_COUNT = 5;
    public const int SINGLE_ARENA_DEFENSE_MEMBER_MAX_COUNT = 5;

    // 연합 PVP 팀당 최대 수
    public const int TEAM_ARENA_MEMBER_MAX_COUNT = 15;

    // 원정대 최대 수
    public const int EXPEDITION_MEMBER_MAX_COUNT = 15;

    // 일반 팀의 전투 가능한 팀 인덱스 최대.  몇번 팀인지 확인용. 
    public const int BATTLE_TEAM_MAX_INDEX = 3; // 0에서 시작하므로 3이면 0,1,2,3한팀 4팀이 최대.

    // 닉네임 최소 제한 갯수.
    public const int NICK_NAME_LIMIT_LENGTH = 2;

    public const int EXPLORATION_ACTOR_MAX_COUNT = 5;


    public const int BATTLE_EXPEDITION_MEMBER_MAX_COUNT = 15;
    public const int BATTLE_FIELD_MAX_COUNT = 3;


    public const int MAX_PROMOTE_ITEM_SLOT_COUNT = 5; // 승급아이템 슬롯 최대개수 

    public const int CONTENT_UNLOCK_SAVE_ID = 1000;
    public const int STAGE_UNLOCK_SAVE_ID = 2000;
    public const int SAVE_REVIEW = 3000;
    public const int SAVE_PROLOGUE = 3001;
    /// <summary>
    /// The save IDs are spaced in blocks of 1000 or 100, so a new marker should take an unused
    /// value that does not fall inside another block.
    /// </summary>
    public const int BEGINNER_LAST_SCENARIO_ID = 4000;
    public const int BEGINNER_FIRST_OPEN = 4100;
    public const int FIRST_ACTOR_MAX_LEVEL = 6000;
    public const int SCENARIO_FIRST_CLEAR = 7000;

    /// <summary>
    /// ShowTutorialMinDownload is a float so it can be compared with a fractional download
    /// progress.
    /// </summary>
    public const float ShowTutorialMinDownload = 100f;

    public const int SCENARIO_HARD_ID = 100;
    public const int SCENARIO_HELL_ID = 200;

    // 월드맵 최대수
    public const int WORLD_MAX_COUNT = 15;

    // 시나리오 최대수
    public const int SCENARIO_MAX_COUNT = 3;


    // 스테이지 최대수
    public const int MAP_SPECIAL_DUNGEON_MAX_COUNT = 5;
    /// <summary>
    /// Each scenario holds up to 10 stages.
    /// </summary>
    public const int MAP_MAX_COUNT = 10;     // 시나리오당 10스테이지
    public const int MAP_RAID_MAX_COUNT = 5;

    // Stage Easy Hard Hell
    public const int MAP_CLEAR_LEVEL_MAX = 3;

    // 특별보상 스테이지
    public const int MILEAGE_REWARED_VIEW = 32;

    // 시나리오
    public const int SCENARIO_DIFFICULTY_MAX_COUNT = 3;  // Hell이 최대
    public const int EXPEDITION_REWARD_COUNT = 3;  // 원정대보상  갯수



    // 배틀 class시작
    public const int PLAYER_MAX_GRADE = 6; // 최대 엑터 등급 수
    public const int PLAYER_MAX_AWAKE_LEVEL = 5; // 최대 각성 스킬 레벨

    public const int FIELD_GIRD_ROW_COUNT = 5; // 전장 행 길이.

    public const int DAILY_DUNGEON_MAX_COUNT = 1;   // 일일던젼 최대 갯수.
    /// <summary>
    /// Daily dungeon tokens reset only from this map level up, so maps at level 12 or below keep
    /// their count across days.
    /// </summary>
    public const int DAILY_DUNGEON_MAP_MAX_LEVEL = 13;   // 양날개무기 일일던젼 증표 초기화 레벨 (12이하면 일일 초기화 안 됨)

    public const int RUNE_LIMIT_GRADE = 5;
    public const int ACCESSORY_LIMIT_GRADE = 5;

    // 필드 가로 크기
    public const float FIELD_GRID_WIDTH_SIZE = 1f;

    // 필드 세로 크기
    public const float FIELD_GRID_HEIGHT_SIZE = 2f;

    // 필드 가로 크기 절반
    public const float FIELD_GRID_WIDTH_HALF = FIELD_GRID_WIDTH_SIZE * 0.5f;

    // 필드 세로 크기 절반
    public const float FIELD_GRID_HEIGHT_HALF = FIELD_GRID_HEIGHT_SIZE * 0.5f;

    // 보정치 X
    public const float FIELD_CLAMP_MARGIN_X = 0.8f;

    // 시작 지점 열 개수
    public const int BATTLE_START_POS_COLUMN_COUNT = 5;

    // 시작 지점 최대 개수.
    public const int BATTLE_START_POS_MAX_COUNT = BATTLE_START_POS_COLUMN_COUNT * 5;

    // 시작 라인 최대 넓이
    public const float BATTLE_START_GIRD_MAX_WIDTH = 5f;

    public const int BATTLE_SORT_ORDER_MAX_COUNT = 5;


    // HUD 관련 ==============================================
    public const float ACTOR_HUD_HP_BAR_SHOW_TIME = 5.0f;   // 엑터 HUD에서 HP바 보여지는 시간

    // Tag 관련 ==============================================
    public const string PLAYER_TAG = "Player";
    public const string ENEMY_TAG = "Enemy";
    public const string TERRAIN_TAG = "Terrain";
    public const string RANDER_TARGET_LAYER = "RenderTarget";
    public const string SKIP_PREFAB_NAME = "None";

    // Multi Language =====================================
    public const string LOCALIZE_STR_DESC = "_desc";
    /// <summary>
    /// This is a key prefix: the world map ID is appended to it to form a localization key.
    /// </summary>
    public const string LOCALIZE_STR_WORLD_MAP = "worldmap_";

    // SKILL 관련 ========================================

    public const float ACTOR_GLOBAL_COOLTIME = 0.1f;     // 엑터 글로벌 쿨타임
    public const float ACTOR_ENERGY_REGEN_TIME = 1f;        // 1초당 전투력(화력) 단위

    public const int RATIO_ENERGY_BALL_DROP = 50;

    // ACTOR 관련 =======================================
    // 일반공격 넉백 관련 ==============
    public static int NORMAL_ATTACK_KNOCKBACK = 0;  //  일반공격시 뒤로가기 거리
    public const float NORMAL_ATTACK_KNOCKBACK_DISTANCE = 0.5f;
    //
    public const float ACTOR_MIN_DISTANCE = 0.1f;        // 엑터 최소 거리.
    /// <summary>
    /// This must stay equal to ACTOR_MIN_DISTANCE squared; 0.1 * 0.1 gives 0.01, and a change to
    /// one without the other makes the two checks disagree.
    /// </summary>
    public const float ACTOR_MIN_DISTANCE_SQARED = 0.1f*0.1f; // 엑터 최소 제곱 거리.

    public const int MAX_RUNE_RANDOM_OPTION_COUNT = 5; // 한 룬의 랜덤 옵션 최대 수
    public const int MAX_Accessory_RANDOM_OPTION_COUNT = 5; // 한 장신구의 랜덤 옵션 최대 수

    public const float MaxAttackAniSpeed = 1.1f;

    /// <summary>
    /// This holds 0.5 * 0.5, so arrival is checked against the squared distance with no square
    /// root; changing the reach means squaring the new value.
    /// </summary>
    public const float Projectile_Goal_LengthSquared = 0.25f; //0.25 = 0.5 * 0.5 : 목표 도달 체크 거리의 제곱.

    public const float ACTOR_HUD_OFFSET_Y_INFLUENCE  = 0.0f; // 주술 Hud Offset
    public const float ACTOR_HUD_OFFSET_Y_DIALOG = 0.5f; // 대화 Hud Offset

    // Sound
    public const string BGM_Default_Lobby = "default_lobby";
    public const string BGM_Battle_Victory = "victory_bgm";
    public const string BGM_Battle_Defeat = "defeat_bgm";

    // 일반 공격 True 아이디
    public const int DEFAULT_SUPPLY_SKILL_ID1 = 1;
    public const int DEFAULT_SUPPLY_SKILL_ID2 = 100;
    public const int DEFAULT_SUPPLY_SKILL_ID3 = 200;

    // SpecialDungeon 개방 레벨
    public const int SPECIAL_DUNGEON_ACCOUNT_LEVEL = 10;

    public const int MAX_SPECIAL_POINT = 100;           // 특별 포인트 MAX
    public const int KILL_SPECIAL_POINT_REGEN = 7;      // 적 처치시 특별 포인트 회복량

    // attack cool
    public const float FIRST_ATTACK_COOL_TIME = 1.6f;        //  일반 공격 이후 다시 시전 될 때까지 시간 재설정. 
    public const float FIRST_ATTACK_COOL_INTERVAL = 0.2f;        //  일반 공격시 타임라인이 올라가는 최소 쿨타임. 

    // Skill 관련 =======================================

    // Actor
    public const float ACTOR_PAUSE_SPEED = 0.05f;    // 스킬시전시 캐릭터 정지
    public const float ACTOR_SKILL_SPEED = 1.0f;    // 스킬시전시 캐릭터 스킬 속도.
	/// <summary>
	/// This is const false, so branches that test it are dropped at compile time rather than
	/// switched at runtime.
	/// </summary>
	public const bool ACTOR_SKILL_EFFECT = false;	// 액터 스킬 효과 사용 여부


    // Player
    public const int PLAYER_SKILL_COUNT_MIN = 5; // 플레이어 스킬 보유 최소 개수
    public const int PLAYER_SKILL_COUNT_MAX = 5; // 플레이어 스킬 보유 최대 개수

    // Enemy
    public const int ENEMY_SKILL_COUNT_MIN = 0; // 적 스킬 보유 최소 개수
    /// <summary>
    /// Both limits are 0, so enemies hold no skills from this setting.
    /// </summary>
    public const int ENEMY_SKILL_COUNT_MAX = 0; // 적 스킬 보유 최대 개수

    public const int ENEMY_CAMERASKIPCOUNT = 3;
    public const int MY_CAMERASKIPCOUNT = 1;

    public const int BACKGROUNDEFFECT_COUNT = 3;    // 배경효과 유지 카운트.


    public const float ROTATE_TO_TARGET_LIMIT_DEGREE = 45.0f;   // 엑터의 방향이 회전하여 타겟을 바라보도록 하는 각도 한계치

    public const string TUTORIAL_LAYER = "Tutorial"; // 튜토리얼시 활성화 상태가 되는 레이어 이름.

    // 소생관련
    public const float RIVEVE_WAIT_TIME = 3.0f;     // 다건 사망하면 시간포인트에서부터 이 시간이 추가되서 대기된다.
    public const string REVIVE_EFFECT = "resurrection_skill_01";
    public const string REVIVE_SOUND = "m_spell_hit_light03";
    public const string TIME_BOMB_EFFECT = "explosion_hit_01_red";
    public const string TIME_BOMB_SOUND = "m_explosion_normal_small01";


    // Gacha
    public const int SHOP_RANDOM_TRIGGER_COUNT = 10; // 10회 뽑기 

	// 연속 출석
	public const int MAX_BEGINNER_ATTENDANCE_DAY = 8;

    // Guild
    // 사용되는 상수 =======================================
    // 공통처리는 이 상수(수치)를 조합하여(예-2배?) 사용하십시요.
    // 길드명 최소, 최대 길이 제한이 다른 이유는 잠재적 오류대비
    public const int GUILD_NAME_MIN_LENGTH = 2;
    public const int GUILD_NAME_MAX_LENGTH = 12;
    public const int GUILD_INTRO_MSG_MAX_LENGTH = 200;

    // 길드 공지 최대 글자 수
    public const int GUILD_NOTICE_MAX_LENGTH = 200;

    public const int GUILD_RECIVE_MAX_COUNT = 50;

    public const int MAX_GUILD_POST_DESCRIPTION = 100;
    
    //길드 게시판 글 한번에 전달 되는 최대 갯수 
    public const int GUILD_POST_ONCE_REQUEST_COUNT = 10; // 0일때 전체. 

    // 길드 개시판 최대 길이;
	public const int MAX_GUILD_POST_COUNT = 100;

    // 길드 워 정보
    public const int GUILD_WAR_MAP_ID = 1301;
    public const int MAX_COUNT_GUILDWAR_DEFENSE_GROUP = 5;
    public const int MAX_COUNT_GUILDWAR_DEFENSE_MEMBER = 5;

    // 길드 시즈
    public const int GUILD_SIEGE_MEMBER_MAX_COUNT = 10;
    public const int BATTLE_LIMIT_TIME_GUILD_SIEGE = 300;

    public const int MAX_SEASON_PER_GUILD_WAR_COUNT = 6;

    public const int GUILD_SIEGE_TOWER_MAX_COUNT = 10;

    public const int GUILD_RAID_MEMBER_MAX_COUNT = 10;          // 길드 레이드 플레이어수 

    // 승급
    public const int AWAKE_SKILL_UPGRADE_MAX_LEVEL = 5;             // 최대 각성 단계 
    public const int AWAKE_SKILL_UPGRADE_INGREDIENT_MAX_COUNT = 2;  // 한 각성단계당 필요한 재료 종류 숫자 


    /// <summary>
    /// 항상 보관하는 아템
    /// </summary>
	public const int SPECIAL_SCROLL_1 = 26;
	/// <summary>
	/// SPRCIAL_SCROLL_2 is spelled as it stands, and code that uses it has to use this exact name.
	/// </summary>
	public const int SPRCIAL_SCROLL_2 = 27;

    // 연승의 탑
    public const float WAIT_CONTINUE_TIME = 2.0f;   // 연승의 탑 공격 대기중 표시 시간.
    /// <summary>
    /// Every fifth floor is a boss floor, so floors 5, 10, ... up to ENDLESS_TOWER_END_FLOOR at 100
    /// give twenty boss floors.
    /// </summary>
    public const int ENDLESS_TOWER_BOSS_FLOOR = 5;  // 5Stage 에 한번씩 보스
    public const int ENDLESS_TOWER_END_FLOOR = 100;  // 마지막 층

    /// <summary>
    /// Shop
    /// </summary>
    public const int RATIO_REWARD_GOLD_ACTOR_ID = 646;

    /// <summary>
    /// 조각 이벤트 관련
    /// </summary>
    public const int ACTOR_PIECE_EVENT_ACTOR_ID = 825;
    public const int ACTOR_PIECE_EVENT_ACTOR_BUNDLE_ID = 82;
    
    /// <summary>
    /// 스타터팩관련
    /// </summary>
    public const int LOBBY_STARTER_PACK_ID = 1;
    public const string RANDOM_RUNE_PATH = "rune_0_0";

    // 강화
    public const int MAX_ACCESSORY_MATERIAL_ENHANCE = 10;

    //// 소환
	public const int SUMMON_ACC_ITEM_NOMAL = 3002;
	public const int SUMMON_ACC_ITEM_SPECIAL = 3001;
	public const int SUMMON_ACC_SHOP_ITEM_NOMAL = 4001;
	public const int SUMMON_ACC_SHOP_ITEM_SPECIAL = 4002;

	public const int SUMMON_ACT_ITEM_NOMAL = 2002;
	public const int SUMMON_ACT_ITEM_SPECIAL = 2001;
	public const int SUMMON_ACT_SHOP_ITEM_NOMAL = 1001;
	public const int SUMMON_ACT_SHOP_ITEM_SPECIAL = 1002;

    public const int SUMMON_ACT_ITEM_TUTORIAL = 2007;

	// 변신시 보정치 0과 만렙의 차이점 레벨
	public const int TRANS_CORRECTION_LEVEL = 4;

    public enum GoogleAchiveTypeNumber : int
    {
        GOOGLE_ACHIEVE_1 = 5001,
        GOOGLE_ACHIEVE_2 = 5002,
        GOOGLE_ACHIEVE_3 = 5003,
        GOOGLE_ACHIEVE_4 = 5004,
        GOOGLE_ACHIEVE_5 = 5005,
        GOOGLE_ACHIEVE_6 = 5006,
        GOOGLE_ACHIEVE_7 = 5007,
        GOOGLE_ACHIEVE_8 = 5008,
        GOOGLE_ACHIEVE_9 = 5009,
        GOOGLE_ACHIEVE_10 = 5010,
        GOOGLE_ACHIEVE_11 = 5011,
        GOOGLE_ACHIEVE_12 = 5012,
        GOOGLE_ACHIEVE_13 = 5013,

        /// <summary>
        /// End is one past the last achievement and bounds loops over the range; a new entry has to
        /// be added before it and End moved up by one.
        /// </summary>
        End = 5014, // 끝
    };
}
