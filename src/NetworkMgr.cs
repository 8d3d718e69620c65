using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using ProtoNet;
using ProtoDefine.GameProtocol;

/// <summary>
/// Talks to the game server: owns the NetworkFSM_* state, sends requests one at a time through
/// mHttp2_API, refuses a request the current state does not allow, and hands each response to the
/// receiver ProtocolRegister holds for its protocol (NetworkErrorHandler when it carries an error).
/// </summary>
public class NetworkMgr : MonoBehaviour
{
	/// <summary>
	/// Battles finish on the client without asking the server.
	/// </summary>
	public static bool IsClientMode = false;

	/// <summary>
	/// Raised with the event push value the server saved.
	/// </summary>
	public static event Action<int> eventChangePushOption;

	/// <summary>
	/// Raised for every response, after its receiver, with its protocol and error (0 = none).
	/// </summary>
	public static event Action<ProtoDefine.GameProtocol.Protocol, int> eventRecvPacket;

	private static NetworkMgr _instance = null;

	public static NetworkMgr GetInstance()
	{
		if (_instance == null)
		{
			GameObject obj = new GameObject("NetworkMgr");
			DontDestroyOnLoad(obj);
			obj.AddComponent<NetworkMgr>();
		}
		return _instance;
	}

	private class SendData
	{
		public ProtoClientHttp api;
		public int protocol;
		public byte[] payload;
	}

	public ProtoHttpClient mHttp2_API { get; private set; }

	public NetState CurrentState { get; set; }

	private FSMPet<NetworkMgr> _fsm = new FSMPet<NetworkMgr>();
	private HashSet<int> _allowProtocols = new HashSet<int>();
	private Queue<SendData> _sendQueue = new Queue<SendData>();
	private SendData _sending = null;
	private PacketStream _readBuffer = new PacketStream(0);
	private int _param = 0;
	private UInt64 _sessionId = 0;
	private UInt32 _sessionKey = 0;
	private UInt16 _seq = 0;

	void Awake()
	{
		_instance = this;
		mHttp2_API = new ProtoHttpClient();
		ProtocolRegister.Register();
		_fsm.Configure(this, NetworkFSM_AccountLogin.Instance);
	}

	void Update()
	{
		mHttp2_API.Update();
		_fsm.Update(Time.deltaTime);
		ChatNetworkMgr.Update();
	}

	public void ChangeState(FSMState<NetworkMgr> _state)
	{
		_fsm.ChangeState(_state);
	}

	#region Allow Protocol

	public void ClearAllowProtocol()
	{
		_allowProtocols.Clear();
	}

	public void AddAllowProtocol(int _protocol)
	{
		_allowProtocols.Add(_protocol);
	}

	private void AddAllowProtocolRange(int _first, int _last)
	{
		for (int protocol = _first; protocol <= _last; ++protocol)
			_allowProtocols.Add(protocol);
	}

	// 계정 (로그인, 등록, 푸시 설정)
	public void AddAllowProtocol_Always()
	{
		AddAllowProtocolRange(1, 99);
	}

	public void AddAllowProtocol_Rune()
	{
		AddAllowProtocolRange(530, 549);
	}

	public void AddAllowProtocol_Shop()
	{
		AddAllowProtocolRange(700, 719);
	}

	public void AddAllowProtocol_Friend()
	{
		AddAllowProtocolRange(1000, 1019);
	}

	public void AddAllowProtocol_Explore()
	{
		AddAllowProtocolRange(1100, 1119);
	}

	public void AddAllowAssessmentChat()
	{
		AddAllowProtocolRange(1210, 1219);
	}

	public bool IsAllowProtocol(int _protocol)
	{
		return _allowProtocols.Contains(_protocol);
	}

	#endregion

	#region Request

	/// <summary>
	/// True while a request waits for its response or for its turn.
	/// </summary>
	public bool isRequestingStatus()
	{
		return _sending != null || _sendQueue.Count > 0;
	}

	public bool Request<T>(T _req) where T : IExtensible
	{
		return Request(mHttp2_API, _req);
	}

	/// <summary>
	/// Queues the request; requests leave one at a time, in order. Returns false, sending nothing,
	/// when the current state does not allow the request's protocol.
	/// </summary>
	public bool Request<T>(ProtoClientHttp _api, T _req) where T : IExtensible
	{
		int protocol = _req.GetProtocolIdReq();
		if (!IsAllowProtocol(protocol))
		{
			Debug.LogWarningFormat("[NetworkMgr] {0} protocol='{1}' ({2}) state='{3}'", ErrorCode.Common.invalid_network_state, protocol, typeof(T).Name, CurrentState);
			return false;
		}

		SendData data = new SendData();
		data.api = _api;
		data.protocol = protocol;
		data.payload = ProtoSerializer.Serialize(_req);
		_sendQueue.Enqueue(data);

		SendNext();
		return true;
	}

