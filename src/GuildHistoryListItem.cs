using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;
using GDS = GDS_ClientDefine;

/// <summary>
/// Holds one guild post and its display slots.
/// </summary>
public class GuildHistoryListItem : MonoBehaviour {

	public UIAssetIcon	actorIcon;	
	public Text historyText;

	public Text timeText;
	GuildPostInfo _historyInfo;
}
