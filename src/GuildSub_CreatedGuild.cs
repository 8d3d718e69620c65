/*
 * Shows my guild's mark and name each time the window is enabled; with no guild, the labels keep
 * their old contents.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSub_CreatedGuild : GuildSubWindow {

	// =================
	public GuildMark	guildMark;
	public Text			guildNameText;

	protected override void Init() {
		MyGuildInfo	_my_guild = GuildMgr.Instance.myGuildInfo;
		if(null == _my_guild) {
			return;
		}

		if(null != guildMark) {
			guildMark.Init(_my_guild.markIndex, _my_guild.markColorIndex, _my_guild.markBackIndex);
		}

		if(null != guildNameText) {
			guildNameText.text = _my_guild.guildName;
		}
	}
}
