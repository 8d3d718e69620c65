using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown after a guild is created, with its mark and name.
/// </summary>
public class GuildSub_CreatedGuild : GuildSubWindow {

	// =================
	public GuildMark	guildMark;
	public Text			guildNameText;
}
