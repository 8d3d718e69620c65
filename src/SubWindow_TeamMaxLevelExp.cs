using System.Collections;


using UnityEngine;

public class SubWindow_TeamMaxLevelExp : SubWindow
{
	public LocalizeString desc2		= null;
	
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.teamMaxLevelExp;
	}
	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Fills the text only if desc2 is set.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		if( null != desc2 )
		{
			// The text gets, as its argument, how many levels past the maximum the account's
			// experience would reach.
			string overflowlevel = GetMaxLevelOverflow( AccountMgr.Instance.exp ).ToString();
			desc2.SetLocaleKey( "ui_maxlevelup_desc01" , overflowlevel );
		}

		StartCoroutine( Onprocess_AutoClose() );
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
		// Closes after three seconds of unscaled time, so pausing does not delay it.
		while( _factor < 3.0f )
		{
			_factor += Time.unscaledDeltaTime;
			yield return null;
		}
		
		CloseWindow();
	}

	/// <summary>
	/// Levels past the last of the team exp table that _exp would reach, each further level taking
	/// the last level's step. Example: starts 1500/2000 at the max level 5, exp 2600 gives 1.
	/// </summary>
	private int GetMaxLevelOverflow(int _exp)
	{
		var rows = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_TeamExpMgr>().DataList.Values;
		int max_level = 0, max_exp = 0, prev_exp = 0;
		foreach( GDS_ClientDefine.GDS_TeamExp row in rows )
		{
			if( max_level < row.TeamLevel )
			{
				max_level = row.TeamLevel;
				max_exp = row.Exp;
			}
		}
		foreach( GDS_ClientDefine.GDS_TeamExp row in rows )
		{
			if( row.TeamLevel == max_level - 1 )
				prev_exp = row.Exp;
		}

		int step = max_exp - prev_exp;
		return ( 0 < step && max_exp < _exp ) ? ( _exp - max_exp ) / step : 0;
	}
}
