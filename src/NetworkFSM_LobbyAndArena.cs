/*
 * Network state-machine states that each rebuild the NetworkMgr whitelist of allowed protocol ids
 * on Enter. Every Enter first clears the previous list and then adds the always-allowed set. Only
 * after that does it add the ids for its own state, so nothing allowed by an earlier state carries
 * over. Each state is a single shared instance with no fields, reached through Instance. Execute
 * and Exit do nothing, so the whitelist stays in force until the next state's Enter replaces it.
 */
using UnityEngine;

/// <summary>
/// Lobby state, with by far the largest whitelist: standalone ids plus the hero, rune, shop,
/// friend, chat, explore, temple, guild, guild war, guild raid and accessory groups.
/// </summary>
public class NetworkFSM_Lobby : FSMState<NetworkMgr>
{
	/// <summary>
	/// States hold no per-owner data, so one instance can serve any NetworkMgr.
	/// </summary>
	static readonly NetworkFSM_Lobby instance = new NetworkFSM_Lobby();
	private NetworkFSM_Lobby() {}

	public static NetworkFSM_Lobby Instance
	{
		get
		{
			return instance;
		}
	}
	public override void Enter( NetworkMgr owner )
	{
		// Set before the list is rebuilt, so CurrentState already reads Lobby while protocols are
		// being added.
		owner.CurrentState = NetState.Lobby;
		// Clearing first is what removes protocols allowed by the previous state; without it they
		// would stay allowed in the lobby.
		owner.ClearAllowProtocol();
        
        owner.AddAllowProtocol_Always();
		
		owner.AddAllowProtocol( 101 );
		owner.AddAllowProtocol( 104 );
        owner.AddAllowProtocol( 111 );
        owner.AddAllowProtocol( 210 );
        owner.AddAllowProtocol( 215 );
        owner.AddAllowProtocol( 211 );
        owner.AddAllowProtocol( 212 );
        owner.AddAllowProtocol( 213 );
        owner.AddAllowProtocol( 214 );
        owner.AddAllowProtocol( 216 );
        owner.AddAllowProtocol( 300 );
        // Hero ids are grouped in a private helper of this class, unlike the rune, shop and friend
        // groups, which are methods on NetworkMgr.
        AddAllowProtocol_Hero( owner );
        owner.AddAllowProtocol_Rune();
        owner.AddAllowProtocol( 220 );
        owner.AddAllowProtocol( 605 );
        owner.AddAllowProtocol( 604 );
        owner.AddAllowProtocol( 311 );
        owner.AddAllowProtocol( 600 );
        owner.AddAllowProtocol( 601 );
        owner.AddAllowProtocol( 606 );
        owner.AddAllowProtocol( 603 );
        owner.AddAllowProtocol( 602 );
        owner.AddAllowProtocol( 313 );
        owner.AddAllowProtocol( 610 ); 
        owner.AddAllowProtocol( 611 ); 
        owner.AddAllowProtocol( 615 ); 
        owner.AddAllowProtocol( 613 ); 
        owner.AddAllowProtocol( 645 ); 
        owner.AddAllowProtocol( 644 );
        owner.AddAllowProtocol( 316 ); 
        owner.AddAllowProtocol( 640 ); 
        owner.AddAllowProtocol( 641 ); 
        owner.AddAllowProtocol( 646 ); 
        owner.AddAllowProtocol( 643 ); 
        owner.AddAllowProtocol( 318 ); 
        owner.AddAllowProtocol( 616 ); 
        owner.AddAllowProtocol( 617 ); 
        owner.AddAllowProtocol( 619 ); 
        owner.AddAllowProtocol( 618 ); 
        // The shop group is also added by every other state in this file, so shop protocols stay
        // allowed outside the lobby.
        owner.AddAllowProtocol_Shop();
        owner.AddAllowProtocol( 900 );
        owner.AddAllowProtocol( 901 );
        owner.AddAllowProtocol( 902 );
        owner.AddAllowProtocol( 321 ); //3-19 아레나 설정저장
        owner.AddAllowProtocol( 323 ); //투기장
        owner.AddAllowProtocol(1000);
        owner.AddAllowProtocol(1003);
        owner.AddAllowProtocol( 322 ); //콘텐츠 on/off 정보 요청

        owner.AddAllowProtocol( 304 ); //15-07-29 컴패니언 분해. 
        owner.AddAllowProtocol( 620 ); //15-09-23 소환서 시스템 부활
        owner.AddAllowProtocol( 621 ); //소환서 이벤트 리스트
        owner.AddAllowProtocol( 1200 ); //15-09-23 평판 시스템 부활
		owner.AddAllowProtocol( 830 ); //4단계 칭호착용

        owner.AddAllowProtocol( 1400 ); //꾸미기 교환상점 상품 구매 가능상태
        owner.AddAllowProtocol( 1201 ); //평판 수확
        owner.AddAllowProtocol( 508 ); //해도 요청 취소
        owner.AddAllowProtocol( 630 ); //깍지
        owner.AddAllowProtocol( 1402 ); //보물 맵 바로 수확
        owner.AddAllowProtocol( 509 ); //이력관리
        owner.AddAllowProtocol( 510 ); //아티팩트 보드
        owner.AddAllowProtocol( 1202 ); //영구클릭스킬
        owner.AddAllowProtocol( 306 ); //밀랍 상점
        
        owner.AddAllowProtocol( 730 );   //대륙별사망수
        owner.AddAllowProtocol( 731 ); 	 //보물지도탐사

        owner.AddAllowProtocol(230);     //데이터 클라이언트 파일버전 체크 프로토콜

        // The friend group is added by every state in this file as well.
        owner.AddAllowProtocol_Friend(); // '친구' 관련 프로토콜 설정(m22/friend.cs)
        owner.AddAllowAssessmentChat();
        owner.AddAllowProtocol_Explore();
        AddAllowTemple(owner); // '시련 사원' 컨텐츠 관련 프로토콜 설정(m20/contents_opt.cs)
        AddAllowGuild(owner); // 길드(3.0)
        AddAllowGuildWar(owner); // 길드전

        AddAllowGuildRaid(owner); // 길드 레이드

        AddAllowAccessory(owner); //악세사리
    }


