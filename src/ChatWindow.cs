using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class ChatWindow : SubWindow
{
	/// <summary>
	/// Tab shown first and used as the fallback when the guild tab is not allowed.
	/// </summary>
	const ChatFilterType DEFAULT_CHAT_FILTER = ChatFilterType.Normal;

	/// <summary>
	/// Message box (msgbox_&lt;code&gt;) of the guild tab tried without a guild.
	/// </summary>
	const int MSG_GUILD_INVITATION = 1500;

	/// <summary>
	/// 채팅 탭
	/// </summary>
	public ToggleGroupUI chatTypeTap;
	/// <summary>
	/// 채팅 입력칸
	/// </summary>
	public InputField chatInputField;
	/// <summary>
	/// GM 공지
	/// </summary>
	public ChatListUI gmNoticeUI;
	/// <summary>
	/// 채팅 내용
	/// </summary>
	public ChatListUI chatListUI;

	public Button BtnChannel;
	public Text channelBtnLabel;
	public RectTransform ChatContentRt;

	public LocalizeString ChatServerLanguageLocalizeString;

	/// <summary>
	/// 채널 ID 입력용 팝업
	/// </summary>
	public ChatChannelPopup ChatChannelPopup;

	/// <summary>
	/// The tab index is cast to this enum, so toggle order must match ChatFilterType values.
	/// </summary>
	private ChatFilterType _curFilterType = DEFAULT_CHAT_FILTER;

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.chat;
	}

	protected override void InitWindow()
	{
		if (null != chatInputField)
		{
			chatInputField.onEndEdit.AddListener(OnEndEdit_ChatInputField);
		}
	}

	/// <summary>
	/// Subscribes what OnProcess_Close removes and opens on the default tab.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		ToggleGroupUI.eventClickToggle += OnChangedChatTypeTap;
		ChatDataMgr.eventChangeChannel += OnEvent_ChangeChannel;
		ChatLanguageOption.eventChangeLanguageType += OnChanelLanguage;

		// The close cleared the lists, and a tab still selected from the last open raises no click,
		// so the default tab's list is filled here.
		if (null != chatTypeTap)
		{
			chatTypeTap.SetToggleOnIndex((int)DEFAULT_CHAT_FILTER);
		}
		_curFilterType = DEFAULT_CHAT_FILTER;
		RefrashChatList();
		UpdateChatChannel();
		UpdateChannelButtonInteractive();

		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		if(null != gmNoticeUI)
		{
			gmNoticeUI.ClearChatList();
		}

		if(null != chatListUI)
		{
			chatListUI.ClearChatList();
		}

		// Unsubscribed on close; the matching subscriptions must happen on open so handlers are
		// not added twice.
		ToggleGroupUI.eventClickToggle -= OnChangedChatTypeTap;
		ChatDataMgr.eventChangeChannel -= OnEvent_ChangeChannel;
		ChatLanguageOption.eventChangeLanguageType -= OnChanelLanguage;
		yield return null;
	}

	private void UpdateChannelButtonInteractive()
	{
		if (null != this.BtnChannel)
		{
			// Channels apply only to the Normal tab.
			this.BtnChannel.interactable = (ChatFilterType.Normal == this._curFilterType) ? true : false;
		}
	}

	private void UpdateUsableGuildTap()
	{
		if (null != chatTypeTap)
		{
			bool isUsable = CheckValidGuildChat();

			if(false == isUsable &&
			   ChatFilterType.Guild == _curFilterType)
			{
				_curFilterType = ChatFilterType.Normal;
				RefrashChatList();
			}
		}
	}

	/// <summary>
	/// Guild chat needs the chat server to hold the account in its guild's channel.
	/// </summary>
	private bool CheckValidGuildChat()
	{
		return ChatNetworkMgr.client.IsJoinChatGuild();
	}

	private void MsgBox_LoadGuildinvitation()
	{
		Helper_MsgBox.ShowAsk(MSG_GUILD_INVITATION, EventLoadGuildInvitiation, true);
	}

	/// <summary>
	/// The channel button shows the normal channel the chat server holds the account in.
	/// </summary>
	private void UpdateChatChannel()
	{
		if (null != channelBtnLabel)
		{
			channelBtnLabel.text = ChatDataMgr.Instance.channelID.ToString();
		}
	}

	private void SetChanelLanguage(LanguageType _type)
	{
		if (null != ChatServerLanguageLocalizeString)
		{
			ChatServerLanguageLocalizeString.SetCustomText(_type.ToString());
		}
	}

	/// <summary>
	/// The line goes to the channel of the tab shown and comes back from the chat server into its
	/// list; an empty line is not sent.
	/// </summary>
	private void SendChatMsg(string _message)
	{
		if (string.IsNullOrEmpty(_message))
		{
			return;
		}

		ChatDataMgr.Instance.TrySendChat(_curFilterType, _message);

		if (null != chatInputField)
		{
			chatInputField.text = string.Empty;
		}
	}

	private void RefrashChatList()
	{
		if (null != chatListUI)
		{
			chatListUI.ClearChatList();
			chatListUI.InitChatList(_curFilterType);
		}

		if(null != gmNoticeUI)
		{
			gmNoticeUI.ClearChatList();

			// Guild chat shows guild notices; every other tab shows GM notices.
			ChatFilterType gmNoticeType = ChatFilterType.GmTopNotice;
			if(ChatFilterType.Guild == _curFilterType)
			{
				gmNoticeType = ChatFilterType.GuildTopNotice;
			}
			gmNoticeUI.InitChatList(gmNoticeType);
		}
	}

	private void OnChangedChatTypeTap(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
	{
        if (_groupUI != chatTypeTap)
        {
            return;
        }
        // Index 1 is the guild tab; without guild access a guild invitation prompt opens and the
        // filter stays as it was.
        if (false == CheckValidGuildChat() &&
            1 == _cur_index)
        {
            MsgBox_LoadGuildinvitation();
            return;
        }
        _curFilterType = (ChatFilterType)_cur_index;
        RefrashChatList();
        UpdateChatChannel();
        UpdateChannelButtonInteractive();
    }

    private void EventLoadGuildInvitiation(bool isOk)
    {
        if (isOk)
        {
            // The guild toggle is turned back off so the tab bar matches the Normal filter.
            chatTypeTap.SetToogleOff((int)ChatFilterType.Guild);
            chatTypeTap.SetToggleOnIndex((int)ChatFilterType.Normal);
        }
    }

	private void OnEvent_ChangeChannel(int _channel_id)
	{
		UpdateChatChannel();
	}

	private void OnChanelLanguage(LanguageType _type)
	{
		SetChanelLanguage(_type);

		if (null != this.ChatChannelPopup)
		{
			this.ChatChannelPopup.OnEnterChannel(_type);
		}
	}

	#region Function - Input Field

	private void OnEndEdit_ChatInputField(string _message)
	{
		SendChatMsg(_message);
	}
	#endregion Function - Input Field
}
