/*
 * Runs the tabbed screen shown once the player is in a guild. Toggle clicks arrive at
 * OnClickToggle, which acts only on its own group's clicks. It closes every panel and opens the
 * one whose AfterJoinType value matches the index. Init selects the first tab, hides the
 * join-request tab for members without the accept authority, and shows the guild war effect.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;

public partial class GuildJoin_After : MonoBehaviour {

	/// <summary>
	/// The values are toggle indexes in the group, so their order must match the order of the
	/// toggles.
	/// </summary>
	enum AfterJoinType
	{
		guildInfo = 0,
		guildMember = 1,
		guildRecive = 2,
		guildMessage = 3,
		guildHistory = 4,
		findGuild = 5,
	}
	/// <summary>
	/// The tab Init opens; 0 is the guildInfo tab.
	/// </summary>
	private const int CurIndex = 0;

	public ToggleGroupUI	toggleGroup;
	
	public After_GuildInfo guildInfo;
	public After_GuildMember guildMember;
	public After_GuildRecive guildRecive;
	public After_GuildMessage guildMessage;
	public After_FindGuild findGuild;
	public After_GuildHistory guildHistory;

	public GameObject guildWarEffectObj;

	public void Init()
	{
		if (null != toggleGroup) {
			toggleGroup.SetToggleOnIndex(CurIndex);

			bool isAccept = Helper_Guild.HasAuthority_AcceptJoin();
			toggleGroup.SetActive((int)AfterJoinType.guildRecive, isAccept);
		}

		// Opens the panel directly instead of waiting for a click event from the group.
		OnClickToggle(CurIndex, CurIndex, toggleGroup);
		SetActiveEffect();
	}

	/// <summary>
	/// 길드전 신청 중이면 길드전 이펙트를 보인다
	/// </summary>
	void SetActiveEffect()
	{
		if (null != guildWarEffectObj) {
			UIMgr.SetActive(guildWarEffectObj, GuildWarMgr.Instance.seasonInfo.isRegister);
		}
	}

	void OnEnable()
	{
		ToggleGroupUI.eventClickToggle += OnClickToggle;
	}

	void OnDisable()
	{
		ToggleGroupUI.eventClickToggle -= OnClickToggle;
	}

	public void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
	{
		// eventClickToggle is static and shared by every group, so this check keeps other groups'
		// clicks from switching these panels.
		if (_groupUI == toggleGroup) {
			SetOpen(_cur_index);
		}
	}

	void SetOpen(int _index)
	{
		// Closing every panel first leaves only the chosen one visible; an index outside the enum
		// leaves them all closed.
		AllClose();

		switch ((AfterJoinType)_index) {
			case AfterJoinType.guildInfo: {
					if (null != guildInfo) {
						UIMgr.SetActive(guildInfo.gameObject, true);
						// Only the info and member tabs are re-initialized each time they open;
						// the others are just shown.
						guildInfo.Init();
					}
				} break;
			case AfterJoinType.guildMember: {
					if (null != guildMember) {
						UIMgr.SetActive(guildMember.gameObject, true);
						guildMember.Init();
					}
				} break;
			case AfterJoinType.guildRecive: {
					if (null != guildRecive) {
						UIMgr.SetActive(guildRecive.gameObject, true);
					}
				} break;
			case AfterJoinType.guildMessage: {
					if (null != guildMessage) {
						UIMgr.SetActive(guildMessage.gameObject, true);
					}
				} break;
			case AfterJoinType.findGuild: {
					if (null != findGuild) {
						UIMgr.SetActive(findGuild.gameObject, true);
					}
				} break;
				case AfterJoinType.guildHistory: {
					if (null != guildHistory) {
						UIMgr.SetActive(guildHistory.gameObject, true);
					}
				} break;
		}
	}

	void AllClose()
	{
		if (null != guildInfo) {
			UIMgr.SetActive(guildInfo.gameObject, false);
		}
		
		if (null != guildMember) {
			UIMgr.SetActive(guildMember.gameObject, false);
		}
		
		if (null != guildRecive) {
			UIMgr.SetActive(guildRecive.gameObject, false);
		}
		
		if (null != guildMessage) {
			UIMgr.SetActive(guildMessage.gameObject, false);
		}
		
		if (null != findGuild) {
			UIMgr.SetActive(findGuild.gameObject, false);
		}

		if ( null != guildHistory ) {
			UIMgr.SetActive( guildHistory.gameObject, false );
		}
	}
}