	private void SendNext()
	{
		if (_sending != null || _sendQueue.Count <= 0)
			return;

		_sending = _sendQueue.Dequeue();

		// The session is read when the request leaves, so requests queued before the login
		// reply carry the session it opened.
		using (ProtoRequest request = new ProtoRequest())
		using (PacketStream payload = new PacketStream(_sending.payload, false))
		{
			request.SetCryptoType(CryptoType.NONE);
			request.sessionId = _sessionId;
			request.sessionKey = _sessionKey;
			request.seq = ++_seq;
			request.protocol = (UInt16)_sending.protocol;
			ProtoRequest.Builder.Build(request, payload, null);

			_sending.api.RequestProto(new Uri(GameServer.curAuthServerAddress), request.content, ++_param, _readBuffer, OnRecvProto);
		}
	}

	private void OnRecvProto(int _param, ProtoResult _result, PacketStream _read_buffer)
	{
		if (_param != this._param || _sending == null)
			return;

		int protocol = _sending.protocol;
		int error = (int)_result;
		IExtensible msg = null;
		_sending = null;

		if (_result == ProtoResult.Success)
		{
			using (ProtoResponse response = ProtoResponse.Builder.Parse(_read_buffer, null))
			{
				if (response == null)
				{
					error = (int)ProtoResult.ParseError;
				}
				else
				{
					protocol = response.protocol;
					error = response.error;
					ProtocolRegister.Entry entry = ProtocolRegister.Find(protocol);
					if (entry != null)
						msg = entry.parse(response.GetObjectStream());
				}
			}
		}

		Dispatch(protocol, error, msg);

		SendNext();
	}

	private void Dispatch(int _protocol, int _error, IExtensible _msg)
	{
		if (_error == 0)
		{
			ProtocolRegister.Entry entry = ProtocolRegister.Find(_protocol);
			if (entry != null && entry.recv != null)
				entry.recv(_msg);
		}
		else if (!NetworkErrorHandler.Execute(_protocol, _error, _msg))
		{
			Debug.LogWarningFormat("[NetworkMgr] protocol='{0}' error='{1}'", _protocol, _error);
		}

		if (eventRecvPacket != null)
			eventRecvPacket((ProtoDefine.GameProtocol.Protocol)_protocol, _error);
	}

	#endregion

	#region Login

	/// <summary>
	/// Starts the login sequence: LOGIN_ACK, then account register (new account only) and
	/// account login, then the lobby state.
	/// </summary>
	public bool TryLogin(string _id, string _password)
	{
		ChangeState(NetworkFSM_AccountLogin.Instance);
		_sessionId = 0;
		_sessionKey = 0;

		C2S_Login req = new C2S_Login();
		req.id = _id;
		req.password = _password;
		return Request(req);
	}

	/// <summary>
	/// Creates the account of a new login (state AccountRegister) under the nickname.
	/// </summary>
	public bool TryAccountRegister(string _nickname)
	{
		C2S_AccountRegister req = new C2S_AccountRegister();
		req.nickname = _nickname;
		return Request(req);
	}

	public void Recv_Login(S2C_Login _res)
	{
		_sessionId = _res.sessionId;
		_sessionKey = _res.sessionKey;
		DataStorage.PlayInfo.SaveReviceList(_res.loginTypes);

		if (_res.isNewAccount)
			ChangeState(NetworkFSM_AccountRegister.Instance);
		else
			Request(new C2S_AccountLogin());
	}

	public void Recv_AccountRegister(S2C_AccountRegister _res)
	{
		Request(new C2S_AccountLogin());
	}

	public void Recv_AccountLogin(S2C_AccountLogin _res)
	{
		ChangeState(NetworkFSM_Lobby.Instance);

		if (_res.account != null)
			ChatNetworkMgr.Connect(_res.account.accountUid, _res.account.guildUid);
	}

	/// <summary>
	/// A failed step ends the login sequence; it starts again from TryLogin.
	/// </summary>
	public void OnLoginError(int _protocol, int _error)
	{
		Debug.LogWarningFormat("[NetworkMgr] login failed protocol='{0}' error='{1}'", _protocol, _error);
		_sessionId = 0;
		_sessionKey = 0;
		ChangeState(NetworkFSM_AccountLogin.Instance);
	}

	#endregion

	public void Recv_AccountChangePushOption(S2C_AccountChangePushOption _res)
	{
		if (eventChangePushOption != null)
			eventChangePushOption(_res.eventPush);
	}
}
