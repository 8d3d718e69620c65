using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ExploreProcessItem
{
	/// <summary>
	/// Stays null until assigned, so GetDefExplore can return null.
	/// </summary>
	private ProtoDefine.GameProtocol.DefExplore DefExploreInfo = null;
	private GDS_ClientDefine.GDS_Explore _gdsExplore;
	private int DefSeqIndex = -1;
	private long StartTime;
	private int _tempMinute = -1;
	private bool IsFinish;
	public bool IsProcessing;

	public GDS_ClientDefine.GDS_Explore GdsExplore
	{
		get { return _gdsExplore; }
	}

	public ProtoDefine.GameProtocol.DefExplore GetDefExplore()
	{
		if (null != DefExploreInfo)
		{
			return DefExploreInfo;
		}

		return null;
	}

	public long GetDefStartTime()
	{
		return StartTime;
	}

	/// <summary>
	/// Polls every 0.2 s and re-checks only when the elapsed whole minute changes. Server ticks are
	/// 100 ns units, so 600,000,000 ticks is 1 minute.
	/// </summary>
	public IEnumerator IE_FinshTime(long _startTime, int ExploreEndTime)
	{
		while (true)
		{
			long curTime = ClientMain.ServerNowTickCount;
			long gapTime = curTime - _startTime;

			TimeSpan totalDateSpan = new TimeSpan(gapTime);

			// Truncated, so 9 min 59 s counts as 9 and the run stops only once 10 whole minutes
			// pass for an end time of 10.
			int resMinute = (int)totalDateSpan.TotalMinutes;
			if (_tempMinute != resMinute)
			{
				_tempMinute = resMinute;

				// 종료조건 : 10분에 종료되어야 하는 탐험은 10분이 넘으면 실행하지 않음
				if (resMinute >= ExploreEndTime)
				{
					yield break;
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}

}
