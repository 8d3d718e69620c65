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
		// StopCoroutine with a new enumerator does not stop a running auto-close.
		StopCoroutine( Onprocess_AutoClose() );

		yield return null;
	}

	private IEnumerator Onprocess_AutoClose()
	{
		float _factor = 0.0f;
		// Closes after three seconds of unscaled time, so pausing the game does not delay it.
		while( _factor < 3.0f )
		{
			_factor += Time.unscaledDeltaTime;
			yield return null;
		}

		CloseWindow();
	}
}
