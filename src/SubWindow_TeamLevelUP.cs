/*
 * Shows the account's level before and after a level up, taking the previous one as the current
 * level minus one, along with the current stamina. It then closes itself after about three
 * seconds.
 */
using System.Collections;


using GDS_ClientDefine;

using UnityEngine;
using UnityEngine.UI;

public partial class SubWindow_TeamLevelUP : SubWindow
{
	public Text staminaText		= null;	// 스테미나 표시
	public Text prevLevelText	= null;
	public Text curLevelText	= null;
	public Text prevStaminaText	= null;
	public Text curStaminaText	= null;
	
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.teamLevelUP;
	}
	protected override void InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open()
	{
		Init();

		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		StopCoroutine( Onprocess_AutoClose() );

		yield return null;
	}

	private IEnumerator Onprocess_AutoClose()
	{
		float _factor = 0.0f;
		// Counts unscaled time, so a changed time scale does not lengthen or shorten the three
		// seconds.
		while( _factor < 3.0f )
		{
			_factor += Time.unscaledDeltaTime;
			yield return null;
		}

		CloseWindow();
	}

	/// <summary>
	/// The account level before and now and the stamina it restored; the window closes by itself.
	/// </summary>
	private void Init()
	{
		// Read once on open; later changes do not redraw the window.
		int cur_level = AccountMgr.Instance.level;

		if( null != prevLevelText )	prevLevelText.text	= (cur_level - 1).ToString();
		if( null != curLevelText )	curLevelText.text	= cur_level.ToString();
		if( null != staminaText )	staminaText.text	= AccountMgr.Instance.stamina.ToString();

		StartCoroutine( Onprocess_AutoClose() );
	}
}