    /// <summary>
    /// Adds a fixed set of hero-related ids; called only from Lobby.Enter.
    /// </summary>
    private void AddAllowProtocol_Hero( NetworkMgr owner )
    {
        owner.AddAllowProtocol( 400 );
        owner.AddAllowProtocol( 401 );
        owner.AddAllowProtocol( 402 );
        owner.AddAllowProtocol( 403 );
        owner.AddAllowProtocol( 404 );
        owner.AddAllowProtocol( 405 );
        owner.AddAllowProtocol( 411 );
        owner.AddAllowProtocol( 412 );
        owner.AddAllowProtocol( 428 );

        owner.AddAllowProtocol( 427 );
        owner.AddAllowProtocol(429);
        owner.AddAllowProtocol(413);
    }

    //MDB 컨텐츠 / 시련 사원 프로토콜 허용
    private void AddAllowTemple( NetworkMgr owner )
    {
        owner.AddAllowProtocol( 505 );  //시련의사원 리스트  
        owner.AddAllowProtocol( 408 );  //요새 리스트
        owner.AddAllowProtocol( 426 );   //사원 보상 수령
        owner.AddAllowProtocol( 720 );  // 컨텐츠 목록
    }

    // 길드
    private void AddAllowGuild( NetworkMgr owner )
    {
        owner.AddAllowProtocol( 1501 );
        owner.AddAllowProtocol( 1502 );
        owner.AddAllowProtocol( 1503 );
        owner.AddAllowProtocol( 1511 );
        owner.AddAllowProtocol( 1512 );
        owner.AddAllowProtocol( 1513 );
        owner.AddAllowProtocol( 1514 );
        owner.AddAllowProtocol( 1515 );
        owner.AddAllowProtocol( 1521 );
        owner.AddAllowProtocol( 1522 );
        owner.AddAllowProtocol( 1523 );
        owner.AddAllowProtocol( 1524 );
        owner.AddAllowProtocol( 1533 );
        owner.AddAllowProtocol( 1534 );
        owner.AddAllowProtocol( 1531 );
        owner.AddAllowProtocol( 1532 );
        owner.AddAllowProtocol( 1535 );
        owner.AddAllowProtocol( 1536 );
        owner.AddAllowProtocol( 1541 );
        owner.AddAllowProtocol( 1542 );
        owner.AddAllowProtocol( 1543 );
        owner.AddAllowProtocol( 1551 );
    }

