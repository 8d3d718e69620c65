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
	/// Fills the text only if desc2 is set; the current actor's info is enabled before it is read.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		if( null != desc2 )
		{
			Ref.ACTMGR.CURACT.EnableInfo();
			
			ActorManageData heroInfo = Ref.ACTMGR.CURACT.GetActorManageData();
			
			BaseInfo baseInfo = BaseInfoBuild.GetBaseInfo( heroInfo.BaseInfoID );
			
			CalLinkInfo	calLinkInfo = new CalLinkInfo();
			// Works out how many levels past the maximum the stored experience would reach.
			calLinkInfo.SetMaxLevelOverflow( heroInfo.Level , heroInfo.Lv_EXP ,heroInfo.UpgradeCount , ref baseInfo );
			
			string overflowlevel = "";
			{
				TsStringBuilderNonCG sb = new TsStringBuilderNonCG();
				sb.Init();
				sb.Append( calLinkInfo.OverLevel.ToString() );
				overflowlevel = sb.ToString(); 
			}
			// Text key is looked up by number and gets the overflow level as its argument.
			desc2.SetLocaleKey( StringTable.GetInt( "ui_maxlevelup_desc01" ) , overflowlevel );
		}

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
}
