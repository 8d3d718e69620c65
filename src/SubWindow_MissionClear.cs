using System.Collections;
using ProtoDefine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 던전 클리어
/// </summary>
public class SubWindow_MissionClear : SubWindow
{
	/// <summary>
	/// 타이틀 이름
	/// </summary>
	public LocalizeString title;
	public LocalizeString desc;
	public RewardItem rewardItem;

	/// <summary>
	/// 보상이 미션인지 업적인지 판단 할 수 없어서 2중 분기
	/// </summary>
	public LocalizeString missionTitle;
	public LocalizeString missionDesc;

	MissionItemData _missionItemData;
	AchieveData _achieveData;

	GDS_ClientDefine.GDS_Mission _script;
	GDS_ClientDefine.GDS_Achieve _achieve_script;

	/// <summary>
	/// Static, so the clear data can be set before the window instance is opened.
	/// </summary>
	public static ClearMissionData info = null;

	/// <summary>
	/// 처리 초기화 오버라이드
	/// </summary>
	protected override void InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		// Stops the auto-close timer, so a window closed by hand is not closed a second time.
		StopAllCoroutines();
		yield return null;
	}

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.missionClear;
	}

	public void OnClickCancel()
	{
		CloseWindow();
	}

	/// <summary>
	/// Counts unscaled time, so the 3 second auto-close still runs while the game time scale is 0.
	/// </summary>
	IEnumerator Onprocess_AutoClose()
	{
		float _factor = 0.0f;

		while ( _factor < 3.0f )
		{
			_factor += Time.unscaledDeltaTime;
			yield return null;
		}

		CloseWindow();
	}
}
