/*
 * Guild name search panel. OnEnable clears the name field each time the panel opens. OnClickSearch
 * checks the typed name with Helper_Guild before asking GuildMgr to search. An invalid name shows
 * the localized message for the returned key and sends nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class After_FindGuild : MonoBehaviour
{
	public InputField							inputGuildName;

	public ScrollContent_GuildRankListItem		scrollContent;

	private void								OnScrollUpdateListItem(int _item_index, GuildRankListItem _instance)
	{
	}

	private void								Init()
	{
		if(null != inputGuildName)
		{
			inputGuildName.text = string.Empty;
		}
	}

	/// <summary>
	/// Searches the typed guild name; the found guild opens in the guild info window.
	/// </summary>
	public void									OnClickSearch()
	{
		string errLocalKey;
		// A missing input field searches with an empty string, which the validator then judges.
		string guildName						= (null != inputGuildName) ? inputGuildName.text : string.Empty;
		if(false == Helper_Guild.IsValid_SearchGuildName(guildName, out errLocalKey))
		{
			SystemMessageManager.Instance.ShowMessageBox(LocalizeMgr.GetLocalizeString(errLocalKey));
			return;
		}

		GuildMgr.Instance.TryGuildSearch(guildName);
	}

	private void 								OnEnable()
	{
		Init();
	}

	private void								Awake()
	{
		if(null != scrollContent)
		{
			scrollContent.eventItemUpdate		= OnScrollUpdateListItem;
		}
	}
}