    // 길드전
    private void AddAllowGuildWar( NetworkMgr owner )
    {
        owner.AddAllowProtocol(1601);
        owner.AddAllowProtocol(1602);
        owner.AddAllowProtocol(1603);
        owner.AddAllowProtocol(1604);
        owner.AddAllowProtocol(1606);
        owner.AddAllowProtocol(1605);
        owner.AddAllowProtocol(1611);
        owner.AddAllowProtocol(1612);
        owner.AddAllowProtocol(1613);
        owner.AddAllowProtocol(1621);
        owner.AddAllowProtocol(1622);
        owner.AddAllowProtocol(1633);
        owner.AddAllowProtocol(1631);
        owner.AddAllowProtocol(1641);
        owner.AddAllowProtocol(1642);
        owner.AddAllowProtocol(1643);
        owner.AddAllowProtocol(1644);
        owner.AddAllowProtocol(1645);
        owner.AddAllowProtocol(222);
    }

    //길드 레이드
    private void AddAllowGuildRaid( NetworkMgr owner ) 
    {
        owner.AddAllowProtocol(1701);
        owner.AddAllowProtocol(1702);
        owner.AddAllowProtocol(1713);
        owner.AddAllowProtocol(1711);
        owner.AddAllowProtocol(1712);
        owner.AddAllowProtocol(1721);
        owner.AddAllowProtocol(1731);
        owner.AddAllowProtocol(1732);
    }

    /// <summary>
    /// Adds accessory ids; only the lobby allows them.
    /// </summary>
    private void AddAllowAccessory( NetworkMgr owner )
    {
        owner.AddAllowProtocol( 521 );
        owner.AddAllowProtocol( 526 );
        owner.AddAllowProtocol( 525 );
        owner.AddAllowProtocol( 522 );
        owner.AddAllowProtocol( 523 );
        owner.AddAllowProtocol( 524 );
    }
	
    /// <summary>
    /// Does nothing each tick; the state's only effect is the whitelist built in Enter.
    /// </summary>
    public override void Execute( NetworkMgr owner, float _delta_time )
	{
	}
	/// <summary>
	/// Leaves the whitelist in place; the next state's Enter clears it.
	/// </summary>
	public override void Exit( NetworkMgr owner )
	{
    }
}

/// <summary>
/// State for viewing another player's lobby. It keeps the always, shop, chat and friend groups and
/// adds only three of the lobby's ids.
/// </summary>
public class NetworkFSM_OtherPlayerLobby : FSMState<NetworkMgr>
{
    static readonly NetworkFSM_OtherPlayerLobby instance = new NetworkFSM_OtherPlayerLobby();
    private NetworkFSM_OtherPlayerLobby() { }

    public static NetworkFSM_OtherPlayerLobby Instance
    {
        get
        {
            return instance;
        }
    }
    public override void Enter( NetworkMgr owner )
    {
        // Uses its own NetState value, unlike the battle states below, which share Battle.
        owner.CurrentState = NetState.OtherPlayerLobby;
        owner.ClearAllowProtocol();

        owner.AddAllowProtocol_Always();

        owner.AddAllowProtocol( 221 ); // 강제 로그아웃
        owner.AddAllowProtocol( 212 ); // 현재 보유한 영웅 목록을 요청하는 프로토콜( 상단바에서 사용 )
        owner.AddAllowProtocol( 220 ); // 방문한 유저의 영웅 목록 (영웅 보기 창)

        owner.AddAllowProtocol_Shop();

        owner.AddAllowAssessmentChat();

        owner.AddAllowProtocol_Friend(); // '친구' 관련 프로토콜 설정(m22/friend.cs)

    }
    public override void Execute( NetworkMgr owner, float _delta_time )
    {        
    }
    public override void Exit( NetworkMgr owner )
    {
        
    }
}

/// <summary>
/// PVM battle state: the common battle base plus 317.
/// </summary>
public class NetworkFSM_PVM : FSMState< NetworkMgr >
{
	static readonly NetworkFSM_PVM instance = new NetworkFSM_PVM();
	private NetworkFSM_PVM() {}

