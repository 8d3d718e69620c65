/*
 * Wraps one in-progress exploration with its position in the mission list, its sheet data, its
 * start time and its finish state. SetExploreFinish refreshes the finish state from the mission
 * manager each time it is called, and the in-progress list sorts on that call.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ExploreProcessItem
{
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
	/// Polls five times a second and ends once the whole minutes elapsed since _startTime, measured
	/// in ticks, reach ExploreEndTime. The end check runs only when the minute count changes, which
	/// is tracked in _tempMinute across calls.
	/// </summary>
	public IEnumerator IE_FinshTime(long _startTime, int ExploreEndTime)
	{
		while (true)
		{
			long curTime = DateTime.UtcNow.Ticks;
			long gapTime = curTime - _startTime;

			TimeSpan totalDateSpan = new TimeSpan(gapTime);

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

	/// <summary>
	/// 진행 중인 탐험 하나 (목록에서 seq번째).
	/// </summary>
	public void Init(ProtoDefine.GameProtocol.DefExplore _explore, int _seq)
	{
		DefExploreInfo = _explore;
		DefSeqIndex = _seq;
		_gdsExplore = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(_explore.exploreId);
		StartTime = _explore.startTime;
		IsProcessing = true;
		IsFinish = ExploreMissionMgr.IsFinishExplore(_explore);
	}

	/// <summary>
	/// 탐험 시간이 지났는가 (지났으면 완료로 둔다).
	/// </summary>
	public bool SetExploreFinish()
	{
		IsFinish = ExploreMissionMgr.IsFinishExplore(DefExploreInfo);
		return IsFinish;
	}
}
