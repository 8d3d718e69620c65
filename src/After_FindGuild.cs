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
	/// The search box is emptied each time the panel is shown, not only the first time.
	/// </summary>
	private void 								OnEnable()
	{
		Init();
	}

	/// <summary>
	/// Set in Awake so the callback is in place before the scroll list asks for items.
	/// </summary>
	private void								Awake()
	{
		if(null != scrollContent)
		{
			scrollContent.eventItemUpdate		= OnScrollUpdateListItem;
		}
	}
}