	public static NetworkFSM_PVM Instance
	{
		get
		{
			return instance;
		}
	}
	public override void Enter( NetworkMgr owner )
	{
		// All four battle states set NetState.Battle, so CurrentState alone does not tell them
		// apart; only their whitelists differ.
		owner.CurrentState = NetState.Battle; 
		owner.ClearAllowProtocol();
		
        owner.AddAllowProtocol_Always();

        // Each battle state keeps 101 from the lobby list; the lobby's other ids are rejected
        // while in battle.
        owner.AddAllowProtocol( 101 );
		owner.AddAllowProtocol( 317 );

        owner.AddAllowProtocol_Shop();
        owner.AddAllowProtocol_Friend(); // '친구' 관련 프로토콜 설정(m22/friend.cs)
    }
	public override void Execute( NetworkMgr owner, float _delta_time )
	{
	}
	public override void Exit( NetworkMgr owner )
	{
    }
}

/// <summary>
/// PVP battle state: the common battle base plus 312.
/// </summary>
public class NetworkFSM_PVP : FSMState< NetworkMgr >
{
    static readonly NetworkFSM_PVP instance = new NetworkFSM_PVP();
    private NetworkFSM_PVP() { }

    public static NetworkFSM_PVP Instance
    {
        get
        {
            return instance;
        }
    }
    public override void Enter( NetworkMgr owner )
    {
        owner.CurrentState = NetState.Battle;
        owner.ClearAllowProtocol();

        owner.AddAllowProtocol_Always();

        owner.AddAllowProtocol( 101 );

        owner.AddAllowProtocol( 312 );

        owner.AddAllowProtocol_Shop();
        owner.AddAllowProtocol_Friend(); // '친구' 관련 프로토콜 설정(m22/friend.cs)

    }
    public override void Execute( NetworkMgr owner, float _delta_time )
    {
    }
    public override void Exit( NetworkMgr owner )
    {
    }
}

/// <summary>
/// Team PVP battle state: the common battle base plus 314 and 315.
/// </summary>
public class NetworkFSM_TeamPVP : FSMState<NetworkMgr>
{
	static readonly NetworkFSM_TeamPVP instance = new NetworkFSM_TeamPVP();
	private NetworkFSM_TeamPVP() { }

	public static NetworkFSM_TeamPVP Instance
	{
		get
		{
			return instance;
		}
	}
	public override void Enter(NetworkMgr owner)
	{
		owner.CurrentState = NetState.Battle;
		owner.ClearAllowProtocol();

        owner.AddAllowProtocol_Always();

        owner.AddAllowProtocol(101);

		owner.AddAllowProtocol(314);
		owner.AddAllowProtocol(315);

        owner.AddAllowProtocol_Shop();
        owner.AddAllowProtocol_Friend(); // '친구' 관련 프로토콜 설정(m22/friend.cs)
    }
	public override void Execute(NetworkMgr owner, float _delta_time)
	{
	}
	public override void Exit(NetworkMgr owner)
	{
	}
}

/// <summary>
/// World team PVP battle state: the common battle base plus 319 and 320.
/// </summary>
public class NetworkFSM_WorldTeamPVP : FSMState<NetworkMgr>
{
    static readonly NetworkFSM_WorldTeamPVP instance = new NetworkFSM_WorldTeamPVP();
    private NetworkFSM_WorldTeamPVP() { }

    public static NetworkFSM_WorldTeamPVP Instance
    {
        get
        {
            return instance;
        }
    }
    public override void Enter(NetworkMgr owner)
    {
        owner.CurrentState = NetState.Battle;
        // Same clear-then-rebuild order as every other state, so ids from any earlier state are
        // removed.
        owner.ClearAllowProtocol();

        owner.AddAllowProtocol_Always();

        owner.AddAllowProtocol(101);

        owner.AddAllowProtocol(319);
        owner.AddAllowProtocol(320);

        owner.AddAllowProtocol_Shop();
        owner.AddAllowProtocol_Friend(); // '친구' 관련 프로토콜 설정(m22/friend.cs)
    }
    public override void Execute(NetworkMgr owner, float _delta_time)
    {
    }
    public override void Exit(NetworkMgr owner)
    {
    }
}
