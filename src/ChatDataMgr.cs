/*
 * Collects chat lines from the chat server and keeps them per filter for the chat UI. ChatDataMgr
 * subscribes to the chat connection's events when it is constructed. Each received message becomes
 * a ChatData made of ordered, coloured ChatElements, which is appended to the filter's list and
 * announced through eventPushChatData; the oldest lines are trimmed once the list passes its
 * limit. ChatData and ChatElement instances come from pools: Make and MakeElement load them,
 * Release returns them, and releasing a ChatData also releases all its elements. Each element gets
 * its colour when it is added, from the chat type of its line, and Clone copies that colour.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using ProtoDefine.GameProtocol;


//=========================================================

/// <summary>
/// Created lazily on first access. Keeps the chat lines of each filter, oldest first, and relays
/// their arrival and release to static events.
/// </summary>
public class ChatDataMgr
{
	private static ChatDataMgr _instance = null;
	public static ChatDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ChatDataMgr();
			return _instance;
		}
	}

	/// <summary>
	/// eventPushChatData fires after a line is added. eventReleaseChatData fires once per trimmed
	/// line, with true only on the last one. eventClearChatData fires after ClearChatData, and
	/// eventChangeChannel with the new channel id.
	/// </summary>
	public static event System.Action<ChatFilterType, ChatData>	eventPushChatData;
	public static event System.Action<ChatFilterType, ChatData, bool>	eventReleaseChatData;
	public static event System.Action	eventClearChatData;
	public static event System.Action<int>	eventChangeChannel;

	/// <summary>
	/// Each list is created on first request and then kept for the life of the instance.
	/// </summary>
	private readonly Dictionary<ChatFilterType, List<ChatData>> _chatDataDic = new Dictionary<ChatFilterType, List<ChatData>>();

	/// <summary>
	/// The normal channel the chat server holds the account in (0 before the first join).
	/// </summary>
	public int channelID { get; private set; }

	/// <summary>
	/// The chat connection creates it as it starts (ChatNetworkMgr.Connect), so it takes the chat
	/// server's messages from the first.
	/// </summary>
	static ChatDataMgr()
	{
		_instance = new ChatDataMgr();
	}

	private ChatDataMgr()
	{
		ChatNetworkMgr.eventRecvChat += Recv_Chat;
		ChatNetworkMgr.eventChangedChannel += OnChangedChannel;
		ChatNetworkMgr.eventSetProfile += OnSetProfile;
	}

	/// <summary>
	/// Sends a line to the channel of the filter; it comes back through Recv_Chat like everyone's.
	/// </summary>
	public void TrySendChat(ChatFilterType _type, string _msg)
	{
		// Every filter other than Guild goes to the normal channel.
		if(ChatFilterType.Guild == _type)
			ChatNetworkMgr.client.SendChatGuild(_msg);
		else
			ChatNetworkMgr.client.SendChatNormal(_msg);
	}

	/// <summary>
	/// Normal and guild chat lines become a chat type, the sender and the text; their events a
	/// notice of the sender, the thing the event links to and the event's text. Other kinds are not
	/// shown.
	/// </summary>
	public void Recv_Chat(POLNet.M2C_Chat _res)
	{
		ChatFilterType filter_type;
		ChatDataType data_type;
		switch((ChatMsgType)_res.type)
		{
		case ChatMsgType.NormalChat:	filter_type = ChatFilterType.Normal;	data_type = ChatDataType.Normal;	break;
		case ChatMsgType.NormalEvent:	filter_type = ChatFilterType.Normal;	data_type = ChatDataType.NormalNotice;	break;
		case ChatMsgType.GuildChat:		filter_type = ChatFilterType.Guild;		data_type = ChatDataType.Guild;		break;
		case ChatMsgType.GuildEvent:	filter_type = ChatFilterType.Guild;		data_type = ChatDataType.GuildNotice;	break;
		default:
			return;
		}

		// Both parsers are created, but only the one msg points to parses the body. The reference
		// check msg == text below picks the branch: chat lines use the text form, event lines the
		// event form.
		ChatMsgText text = new ChatMsgText();
		ChatMsgEvent msg_event = new ChatMsgEvent();
		ChatMsgProfile msg = (ChatDataType.Normal == data_type || ChatDataType.Guild == data_type) ? (ChatMsgProfile)text : msg_event;
		msg.Parse(_res.body);

		// The pool may return null, in which case the message is dropped.
		ChatData data = ChatData.Make(data_type);
		if(null == data)
			return;

		// Element order is the display order: chat type tag, sender, then either the message text
		// or the event link followed by its text.
		data.AddElement_ChatType();
		data.AddElement_User(_res.uid, msg.nick, msg.guildName, msg.level, msg.heroId, msg.pvpGrade);
		if(msg == text)
			data.AddElement_String(text.msg);
		else
			AddElement_Event(data, msg_event);
		PushChatData(filter_type, data);
	}

	/// <summary>
	/// The link of the event (hero, rune, accessory, map, guild, opponent or raid boss), then its
	/// text, whose key is ui_chat_event_ and the event's name in lower case.
	/// </summary>
	private void AddElement_Event(ChatData _data, ChatMsgEvent _event)
	{
		// Event types not listed here add no link but still add their text.
		ChatEventMsgType event_type = (ChatEventMsgType)_event.type;
		switch(event_type)
		{
		case ChatEventMsgType.GetHero:
		case ChatEventMsgType.HeroPromote:
		case ChatEventMsgType.HeroAwake:
		case ChatEventMsgType.HeroTrans:
			_data.AddElement_Actor(_event.id);
			break;
		case ChatEventMsgType.GetRune:
		case ChatEventMsgType.RuneEnchant:
			_data.AddElement_Rune(_event.id, _event.p1, null);
			break;
		case ChatEventMsgType.GetAccessory:
		case ChatEventMsgType.AccessoryPromote:
			_data.AddElement_Accessory(_event.id, _event.p1, null);
			break;
		case ChatEventMsgType.DiscoveryHeroDungeon:
			_data.AddElement_Map(_event.id);
			break;
		case ChatEventMsgType.GuildJoin:
		case ChatEventMsgType.GuildWarStart:
			// The event carries only a guild name, so the guild id is passed as 0.
			_data.AddElement_Guild(0, _event.p14);
			break;
		case ChatEventMsgType.GuildWarIndividual:
		case ChatEventMsgType.GuildWarIndividualWin:
		case ChatEventMsgType.GuildWarIndividuallose:
			_data.AddElement_User(_event.OpponentSerialID, _event.OpponentNickName, string.Empty, _event.OpponentLevel, _event.OpponentHeroId, _event.OpponentPvpGrade);
			break;
		case ChatEventMsgType.GuildRaid_CombatStart:
		case ChatEventMsgType.GuildRaid_CombatEnd:
		case ChatEventMsgType.GuildRaid_BossCompleted:
			_data.AddElement_GuildRaid(_event.enemyName, _event.enemyDamage);
			break;
		}

		// For example, GuildJoin gives the key ui_chat_event_guildjoin. No parameters are passed,
		// so the element gets an empty parameter list.
		_data.AddElement_LocalizeString("ui_chat_event_" + event_type.ToString().ToLower());
	}

	private void OnChangedChannel(ChatChannelType _type, bool _is_join, string _nclang, ulong _channel_uid)
	{
		// Leaving a channel, or any guild channel change, leaves channelID alone; the channel uid
		// is narrowed to int.
		if(ChatChannelType.Normal == _type && _is_join)
			SetChannel((int)_channel_uid);
	}

	// 보내는 메시지의 프로필 : 내 계정
	private void OnSetProfile(ChatMsgProfile _profile)
	{
		_profile.country = GameServer.countryCode;
		_profile.nick = AccountMgr.Instance.nickName;
		_profile.level = AccountMgr.Instance.level;
	}

	/// <summary>
	/// Never returns null: a missing filter gets a new empty list, stored at once. The caller
	/// receives the live list, not a copy.
	/// </summary>
	public List<ChatData> GetChatDataList(ChatFilterType _type)
	{
		List<ChatData> list;
		if(false == _chatDataDic.TryGetValue(_type, out list))
		{
			list = new List<ChatData>();
			_chatDataDic.Add(_type, list);
		}
		return list;
	}

	/// <summary>
	/// Past CHAT_DATA_MAX_COUNT lines the oldest CHAT_REMOVE_COUNT are released; only the last
	/// release asks the listeners to realign.
	/// </summary>
	public void PushChatData(ChatFilterType _type, ChatData _data)
	{
		// The new line is announced before any trimming, so listeners see it even when it is the
		// line that pushes the list over the limit.
		List<ChatData> list = GetChatDataList(_type);
		list.Add(_data);

		if(null != eventPushChatData)
			eventPushChatData(_type, _data);

		// For example, if the maximum were 50 and the removal count 10, the 51st line would leave
		// 41. Each removed line is announced before Release, so listeners can still read it. After
		// Release it is back in the pool and a later Make may hand it out again.
		if(ChatConst.CHAT_DATA_MAX_COUNT < list.Count)
		{
			for(int i = 0; i < ChatConst.CHAT_REMOVE_COUNT; ++i)
			{
				ChatData old = list[0];
				list.RemoveAt(0);

				if(null != eventReleaseChatData)
					eventReleaseChatData(_type, old, i == ChatConst.CHAT_REMOVE_COUNT - 1);

				old.Release();
			}
		}
	}

	/// <summary>
	/// The lists stay in the dictionary, emptied; every line is released before the clear event
	/// fires.
	/// </summary>
	public void ClearChatData()
	{
		foreach(List<ChatData> list in _chatDataDic.Values)
		{
			for(int i = 0; i < list.Count; ++i)
				list[i].Release();
			list.Clear();
		}

		if(null != eventClearChatData)
			eventClearChatData();
	}

	/// <summary>
	/// The event fires even when the id does not change.
	/// </summary>
	public void SetChannel(int _channel_id)
	{
		channelID = _channel_id;

		if(null != eventChangeChannel)
			eventChangeChannel(_channel_id);
	}
}

//=========================================================

public class ChatData
{
	#region Property

	public ChatDataType chatType { get; private set; }

	#endregion

	public Text	chatText;
	public float TotalHeight = 0.0f;

	public List<ChatElement> elementList = new List<ChatElement>();

	#region Lift Cycle

	/// <summary>
	/// Returns null when the pool gives no instance; callers must check.
	/// </summary>
	public static ChatData Make(ChatDataType _chat_type)
	{
		ChatData instance = ChatDataPool.Load();
		if(null != instance)
		{
			instance.Init(_chat_type);
		}
		return instance;
	}

	void Init(ChatDataType _type)
	{
		this.chatType = _type;
	}

	/// <summary>
	/// Elements are released first, then the line returns to the pool and its type becomes Unknown.
	/// The former owner must stop using it, since Make may hand it out again.
	/// </summary>
	public void Release()
	{
		ClearElement();

		ChatDataPool.Unload(this);

		chatType = ChatDataType.Unknown;
	}

	#endregion

	#region Element

	/// <summary>
	/// The tag takes this line's chatType, so the line must be made with Make before any elements
	/// are added.
	/// </summary>
	public void AddElement_ChatType()
	{
		ChatElement_ChatType element = ChatElement_ChatType.MakeElement(this.chatType);
		PushElement(element);
	}

	public void AddElement_String(string _msg)
	{
		ChatElement_String element = ChatElement_String.MakeElement(_msg);
		PushElement(element);
	}

	public void AddElement_LocalizeString(string _key, params string[] _params)
	{
		ChatElement_LocalizeString element = ChatElement_LocalizeString.MakeElement(_key, _params);
		PushElement(element);
	}

	/// <summary>
	/// The last three arguments to MakeElement are always true, false, false here.
	/// </summary>
	public void AddElement_User(ulong _account_id, string _nick_name, string guild_name, int _level, int _hero_id, int _pvp_grade)
	{
		ChatElement_User element = ChatElement_User.MakeElement(_account_id, _nick_name, guild_name, _level, _hero_id, _pvp_grade, true, false, false);
		PushElement(element);
	}

	public void AddElement_Guild(ulong _guild_id, string _guild_name)
	{
		ChatElement_Guild element = ChatElement_Guild.MakeElement(_guild_id, _guild_name);
		PushElement(element);
	}

	public void AddElement_Actor(int _actor_id)
	{
		ChatElement_Actor element = ChatElement_Actor.MakeElement(_actor_id);
		PushElement(element);
	}

	public void AddElement_Rune(int _rune_id, int _rune_enchant_level, List<DefAbility> _abilities)
	{
		ChatElement_Rune element = ChatElement_Rune.MakeElement(_rune_id, _rune_enchant_level, _abilities);
		PushElement(element);
	}

	public void AddElement_Accessory(int _accessory_id, int _enchant_level, List<DefAbility> _abilities)
	{
		ChatElement_Accessory element = ChatElement_Accessory.MakeElement(_accessory_id, _enchant_level, _abilities);
		PushElement(element);
	}

	public void AddElement_GuildRaid(string _boss_name, string _damage)
	{
		ChatElement_GuildRaid element = ChatElement_GuildRaid.MakeElement(_boss_name, _damage);
		PushElement(element);
	}

	// 아이템(장비)
	public void AddElement_Item(int _item_id)
	{
		ChatElement_Item element = ChatElement_Item.MakeElement(_item_id);
		PushElement(element);
	}

	public void AddElement_ShopItem(int _shop_item_id)
	{
		ChatElement_ShopItem element = ChatElement_ShopItem.MakeElement(_shop_item_id);
		PushElement(element);
	}

	public void AddElement_Map(int _map_id)
	{
		ChatElement_Map element = ChatElement_Map.MakeElement(_map_id);
		PushElement(element);
	}

	public void AddElement_Image(AssetBundleType _image_bundle_type, string _path)
	{
		ChatElement_Image element = ChatElement_Image.MakeElement(_image_bundle_type, _path);
		PushElement(element);
	}

	public void AddElement_Blank(int _blank_line = 1)
	{
		ChatElement_Blank element = ChatElement_Blank.MakeElement(_blank_line);
		PushElement(element);
	}

	public void ClearElement()
	{
		if(null != elementList)
		{
			int elementCnt = elementList.Count;
			for(int i = 0; i < elementCnt; ++i)
			{
				elementList[i].Release();
			}
			elementList.Clear();
		}
	}

	#endregion

	#region Clone

	/// <summary>
	/// Only the type and the elements are copied, and each element is cloned, so the copy can be
	/// released apart from the original. Cloned elements keep their colour through
	/// ChatElement.Clone instead of ApplyColor. Returns null when the pool gives no instance.
	/// </summary>
	public ChatData Clone()
	{
		ChatData instance = ChatDataPool.Load();
		if(null != instance)
		{
			instance.chatType = this.chatType;
			int elementCount = this.elementList.Count;
			for(int i = 0; i < elementCount; ++i)
			{
				ChatElement element = this.elementList[i].Clone();

				instance.elementList.Add(element);
			}
		}

		return instance;
	}

	#endregion

	/// <summary>
	/// A null element, from a pool that gave none, is logged in debug builds and left out of the
	/// line.
	/// </summary>
	void PushElement(ChatElement _element)
	{
		if(null != _element)
		{
			ApplyColor(_element);
			elementList.Add(_element);
		}
		else
		{
			if (UnityEngine.Debug.isDebugBuild)
				Debug.LogError("invalid chatElement");
		}
	}

	/// <summary>
	/// Guild lines colour the sender element one green and every other element a paler green. GM
	/// notices, system notices and all tips are yellow. Every other type uses the element's own
	/// default colour.
	/// </summary>
	void ApplyColor(ChatElement _element)
	{
		switch(this.chatType)
		{
		// ===========================================================
		// 길드
		// ===========================================================

		case ChatDataType.Guild:
		{
			Color elementColor = Color.clear;
			ChatElementType element_type = _element.elementType;
			if(ChatElementType.User == element_type)
			{
				ColorUtility.TryParseHtmlString("#1AEA82FF", out elementColor);
			}
			else
			{
				ColorUtility.TryParseHtmlString("#86EAB8FF", out elementColor);
			}
			
			_element.SetColor(elementColor);
		}
		break;

		// ===========================================================
		// 노란색
		// ===========================================================

		case ChatDataType.GMTopNotice:
		case ChatDataType.GMNotice:
		case ChatDataType.GMTip:
		case ChatDataType.SystemNotice:
		case ChatDataType.SystemTip:
		{
			_element.SetColor(Color.yellow);
		}
		break;

		// ===========================================================
		// 기본
		// ===========================================================

		default:
		{
			_element.SetColor(_element.GetDefaultColor());
		}
		break;

		}
	}
}

public class ChatDataPool
{
	/// <summary>
	/// Static, so every ChatData in the program comes from this one pool.
	/// </summary>
	private static readonly SelfPoolObject<ChatData> _poolChatData = new SelfPoolObject<ChatData>();

	public static ChatData Load()
	{
		return _poolChatData.Load();
	}

	/// <summary>
	/// A null argument is ignored.
	/// </summary>
	public static void Unload(ChatData _instance)
	{
		if(null != _instance)
		{
			_poolChatData.Unload(_instance);
		}
	}
}

//=========================================================

public abstract class ChatElement
{
	#region Property

	public ChatElementType elementType { get; private set; }
	public Color elementColor { get; private set; }

	#endregion
	
	#region Default Color

	/// <summary>
	/// Defaults returned by each subclass's GetDefaultColor and applied through ApplyColor when a
	/// line uses no special colour.
	/// </summary>
	protected static Color DEF_COLOR_CHATTYPE		= new Color32(255, 160, 0, 255);
	protected static Color DEF_COLOR_STRING			= new Color32(255, 255, 255, 255);
	protected static Color DEF_COLOR_LOCALIZESTRING	= new Color32(255, 160, 0, 255);
	protected static Color DEF_COLOR_USER			= new Color32(127, 153, 160, 255);
	protected static Color DEF_COLOR_GUILD			= new Color(0.24f, 0.24f, 1.0f);
	protected static Color DEF_COLOR_ACTOR			= new Color32(234, 53, 0, 255);
	protected static Color DEF_COLOR_RUNE			= new Color32(234, 53, 0, 255);
	protected static Color DEF_COLOR_ITEM			= new Color32(234, 53, 0, 255);
	protected static Color DEF_COLOR_SHOPITEM		= new Color32(0, 231, 192, 255);
	protected static Color DEF_COLOR_MAP			= new Color32(255, 51, 241, 255);
	protected static Color DEF_COLOR_ACCESSORY		= new Color32(0, 0, 0, 0);
	#endregion

	public ChatElement(ChatElementType _element_type)
	{
		this.elementType = _element_type;
	}

	/// <summary>
	/// Scratch field shared by the three colour properties below. Each get parses its own string
	/// into it and returns it at once, so the returned value is correct even though the field
	/// changes.
	/// </summary>
	Color _colorOpponent = Color.clear;


	// 상대방은 녹색
	public Color	DEF_COLOR_OPPONENT		{ 
        get 
        {
            ColorUtility.TryParseHtmlString("#86EAB8FF", out _colorOpponent);
            return _colorOpponent; 
        }
	}

	// 길드 이벤트는 연초록
	public Color	DEF_COLOR_GUILDEVENT	{ 
        get 
        {
            ColorUtility.TryParseHtmlString("#1AEA82FF", out _colorOpponent);
            return _colorOpponent; 
        }
	}

    // 길드 레이드 대미지는 빨강
    public Color    DEF_COLOR_GUILD_RAID_DAMAGE
    {
        get
        {
            ColorUtility.TryParseHtmlString("#FF0000FF", out _colorOpponent);
            return _colorOpponent;
        }
    }

	/// <summary>
	/// Returns this element to its pool; whoever released it must not use it afterwards.
	/// </summary>
	public void Release()
	{
		ChatElementPool.Unload(this);
	}

	#region Clone

	/// <summary>
	/// MakeClone builds a new pooled element with the same content but without colour, so the
	/// colour is copied here.
	/// </summary>
	public ChatElement Clone()
	{
		ChatElement instance = MakeClone();
		if(null != instance)
		{
			instance.elementColor = this.elementColor;
		}

		return instance;
	}

	#endregion

	public void SetColor(Color _color)
	{
		this.elementColor = _color;
	}

	public bool IsGuildOpponent { get; private set; }
	public bool IsGuildEventMsg{ get; private set; }
	public void SetUserOpponent(bool _isOpponent)
	{
		IsGuildOpponent = _isOpponent;
	}

	public void SetUserGuildEventMsg(bool _isGuildUser)
	{
		IsGuildEventMsg = _isGuildUser;
	}

	public abstract string GetString();

	public abstract string GetLocalizeString();

	public abstract Color GetDefaultColor();

	protected abstract ChatElement MakeClone();
}

//=========================================================

public sealed partial class ChatElement_ChatType : ChatElement
{
	public ChatDataType chatType;

	public ChatElement_ChatType() : base(ChatElementType.ChatType)
	{
	}

	/// <summary>
	/// Returns a localization key, not display text. Types not listed, such as Unknown, give null.
	/// GuildTopNotice shares the guild key.
	/// </summary>
	public override string GetString()
	{
		switch(this.chatType)
		{
		case ChatDataType.Normal: return "ui_chat_type_normal";

		case ChatDataType.Guild: return "ui_chat_type_guild";
		
		case ChatDataType.NormalNotice:
		case ChatDataType.GuildNotice: return "ui_chat_type_notice";

		case ChatDataType.GMTopNotice:
		case ChatDataType.GMNotice: return "ui_chat_type_gm_notice";

		case ChatDataType.GuildTopNotice: return "ui_chat_type_guild";

		case ChatDataType.GMTip: return "ui_chat_type_gm_tip";

		case ChatDataType.SystemNotice: return "ui_chat_type_system_notice";

		case ChatDataType.SystemTip: return "ui_chat_type_system_tip";
		}

		return null;
	}

	public override string GetLocalizeString()
	{
		return LocalizeMgr.GetLocalizeString(GetString());
	}

	public override Color GetDefaultColor()
	{
		return DEF_COLOR_CHATTYPE;
	}

	protected override ChatElement MakeClone()
	{
		return MakeElement(chatType);
	}

	/// <summary>
	/// Returns null when the pool gives no instance; ChatData.PushElement then logs it and leaves
	/// it out.
	/// </summary>
	public static ChatElement_ChatType MakeElement(ChatDataType _chat_type)
	{
		var instance = (ChatElement_ChatType)ChatElementPool.Load(ChatElementType.ChatType);
		if(null != instance)
		{
			instance.chatType = _chat_type;
		}

		return instance;
	}
}

//=========================================================

public sealed class ChatElement_String : ChatElement
{
	public string msg;

	public ChatElement_String() : base(ChatElementType.String)
	{
	}

	public override string GetString()
	{
		return msg;
	}

	/// <summary>
	/// Player text is shown as typed, not looked up.
	/// </summary>
	public override string GetLocalizeString()
	{
		return msg;
	}

	public override Color GetDefaultColor()
	{
		return DEF_COLOR_STRING;
	}

	protected override ChatElement MakeClone()
	{
		return MakeElement(msg);
	}

	public static ChatElement_String MakeElement(string _msg)
	{
		var instance = (ChatElement_String)ChatElementPool.Load(ChatElementType.String);
		if(null != instance)
		{
			instance.msg = _msg;
		}

		return instance;
	}
}

//=========================================================

public sealed partial class ChatElement_LocalizeString : ChatElement
{
	public string		key;
	public List<string>	paramList;

	public ChatElement_LocalizeString() : base(ChatElementType.LocalizeString)
	{
	}

	public override string GetString()
	{
		return key;
	}

	/// <summary>
	/// A null list is passed as an empty array.
	/// </summary>
	public override string GetLocalizeString()
	{
		return LocalizeMgr.GetLocalizeString(key, (null != paramList) ? paramList.ToArray() : new string[]{});
	}

	public override Color GetDefaultColor()
	{
		return DEF_COLOR_LOCALIZESTRING;
	}

	/// <summary>
	/// The parameters are copied out as an array, so the clone fills its own list rather than
	/// sharing this one.
	/// </summary>
	protected override ChatElement MakeClone()
	{
		if(null != this.paramList)
		{
			return MakeElement(this.key, this.paramList.ToArray());
		}
		else
		{
			return MakeElement(this.key, new string[]{});
		}
	}

	/// <summary>
	/// A pooled element's parameter list is reused: it is cleared and refilled. Calling with only a
	/// key passes an empty array and gives an empty list. An explicit null sets the list to null.
	/// </summary>
	public static ChatElement_LocalizeString MakeElement(string _key, params string[] _params)
	{
		var instance = (ChatElement_LocalizeString)ChatElementPool.Load(ChatElementType.LocalizeString);
		if(null != instance)
		{
			instance.key = _key;

			if(null != _params)
			{
				if(null == instance.paramList)
				{
					instance.paramList = new List<string>();
				}
				instance.paramList.Clear();

				int paramCount = _params.Length;
				for(int i = 0; i < paramCount; ++i)
				{
					instance.paramList.Add(_params[i]);
				}
			}
			else
			{
				instance.paramList = null;
			}
		}

		return instance;
	}
}
