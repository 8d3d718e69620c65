using System;
using System.Collections.Generic;
using POLNet;
using UnityEngine;

/// <summary>
/// Owns the chat client: keeps the chat server list of each game server (config.json), connects
/// to the one of the current game server and relays the client's events. NetworkMgr drives
/// Update every frame.
/// </summary>
public static class ChatNetworkMgr
{
	private static readonly Dictionary<string, string> _chatServers = new Dictionary<string, string>();

	private static readonly ChatClient _client = new ChatClient();

	public static ChatClient client { get { return _client; } }

	public static event Action<bool> eventChangedServer;
	public static event Action<ChatChannelType, bool, string, ulong> eventChangedChannel;
	public static event Action<M2C_Chat> eventRecvChat;
	public static event Action<int, int> eventError;
	/// <summary>
	/// Fills the sender profile of each message about to be sent.
	/// </summary>
	public static event Action<ChatMsgProfile> eventSetProfile;

	static ChatNetworkMgr()
	{
		_client.Initialize(OnEventServer, OnEventChannel, OnEventChat, OnEventError, OnEventSetProfile, OnException);
	}

	public static void ClearChatServer()
	{
		_chatServers.Clear();
	}

	/// <summary>
	/// _address_list: "host:port" entries separated by commas.
	/// </summary>
	public static void AddChatServer(string _server_name, string _address_list)
	{
		_chatServers[_server_name] = _address_list;
	}

	/// <summary>
	/// Connects the account to a chat server of the current game server; false when it has none.
	/// </summary>
	public static bool Connect(ulong _account_uid, ulong _guild_uid)
	{
		string address_list;
		if (!_chatServers.TryGetValue(GameServer.curGameServerName, out address_list) || !_client.SetAddress(address_list))
			return false;

		_client.SetClientInfo(_account_uid, _guild_uid, GameServer.countryCode, DataStorage.Option_ChatLanguage.useChatLanguage.ToString());
		// the chat lines of this connection are taken from its start, with none of a previous one
		ChatDataMgr.Instance.ClearChatData();
		_client.Connect();
		return true;
	}

	public static void Update()
	{
		_client.Update();
	}

	private static void OnEventServer(bool _is_connected)
	{
		if (eventChangedServer != null)
			eventChangedServer(_is_connected);
	}

	private static void OnEventChannel(ChatChannelType _type, bool _is_join, string _nclang, ulong _channel_uid)
	{
		if (eventChangedChannel != null)
			eventChangedChannel(_type, _is_join, _nclang, _channel_uid);
	}

	private static void OnEventChat(M2C_Chat _res)
	{
		if (eventRecvChat != null)
			eventRecvChat(_res);
	}

	private static void OnEventError(int _error, int _error_protocol)
	{
		if (eventError != null)
			eventError(_error, _error_protocol);
	}

	private static void OnEventSetProfile(ChatMsgProfile _profile)
	{
		if (eventSetProfile != null)
			eventSetProfile(_profile);
	}

	private static void OnException(Exception _e)
	{
		Debug.LogError("[ChatNetworkMgr] " + _e);
	}
}
