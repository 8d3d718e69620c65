using System.Collections.Generic;
using ProtoDefine.GameProtocol;

	/// <summary>
	/// Per-slot record for a random shop item; Clear zeroes every field and drops the ability list,
	/// so a cleared slot carries no abilities.
	/// </summary>
	public struct RandomShopItemInfo
	{
		public int seqID;
		public int scriptID;
		public bool isBuy;
		public bool islock;
		public int runeId;
		public List<DefAbility> abilList;


	        public void Clear()
	        {
	                seqID = 0;
	                scriptID = 0;
	                isBuy = false;
	                islock = false;
	                runeId = 0;
	                abilList = null;
	        }
	}

/// <summary>
/// Command keys sent to the server as developer cheats; each constant is the literal command word,
/// so renaming a value changes what the server receives.
/// </summary>
public class ServerCheatKey
{
	// Owner System
    public const string IsGrow = "sdf";						//:꼬마 캐릭터 상태	// 입력 값 : grow name (dropoff)

	public const string SetGold = "setgold";				//:골드
    public const string SetCash = "setcash";				//:유료재화
    public const string SetHonorPoint = "sethonorpoint";	//:명예포인트
    public const string SetValorPoint = "setvalorpoint";	//:과거 포인트
    public const string SetFriendPoint = "setfriendpoint";	//:우정포인트
    public const string SetStamina = "setstamina";			//:스태미나
    public const string SetArenaTicket = "setarenaticket";	//:아레나 티켓
    public const string SetTeamArenaTicket = "settarenaticket";	//:아레나 티켓
    public const string SetSupply = "setsupply";			//:보급품
    public const string SetToken = "setdtoken";				//:토큰
    public const string SetRuneDust = "setrunedust";		//:룬먼지
    public const string SetTeamLevel = "setlv";				//:팀 레벨
    public const string SetTeamExp = "setexp";				//:팀 경험치
    public const string SetArena = "setarena";				//:아레나
    public const string SetTeamArena = "settarena";			//:아레나
    /// <summary>
    /// The argument order here is positional; the stats after SkillLevel are joined by '%' in
    /// exactly the listed order.
    /// </summary>
    public const string ArenaEnemy = "arenaenemy";			//:아레나 상대 설정	// 입력 값 EnemyName EnemyLevel EnemyHeroID RuneCount GroupModelID SkillLevel%Atk%Hp%Def%Cri%CriPro%ConPro%DodPro%Pen%AtkPower%DefPower%Hit%Tnc
    public const string SetPointMax = "setpointmax";		//:북두성군 최대 포인트 올리기
    public const string Unregiste = "unreg";				//:게임 탈퇴
    public const string CopyAcc = "copyacc";				//:복사계정 만들기	>< 따로 볼수가 없음.
    public const string Logout = "logout";					//:로그아웃
    public const string DailyMissionReset = "dmreset";		//:데일리 미션 초기화
    public const string WeeklyMissionReset = "wmreset";		//:위클리 미션 초기화
    public const string AchievementReset = "amreset";		//:업적 초기화
    public const string DailyMissionCount = "dmcount";		//:데일리 카운트
    public const string WeeklyMapCount = "wmcount";			//:위클리 카운트
    public const string AcceptMapCount = "amcount";			//:업적 카운트
    public const string SetInven = "setinven";				//:인벤토리 설정
    public const string GetHero = "gethero";				//:영웅 받기
    public const string GetRune = "getrune";				//:룬 받기
    public const string GetItem = "getitem";				//:아이템 받기
    /// <summary>
    /// DailyMapNoLimit and DailyMapReset share the same string, so sending either one issues the
    /// same command.
    /// </summary>
    public const string DailyMapNoLimit = "dailymapreset";	//:일일맵 초기화
    public const string DailyMapReset = "dailymapreset";	//:일일맵 초기화
    public const string DailyMapOpen = "dailymapopen";		//:일일맵 오픈
    public const string SpecialMapOpen = "specialmapopen";	//:특별맵 오픈
    public const string HeroDungeonMapOpen = "herodungeonopen";	//:영웅던전 오픈
    public const string ClearAllMap = "clearallmap";		//:맵 클리어 하기 모두	// 입력 값 : AD,TOWER,DAILY,HERO
    public const string ClearMap = "clearmap";				//:맵 클리어 하기 스테이지별	// 입력 값 : AD,TOWER,DAILY,HERO 스테이지 별		>> WorldID(맵 스테이지 그룹 번호) 같다면 제공. 다르면 제공 안함.
    public const string SetExplore = "setexplore";			//:일반 탐색 설정	// 입력 값 : Simple, Adventurous	Infinite 두배 확률임
    public const string ExploreFail = "explorefail";		//:탐색 실패 설정
	public const string SendMail = "sendmail";             //:메일 보내기	
	public const string TutorialReset = "tutorialreset"; //:튜토리얼 초기화	
    public const string SetAttend = "setattend";            //:출석일 초기화

