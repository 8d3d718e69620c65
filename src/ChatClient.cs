/*
 * Runs a chat session over ChatConnection from the caller's Update loop. Connect opens a socket,
 * and the socket connecting sends the stored C2M_Connect, but only the server's M2C_Connect reply
 * sets the Connected state and the channel flags. Socket events are delivered inside Update.
 * Update also retries failed or silent connect attempts on the reconnect timer, and closes a
 * connection whose ping goes unanswered. _connectInfo holds the current account, guild and
 * channel, and the send methods update it even while offline, so each reconnect resends the latest
 * values. Results reach the game through the callbacks passed to Initialize, which also wires the
 * socket handlers.
 */
using System;
using System.Collections.Generic;
using POLNet;
using ProtoBuf;
using ProtoNet;
using SuperSocket.ClientEngine;

public class ChatClient
{
	/// <summary>
	/// Delay in milliseconds before the first retry after a live connection drops; failed attempts
	/// wait TICK_RECONNECT_CYCLE instead.
	/// </summary>
	private const int TICK_RECONNECT_FIRST = 3000;
	
	/// <summary>
	/// Wait between connect attempts, and also how long an attempt may stay silent before Update
	/// retries it.
	/// </summary>
	private const int TICK_RECONNECT_CYCLE = 10 * 1000;
	
	/// <summary>
	/// How long a sent ping may go without a ping or chat reply before Update closes the
	/// connection.
	/// </summary>
	private const int TICK_PING_TIMEOUT = 10 * 1000;

	/// <summary>
	/// Thirty minutes: once this timer has run that long, the next attempt clears the stored normal
	/// channel id and picks a new random server. The timer runs while disconnected after having
	/// been connected, or while the app is unfocused.
	/// </summary>
	private const int TICK_CONNRESET_TIMEOUT = 30 * 60 * 1000;

	private ChatConnection _client = new ChatConnection();

	/// <summary>
	/// Server used by every connect attempt; it is chosen in SetAddress and replaced only on the
	/// connection-reset path in _TryConnect.
	/// </summary>
	private NetAddressInfo _serverAddress;
	
	private NetAddressList _serverList = new NetAddressList();
	
	/// <summary>
	/// Sent on each socket connect; the send methods change its channel and guild fields even while
	/// offline, so a reconnect restores them.
	/// </summary>
	private C2M_Connect _connectInfo = new C2M_Connect();
	
	private ChatTimer _reconnectTimer = new ChatTimer(TICK_RECONNECT_CYCLE);
	
	private ChatTimer _pingTimer = new ChatTimer(TICK_PING_TIMEOUT);

	private ChatTimer _connresetTimer = new ChatTimer(TICK_CONNRESET_TIMEOUT);

	/// <summary>
	/// Connected is set only by the server's connect reply, not by the socket connecting;
	/// NotConnected means stopped by the caller, and Disconnected means waiting to retry.
	/// </summary>
	public ChatClient.State _connectionState;
	
	/// <summary>
	/// Set only from server replies, never by the send methods, and read through the IsJoinChat
	/// methods, which also require Connected.
	/// </summary>
	private bool _isJoinChatNormal;

	private bool _isJoinChatGuild;

	public enum State
	{
		NotConnected,
		Disconnected,
		TryConnect,
		Connected
	}

	private Action<bool> OnEventServer;

	private Action<M2C_Chat> OnEventChat;
	
	private Action<int, int> OnEventError;
	
	private Action<ChatChannelType, bool, string, ulong> OnEventChannel;
	
	private Action<ChatMsgProfile> OnEventSetProfile;

	/// <summary>
	/// Hands this class's socket handlers to ChatConnection, so it has to run before Connect;
	/// HandleException is also given to the parser.
	/// </summary>
	public void Initialize(Action<bool> OnEventServer, Action<ChatChannelType, bool, string, ulong> OnEventChannel,
		Action<M2C_Chat> OnEventChat, Action<int, int> OnEventError, 
		Action<ChatMsgProfile> OnEventSetProfile, Action<Exception> HandleException = null)
	{
		this.OnEventServer = OnEventServer;
		this.OnEventChannel = OnEventChannel;
		this.OnEventChat = OnEventChat;
		this.OnEventError = OnEventError;
		this.OnEventSetProfile = OnEventSetProfile;

		_client.Init(HandleConnected, HandleDisconnected, HandleReceived, HandleError, HandleException);
		ChatParser.HandleException = HandleException;
	}

