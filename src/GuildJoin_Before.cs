/*
 * Switches between the find-guild and create-guild panels shown before the player has joined a
 * guild, driven by clicks from its own ToggleGroupUI. The shared static click event is filtered by
 * group. Index 0 opens search and 1 opens creation; any other index leaves both closed. Opening
 * the create panel enables it, which resets that form.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;

public class GuildJoin_Before : MonoBehaviour {

	enum BeforeJoinType
	{
		findGuild = 0,
		guildCreate = 1,
	}

	public ToggleGroupUI	toggleGroup;
	
	public Before_FindGuild findGuild;
	public Before_GuildCreate guildCreate;
	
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
		if (_groupUI == toggleGroup) {
			SetOpen(_cur_index);
		}
	}
	
	void SetOpen(int _index)
	{
		AllClose();
		
		switch ((BeforeJoinType)_index) {
		case BeforeJoinType.findGuild: {
			if (null != findGuild) {
				UIMgr.SetActive(findGuild.gameObject, true);
			}
		} break;
		case BeforeJoinType.guildCreate : {
			if (null != guildCreate) {
				UIMgr.SetActive(guildCreate.gameObject, true);
			}
		} break;
		}
	}
	
	void AllClose()
	{
		if (null != findGuild) {
			UIMgr.SetActive(findGuild.gameObject, false);
		}

		if (null != guildCreate) {
			UIMgr.SetActive(guildCreate.gameObject, false);
		}
	}
}
