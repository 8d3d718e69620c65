/*
 * Shows a guild name that the opener puts in the static guildName before opening; closing resets
 * it to an empty string.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeSub_FinalResult : SubWindow 
{
	public static string	guildName;
	public Text			guildNameText;

	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeFinalResult; }
	protected override void InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open ()
	{
		if (null != guildNameText)
		{
			guildNameText.text = guildName;
		}
		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		guildName = string.Empty;
		yield return null;
	}
}