    public const string ResetArenaRank = "arenarankreset";
    public const string ResetTeamArenaRank = "tarenarankreset";
    public const string SetArenaRank = "arenarankset";
    public const string SetTeamArenaRank = "tarenarankset";
    public const string ResetFriend = "friendreset";
    public const string FriendCount = "friendcount";
    public const string CheckCombatPower = "combatpower";
    public const string shopClear = "shopclear";
    public const string GetExp = "getexp"; // Hero Exp
    public const string ArenaReset = "arenareset";
    public const string TArenaReset = "tarenareset";
    public const string AllUnlock = "allunlock";
    public const string GetPack = "getpack";
    public const string GetRewardRandom = "getrewardrandom";
    /// <summary>
    /// The constant name and its command word differ, so search by the string value when tracing
    /// server handling.
    /// </summary>
    public const string GetRuneFixedAbility = "getrune3";
    public const string RuneUpgradeAll = "runeupgradeall";
    public const string RuneRemoveAlll = "runeremoveall";
    /// <summary>
    /// wminc and wmdec are paired counters for the web mission; wmclear and wmrget act on the same
    /// mission state.
    /// </summary>
    public const string WebMissionPSet = "wminc"; // +1 ServerWebMissionCheack
    public const string WebMissionCSet = "wmdec";
    public const string WebMissionClear = "wmclear";
    public const string WebMissionRGet = "wmrget";
    public const string GetHeroLeader = "getheroleader";

    public const string HeroClear = "heroclear";
    public const string RuneClear = "runeclear";
    public const string ItemClear = "itemclear";
    public const string GuildMemberClear = "guildmemberclear";
    public const string GuildMemberFull = "guildmemberfull";
    public const string GuildJoinFull = "guildjoinfull";
    public const string GuildTime = "guildtime";
    public const string GWarDeck = "gwardeck";
    public const string GWarReset = "gwarreset";
    public const string GWarFinish = "gwarfinish";
    public const string GWarHP = "gwarhp";
    public const string SetGuildPoint = "setguildpoint";
    public const string SetEndlessTicket = "setendlessticket";
    public const string ClearEndless = "clearendless";
    public const string Noblesse = "noblesse";
    public const string Poor = "poor";
    
    //그레이트 레이드
    public const string SetGRaidTicket = "graidticket";
    public const string SetGRaidStage = "graidstage";
    public const string SetGRaidReward = "graidreward";
    public const string Setmile = "setmile";
    public const string SetmileDrop = "setmiledrop";
    public const string SetGRaidLastBoss = "graidlastboss";
    //시즌2
	public const string Season2reward = "season2reward";


    public const string SetMArena = "setmarena";			//:몬스터 아레나
    public const string SetMArenaTicket = "setmarenaticket";
    public const string MArenaReset = "marenareset";

	//어몬드 레이드
	public const string AncientOpen = "agraidopen";			// Ancient Graid Open

    public const string WArenareset = "warenareset";
    public const string SetWArenaticket = "setwarenaticket";
    public const string SetWArena = "setwarena";

    #region | Nier |
    public const string GetAcc = "getacc";                          // 계정 받기
    public const string AccClear = "accclear";						// 계정 리셋
    #endregion | Nier |

}
