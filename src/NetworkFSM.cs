/*
 * Provides singleton network states for NetworkMgr's FSM; entering one records the NetState and
 * rebuilds the set of allowed packet IDs. Each Enter clears the set, adds the always-allowed
 * group, then adds its own packets and feature groups such as shop, friend and rune. Because of
 * this, nothing carries over from the previous state. Execute and Exit do nothing.
 */
using UnityEngine;

using protocol = ProtoDefine.GameProtocol;

//==================================================
public class NetworkFSM_AccountLogin : FSMState<NetworkMgr>
{
	/// <summary>
	/// The state holds no fields, and the private constructor keeps this eager static instance the
	/// only one, so a single instance serves every owner.
	/// </summary>
	private static readonly NetworkFSM_AccountLogin instance = new NetworkFSM_AccountLogin();
	public static NetworkFSM_AccountLogin Instance{ get{ return instance; } }    

	private NetworkFSM_AccountLogin(){}

	public override void Enter(NetworkMgr owner)
	{
		owner.CurrentState = NetState.AccountLogin;

		// Clearing must come first; otherwise packets allowed by the previous state would stay
		// allowed.
		owner.ClearAllowProtocol();

		owner.AddAllowProtocol_Always();
		owner.AddAllowProtocol( (int)protocol.PKT_ID.PKT_CG_LIVE_EVENT_REQ_C );// 로비진입패킷 추가 이벤트 배틀로비 진입패킷

		owner.AddAllowProtocol( (int)protocol.PKT_ID.PKT_GC_ACCOUNT_BALANCE_ACK );
	}

	public override void Execute(NetworkMgr owner, float _delta_time)
	{}

	public override void Exit(NetworkMgr owner)
	{}
}

//==================================================
public class NetworkFSM_AccountLogout : FSMState<NetworkMgr>
{
    private static readonly NetworkFSM_AccountLogout instance = new NetworkFSM_AccountLogout();
    public static NetworkFSM_AccountLogout Instance { get { return instance; } }

    private NetworkFSM_AccountLogout() { }

    public override void Enter(NetworkMgr owner)
    {
        owner.CurrentState = NetState.AccountLogout;

        owner.ClearAllowProtocol();

        owner.AddAllowProtocol_Always();

        // Logout adds the block notice and its own logout reply on top of the always group.
        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_GC_ACCOUNT_BLOCK_NTF);
        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_GC_LOGOUT_ACK);
    }

    public override void Execute(NetworkMgr owner, float _delta_time)
    { }

    public override void Exit(NetworkMgr owner)
    { }
}

//==================================================
public class NetworkFSM_AccountRegister : FSMState<NetworkMgr>
{
	private static readonly NetworkFSM_AccountRegister instance = new NetworkFSM_AccountRegister();
	public static NetworkFSM_AccountRegister Instance { get { return instance; } }

    private NetworkFSM_AccountRegister() { }

    public override void Enter(NetworkMgr owner)
	{
		owner.CurrentState = NetState.AccountRegister;

		owner.ClearAllowProtocol();

		owner.AddAllowProtocol_Always();

	    // Register adds only the block notice beyond the always group.
	    owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_GC_ACCOUNT_BLOCK_NTF);
	}

	public override void Execute(NetworkMgr owner, float _delta_time)
	{}

	public override void Exit(NetworkMgr owner)
	{}
}

//==================================================
public class NetworkFSM_Battle : FSMState<NetworkMgr>
{
	private static readonly NetworkFSM_Battle instance = new NetworkFSM_Battle();
	public static NetworkFSM_Battle Instance { get { return instance; } }
    
	private NetworkFSM_Battle(){}

	public override void Enter(NetworkMgr owner)
	{
		owner.CurrentState = NetState.Battle;

		owner.ClearAllowProtocol();

		owner.AddAllowProtocol_Always();

        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_CG_LIVE_EVENT_REQ_C);// 로비진입패킷 추가 이벤트 배틀로비 진입패킷

        //입장하기 패킷 ACK받기전 cs패킷보낼시 뻑나는 이슈 수정
        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_CS_GAME_LOADING_COMPLETE_NFY);
        //팀아이함 스테이지 한번 클리어하고 로비타고 리플레2때 뻑나는 문제 수정
        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_GC_BATTLE_START_ACK);

		// Battle is the only state here that also allows the rune group.
		owner.AddAllowProtocol_Shop();
		owner.AddAllowProtocol_Friend();
		owner.AddAllowProtocol_Rune();
	}

	public override void Execute(NetworkMgr owner, float _delta_time)
	{}

	public override void Exit(NetworkMgr owner)
	{}
}

//==================================================
public class NetworkFSM_Expedition : FSMState<NetworkMgr>
{
    private static readonly NetworkFSM_Expedition instance = new NetworkFSM_Expedition();
    public static NetworkFSM_Expedition Instance { get { return instance; } }

    private NetworkFSM_Expedition() { }

    public override void Enter(NetworkMgr owner)
    {
        owner.CurrentState = NetState.Expedition;

        owner.ClearAllowProtocol();

        owner.AddAllowProtocol_Always();

        // The live-event request is allowed in the login, battle, expedition and guild siege
        // states, but not in logout or register.
        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_CG_LIVE_EVENT_REQ_C);// 로비진입패킷 추가 이벤트 배틀로비 진입패킷

        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_CS_EXPEDITION_ENTRY_NFY);
        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_CS_EXPEDITION_CHOICE_NFY);
        owner.AddAllowProtocol((int)protocol.PKT_ID.PKT_GC_EXPEDITION_CHOICE_ACK);

        // This ID is added as a bare number rather than a PKT_ID member, and only the expedition
        // state allows it.
        owner.AddAllowProtocol(322);

        owner.AddAllowProtocol_Shop();
        owner.AddAllowProtocol_Friend();
    }

    public override void Execute(NetworkMgr owner, float _delta_time)
    { }

    public override void Exit(NetworkMgr owner)
    { }
}

//==================================================
public class NetworkFSM_GuildSiege : FSMState<NetworkMgr>
{
	private static readonly NetworkFSM_GuildSiege instance = new NetworkFSM_GuildSiege();
	public static NetworkFSM_GuildSiege Instance { get { return instance; } }

	private NetworkFSM_GuildSiege(){}

	public override void Enter(NetworkMgr owner)
	{
		owner.CurrentState = NetState.GuildSiege;

		owner.ClearAllowProtocol();

		owner.AddAllowProtocol_Always();
		owner.AddAllowProtocol_Friend();

		owner.AddAllowProtocol( (int)protocol.PKT_ID.PKT_CG_LIVE_EVENT_REQ_C );
		// The guild siege start reply is allowed only in this state.
		owner.AddAllowProtocol( (int)protocol.PKT_ID.PKT_GC_GUILDSIEGE_BATTLE_START_ACK );

		owner.AddAllowProtocol_Shop();
	}

	public override void Execute(NetworkMgr owner, float _delta_time)
	{}

	public override void Exit(NetworkMgr owner)
	{}
}
