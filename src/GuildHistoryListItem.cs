/*
 * Shows one guild history entry: the actor's hero icon, the log text that Helper_Guild builds from
 * the entry, and its write time formatted by the same helper. A null entry leaves the row as it
 * was.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;
using GDS = GDS_ClientDefine;

public class GuildHistoryListItem : MonoBehaviour {

	public UIAssetIcon	actorIcon;	
	public Text historyText;

	public Text timeText;
	GuildPostInfo _historyInfo;

	public void Init(GuildPostInfo _history_info)
	{
		if (null == _history_info) {
			return;
		}
		_historyInfo = _history_info;

		if (null != actorIcon) {
			actorIcon.LoadActorIcon(_historyInfo.heroID, false);
		}

		if (null != historyText) {
			historyText.text = Helper_Guild.GetGuildLogText(_historyInfo);
		}

		if (null != timeText) {
			timeText.text = Helper_Guild.GetLogTimeText(_historyInfo.writeTime);
		}
	}
}