	/// <summary>
	/// Returns false if the list fails to parse, which keeps the previous address, or if it yields
	/// no address.
	/// </summary>
	public bool SetAddress(string addressList)
	{
		if (_serverList.Init(addressList)==false)
		{
			return false;
		}

		_serverAddress = _serverList.GetAddressRandom();
		if (_serverAddress==null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Takes effect on the next connect or SendConnect.
	/// </summary>
	public void SetClientInfo(ulong accountUid, ulong guildUid, string country="",string nclang="")
	{
		_connectInfo.uid = accountUid;

		_connectInfo.gcid = guildUid;

		_connectInfo.country = country;
		_connectInfo.nclang = nclang;
	}

	public bool IsConnected()
	{
		return _connectionState == State.Connected;
	}

	public bool IsDisconnected()
	{
		// TryConnect counts as neither connected nor disconnected.
		return _connectionState == State.NotConnected || _connectionState == State.Disconnected;
	}

	public bool IsJoinChatNormal()
	{
		return (IsConnected() && _isJoinChatNormal);
	}

	public bool IsJoinChatGuild()
	{
		return (IsConnected() && _isJoinChatGuild);
	}

	/// <summary>
	/// Besides disconnecting, this throws away the whole connect packet, so SetClientInfo has to
	/// run again before the next Connect.
	/// </summary>
	public void Reset()
	{
		Disconnect();

		_client.Reset();

		_connectInfo = new C2M_Connect();
	}

	public void Disconnect()
	{
		// Update does nothing while NotConnected, so no retry happens until Connect is called
		// again.
		SetState(State.NotConnected);

		_client.Disconnect();
		// Events the closed session queued would otherwise reach the next session's attempt.
		_client.Reset();

		_reconnectTimer.Reset();
		_pingTimer.Reset();
		// Stopping this timer also clears the thirty-minute connection-reset clock.
		_connresetTimer.Reset();
	}

	/// <summary>
	/// Always starts from a clean state, so calling it while connected drops the current session.
	/// </summary>
	public void Connect()
	{
		Disconnect();

		_TryConnect();
	}

	/// <summary>
	/// The state and reconnect deadline are set before _client.Connect. A failed address lookup
	/// calls HandleDisconnected synchronously, which then moves the state to Disconnected with its
	/// own retry delay.
	/// </summary>
	private void _TryConnect()
	{
		// connreset. ncid=0 to connect first session server.
		if (_connresetTimer.IsTimeout() && _connectInfo.ncid != 0)
		{
			// IsTimeout stops the timer when it fires, so this branch runs once until the timer is
			// started again.
			_connectInfo.ncid = 0;
			_serverAddress = _serverList.GetAddressRandom();
		}

		// With no server chosen, nothing happens and the state is left as it was.
		if (_serverAddress == null)
		{
			return;
		}

		SetState(State.TryConnect);
		_reconnectTimer.Restart(TICK_RECONNECT_CYCLE);

		_client.Connect(_serverAddress.address, _serverAddress.port);
	}

	/// <summary>
	/// Called by the owner each frame; socket events are only delivered here, on the caller's
	/// thread.
	/// </summary>
	public void Update()
	{
		if (_connectionState == State.NotConnected)
		{
			return;
		}

		_client.ProcessEvent();

		// A connect attempt that has heard nothing within the reconnect cycle counts as failed:
		// the socket library may lose the completion of a connect that finishes at once.
		if (_connectionState == State.Disconnected || _connectionState == State.TryConnect)
		{
			if (_reconnectTimer.IsTimeout())
			{
				_TryConnect();
			}
		}
		else if (IsConnected())
		{
			// The ping timer runs only between SendPing and its reply, so a connection is closed
			// only when a ping went unanswered for 10 s.
			if (_pingTimer.IsTimeout())
			{
				_client.Disconnect();
			}
		}
	}

	/// <summary>
	/// With isFocus false the ping check stops and the thirty-minute reset clock starts if it isn't
	/// running; with true a ping is sent at once to test the session.
	/// </summary>
	public void CheckSession(bool isFocus = true)
	{
		if (isFocus == false)
		{
			if (IsConnected() == true)
			{
				_pingTimer.Reset();
				_connresetTimer.Resume();
			}
		}
		else
		{
			SendPing();
		}
	}

	#region Send

	public void SendPing()
	{
		if(!IsConnected())
		{
			return;
		}

		// Starts the 10 s reply deadline that Update enforces.
		_pingTimer.Restart();

		var req = new C2M_Ping();

		_client.SendPacket(req);
	}

	private void SetState(ChatClient.State state)
	{
		_connectionState = state;
	}

	// channel normal UI change
	private void SetStateChannelNormal(bool isJoin, string nclang, ulong channelUid)
	{
		// Stored first, so the channel survives a reconnect.
		_connectInfo.ncid = channelUid;
		_connectInfo.nclang = nclang;

		_isJoinChatNormal = isJoin;

		// leave
		if (isJoin == false)
		{
			OnEventChannel(ChatChannelType.Normal, isJoin, nclang, channelUid);
		}
		// join or moved channel
		else if (isJoin == true && channelUid != 0)
		{
			OnEventChannel(ChatChannelType.Normal, isJoin, nclang, channelUid);
		}
	}

	// channel guild UI change
	private void SetStateChannelGuild(ulong guildUid)
	{
		_connectInfo.gcid = guildUid;

		// Join state follows the id alone: 0 means no guild.
		_isJoinChatGuild = guildUid != 0 ? true : false;

		// leave
		if (_isJoinChatGuild == false)
		{
			OnEventChannel(ChatChannelType.Guild, _isJoinChatGuild, null, guildUid);
		}
		// join or moved channel
		else if (_isJoinChatGuild == true && guildUid != 0)
		{
			// Together with the branch above this covers every id, so the callback runs on each
			// call, with a null language.
			OnEventChannel(ChatChannelType.Guild, _isJoinChatGuild, null, guildUid);
		}
	}

	/// <summary>
	/// Resends the current connect packet on a live session, for example after SetClientInfo
	/// changed it.
	/// </summary>
	public void SendConnect()
	{
		if (IsConnected())
		{
			_TrySendConnect();
		}
	}

	private void _TrySendConnect()
	{
		// The stored packet object itself is sent, carrying whatever channel and guild ids it
		// holds now.
		var req = _connectInfo;

		_client.SendPacket(req);
	}

	public void SendChannelGuildJoin(ulong guildUid)
	{
		// Recorded even when nothing is sent, so the next connect packet carries this guild.
		_connectInfo.gcid = guildUid;

		if (IsConnected() && !_isJoinChatGuild)
		{
			var req = new C2M_ChannelJoin();

			// Type 1 is the value the join and leave reply handlers treat as guild.
			req.type = 1;
			req.cid = guildUid;
			req.token = _connectInfo.token;

			_client.SendPacket(req);
		}
	}

	public void SendChannelGuildLeave()
	{
		// Cleared first, so a reconnect does not rejoin the guild.
		_connectInfo.gcid = 0;

		if (IsConnected() && _isJoinChatGuild)
		{
			var req = new C2M_ChannelLeave();

			req.type = 1;

			_client.SendPacket(req);
		}
	}

	public void SendChannelMove(ulong channelUid, string nclang)
	{
		// The stored ids change before the send, so this also skips a repeat of a move still
		// waiting for its reply.
		if (_connectInfo.ncid == channelUid && _connectInfo.nclang == nclang)
		{
			return;
		}

		_connectInfo.ncid = channelUid;
		_connectInfo.nclang = nclang;

		// Offline moves take effect through the next connect packet; the join flag and the
		// callback change only when M2C_ChannelMove arrives.
		if (IsConnected())
		{
			var req = new C2M_ChannelMove();

			req.cid = channelUid;
			req.nclang = nclang;

			_client.SendPacket(req);
		}
	}

	public void SendChatNormal(string msg)
	{
		// Messages are dropped silently unless the client is connected and joined.
		if (!IsJoinChatNormal())
		{
			return;
		}

		_SendChatText(ChatMsgType.NormalChat, msg);
	}

	public void SendChatGuild(string msg)
	{
		if (!IsJoinChatGuild())
		{
			return;
		}

		_SendChatText(ChatMsgType.GuildChat, msg);
	}

	private void _SendChatText(ChatMsgType msgType, string msg)
	{
		var data = new ChatMsgText();
		// The profile callback fills the sender fields before the text is set.
		DoEventSetProfile(data);
		data.msg = msg;
		_SendChatRaw(msgType, ChatParser.BuildMessage(data));
	}

	/// <summary>
	/// A non-null uids list turns this into a targeted send in _SendChatRaw, together with
	/// isBroadcast.
	/// </summary>
	public void SendChatNormalEvent(ChatEventMsgType eventMsgType, int id = 0, int param1 = 0, int param2 = 0, int param3 = 0,
			List<ulong> uids = null, bool isBroadcast = true)
	{
		if (!IsJoinChatNormal())
		{
			return;
		}

		var data = new ChatMsgEvent();
		data.id = id;
		data.p1 = param1;
		data.p2 = param2;
		data.p3 = param3;
		_SendChatEvent(ChatMsgType.NormalEvent, eventMsgType, data, uids, isBroadcast);
	}

	public void SendChatNormalEvent(ChatEventMsgType eventMsgType, ChatMsgEvent body, List<ulong> uids = null, bool isBroadcast = true)
	{
		if (!IsJoinChatNormal())
		{
			return;
		}

		_SendChatEvent(ChatMsgType.NormalEvent, eventMsgType, body, uids, isBroadcast);
	}

	public void SendChatGuildEvent(ChatEventMsgType eventMsgType, int id = 0, int param1 = 0, int param2 = 0, int param3 = 0)
	{
		if (!IsJoinChatGuild())
		{
			return;
		}

		var data = new ChatMsgEvent();
		data.id = id;
		data.p1 = param1;
		data.p2 = param2;
		data.p3 = param3;
		// Guild events always go out without a recipient list.
		_SendChatEvent(ChatMsgType.GuildEvent, eventMsgType, data, null, true);
	}

	public void SendChatGuildJoin(ChatEventMsgType eventMsgType, string _guildName)
        {
            if (!IsJoinChatNormal())
            {
                return;
            }

            var data = new ChatMsgEvent();
			data.p14 = _guildName;
            _SendChatEvent(ChatMsgType.GuildEvent, eventMsgType, data, null, true);
        }

	public void SendChatGuildWarEvent(ChatEventMsgType eventMsgType, string _enemyGuildName)
	{
		if (!IsJoinChatGuild())
		{
			return;
		}

		var data = new ChatMsgEvent();
		data.p14 = _enemyGuildName;
		_SendChatEvent(ChatMsgType.GuildEvent, eventMsgType, data, null, true);
	}

	public void SendChatGuildIndividual(ChatEventMsgType eventMsgType, GuildEnemyAccountData enemyAccountData)
	{
		if (!IsJoinChatGuild())
		{
			return;
		}

		var data = new ChatMsgEvent();
		// The country field is always sent empty.
		data.OpponentCountry = string.Empty;
		data.OpponentSerialID = enemyAccountData.accountID;
		data.OpponentNickName = enemyAccountData.nickName;
		data.OpponentLevel = enemyAccountData.accountLevel;
		data.OpponentHeroId = enemyAccountData.profileActorID;
		data.OpponentPvpGrade = enemyAccountData.pvpGrade;
		_SendChatEvent(ChatMsgType.GuildEvent, eventMsgType, data, null, true);
	}

	public void SendChatGuildRaid(ChatEventMsgType eventMsgType, GuildRaidInfo guildRaidInfo)
	{
		if (!IsJoinChatGuild())
		{
			return;
		}

		var data = new ChatMsgEvent();
		data.enemyName = guildRaidInfo.EnemyName;
		data.enemyDamage = guildRaidInfo.EnemyDamage;
		
		_SendChatEvent(ChatMsgType.GuildEvent, eventMsgType, data, null, true);
	}

	public void SendChatGuildEvent(ChatEventMsgType eventMsgType, ChatMsgEvent body)
	{
		if (!IsJoinChatGuild())
		{
			return;
		}

		_SendChatEvent(ChatMsgType.GuildEvent, eventMsgType, body, null, true);
	}

	private void _SendChatEvent(ChatMsgType msgType, ChatEventMsgType eventMsgType, ChatMsgEvent body, List<ulong> uids = null, bool isBroadcast = true)
	{
		DoEventSetProfile(body);
		// Assigned after the profile callback, so the callback cannot change the event type.
		body.type = (int)eventMsgType;
		_SendChatRaw(msgType, ChatParser.BuildMessage(body), uids, isBroadcast);
	}

	// broadcast / individual
	private void _SendChatRaw(ChatMsgType msgType, byte[] bytes, List<ulong> uids = null, bool isBroadcast = true)
	{
		// A null build result sends nothing.
		if (bytes == null)
		{
			return;
		}

		// With no recipient list, a plain C2M_Chat carries only the message type and body.
		if (uids == null)
		{
			var req = new C2M_Chat();
			req.type = (int)msgType;
			req.body = bytes;

			_client.SendPacket(req);
		}
		else
		{
			// An empty list without broadcast has no receiver, so nothing is sent. An empty list
			// with isBroadcast true still sends a C2M_ChatTo with no uids.
			if (uids.Count <= 0 && !isBroadcast)
			{
				return;
			}

			var req = new C2M_ChatTo();
			req.type = (int)msgType;
			req.body = bytes;
			req.isBroadcast = isBroadcast;

			if (uids != null)
			{
				foreach (var uid in uids)
				{
					req.uids.Add(uid);
				}
			}

			_client.SendPacket(req);
		}
	}
	
	#endregion

	#region Receive

	/// <summary>
	/// The socket is up, but the client stays in TryConnect until M2C_Connect arrives; stopping the
	/// reconnect timer keeps Update from retrying while the reply is pending.
	/// </summary>
	private void HandleConnected(object sender)
	{
		_reconnectTimer.Reset();

		_TrySendConnect();
	}

	private void HandleDisconnected(object sender)
	{
		// Read before the state changes, because it chooses the retry delay and whether the game
		// is told.
		var wasConnected = (_connectionState == State.Connected);

		// A NotConnected state set by Disconnect or Reset is kept, so a close the caller asked for
		// schedules no retry.
		if (!IsDisconnected())
		{
			SetState(State.Disconnected);
		}

		// Drops events and partial data left from the closed socket.
		_client.Reset();

		if (_connectionState == State.Disconnected)
		{
			// Example: a session that was Connected retries after 3000 ms, while a failed attempt
			// retries after 10000 ms.
			if (wasConnected == true)
			{
				_reconnectTimer.Restart(TICK_RECONNECT_FIRST);
			}
			else
			{
				_reconnectTimer.Restart(TICK_RECONNECT_CYCLE);
			}
		}

		if (wasConnected == true)
		{
			// Starts the thirty-minute clock only if it is not already running, so repeated drops
			// do not push it back.
			_connresetTimer.Resume();
			DoEventServer(false);
		}
	}

	private void HandleError(object sender, Exception e)
	{
		// Only errors during an attempt count as a disconnect, so a failed connect still schedules
		// a retry.
		if (_connectionState == State.TryConnect)
		{
			HandleDisconnected(sender);
		}
	}

	private void HandleReceived(object sender, ChatPacket packet)
	{
		ProcessPacket(packet);
	}

	private void ProcessPacket(ChatPacket packet)
	{
		// Replies arrive under the protocol id of the request they answer; unknown ids and packets
		// that fail to parse are ignored.
		switch ((ChatProtocol)packet.protocol)
		{
			case ChatProtocol.M2C_Error:
				{
					var res = ChatParser.ParsePacket<M2C_Error>(packet);
					if (res != null)
					{
						HandleResponse(res);
					}
				}
				break;
			case ChatProtocol.C2M_Ping:
				{
					var res = ChatParser.ParsePacket<M2C_Ping>(packet);
					if (res != null)
					{
						HandleResponse(res);
					}
				}
				break;
			case ChatProtocol.C2M_Connect:
				{
					var res = ChatParser.ParsePacket<M2C_Connect>(packet);
					if (res != null)
					{
						HandleResponse(res);
					}
				}
				break;
			case ChatProtocol.C2M_ChannelMove:
				{
					var res = ChatParser.ParsePacket<M2C_ChannelMove>(packet);
					if (res != null)
					{
						HandleResponse(res);
					}
				}
				break;
			case ChatProtocol.C2M_ChannelJoin:
				{
					var res = ChatParser.ParsePacket<M2C_ChannelJoin>(packet);
					if (res != null)
					{
						HandleResponse(res);
					}
				}
				break;
			case ChatProtocol.C2M_ChannelLeave:
				{
					var res = ChatParser.ParsePacket<M2C_ChannelLeave>(packet);
					if (res != null)
					{
						HandleResponse(res);
					}
				}
				break;
			case ChatProtocol.C2M_Chat:
				{
					var res = ChatParser.ParsePacket<M2C_Chat>(packet);
					if (res != null)
					{
						HandleResponse(res);
					}
				}
				break;
		}
	}

	/// <summary>
	/// A ping or chat reply shows the link is alive, so the ping deadline and the thirty-minute
	/// reset clock both stop.
	/// </summary>
	private void ResetPingTimer()
	{
		_pingTimer.Reset();
		_connresetTimer.Reset();
	}

	private void HandleResponse(M2C_Ping res)
	{
		ResetPingTimer();
	}

	private void HandleResponse(M2C_Connect res)
	{
		_pingTimer.Reset();
		_connresetTimer.Reset();
		// Only here does the state become Connected; the server's ids then replace the stored
		// channel and guild.
		SetState(State.Connected);

		DoEventServer(true);

		//normal
		SetStateChannelNormal(true, res.nclang, res.ncid);

		//guild
		SetStateChannelGuild(res.gcid);
	}

	private void HandleResponse(M2C_ChannelMove res)
	{
		SetStateChannelNormal(true, res.nclang, res.cid);
	}

	private void HandleResponse(M2C_ChannelJoin res)
	{
		//guild
		if (res.type == 1)
		{
			SetStateChannelGuild(res.cid);
		}
	}

	private void HandleResponse(M2C_ChannelLeave res)
	{
		//guild
		if (res.type == 1)
		{
			SetStateChannelGuild(0);
		}
	}

	private void HandleResponse(M2C_Chat res)
	{
		// Incoming chat counts as liveness, the same as a ping reply.
		ResetPingTimer();

		// only from server.
		if (OnEventChat != null)
		{
			OnEventChat(res);
		}
	}

	private void HandleResponse(M2C_Error res)
	{
		// Login and Disconnect errors stop the client and wipe the connect packet; Update idles in
		// NotConnected, so no automatic reconnect follows.
		switch ((ChatError)res.error)
		{
		case ChatError.Login:
		case ChatError.Disconnect:
			Reset();
			break;
		}

		// The error callback runs for every error, after any reset.
		if (OnEventError != null)
		{
			OnEventError(res.error, res.errorProtocol);
		}
	}

	private void DoEventServer(bool isConnected)
	{
		if (OnEventServer != null)
		{
			OnEventServer(isConnected);
		}
	}

	/// <summary>
	/// Lets the game fill the sender fields of each outgoing message.
	/// </summary>
	private void DoEventSetProfile(ChatMsgProfile profile)
	{
		if (OnEventSetProfile != null)
		{
			OnEventSetProfile(profile);
		}
	}

	#endregion// Receive
}
