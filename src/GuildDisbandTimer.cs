/*
 * Counts down a guild's remaining destroy time in a text label, once per second, and clears the
 * label when the time runs out.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class GuildDisbandTimer : MonoBehaviour
{
	public Text								disbandTime;

	private IEnumerator						_timerProcess;

	public void								StartTimer(long _expire_time)
	{
		StartCoroutine(OnProcess_Timer(_expire_time));
	}
	
	private IEnumerator						OnProcess_Timer(long _expire_time)
	{
		long expireTime						= _expire_time;
		TimeSpan span						= Helper_Guild.ConvertToTimeSpan(_expire_time);
		while(0 < span.Ticks)
		{
			// change minute sec
			if(null != disbandTime)
			{
				// Whole minutes include the hours, so 1 h 5 min 7 s shows as 65m07s.
				string formatTime		= string.Format("{0:00}m{1:00}s", (int)(span.TotalMinutes), span.Seconds);
				disbandTime.text		= LocalizeMgr.GetLocalizeString("GUILD_TIMETEXT_HOUR", formatTime);
			}

			yield return new WaitForSeconds(1.0f);
		
			// Drops one unit after each one-second wait rather than reading the clock again.
			--expireTime;
			span							= Helper_Guild.ConvertToTimeSpan(expireTime);
		}

		if(null != disbandTime)
		{
			disbandTime.text					= string.Empty;
		}
	}
}
