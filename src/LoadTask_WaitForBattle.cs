/*
 * Sends the guild siege skip-battle-init request, then yields frame by frame until other code sets
 * SetFinish to true.
 */
using System.Collections;
using System.Collections.Generic;


public class LoadTask_WaitForBattle : LoadTask
{
	public bool SetFinish{ get; set; }

	public LoadTask_WaitForBattle() : base( LoadTaskType.Custom )
	{
	}

	public override IEnumerator OnProcess()
	{
		SetFinish = false;

		// 20 is the fallback wait value, replaced by BattleLogicData's timer when that timer is
		// enabled.
		float waitTimer = 20f;
		if(true == BattleLogicData.Instance.IsEnableTimer())
		{
			waitTimer = BattleLogicData.Instance.GetTimer();
		}
		SetProgress( 0.05f  );
		Restricted_JSonMessage_Sender.SendSkipBattleInitpart( BattleType.GuildSiege, 1, waitTimer );

		while( SetFinish == false )
		{
			yield return null;
		}
		SetProgress( 1f );
	}

	public override void Destory()
	{
		
	}
}
