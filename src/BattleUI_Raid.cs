/*
 * Shows the boss panel for raid battles. When the stage reports a created actor that is a boss,
 * the HP bar, ability group and skill slot group are all initialised with it. Release clears the
 * HP bar, which removes its HP subscription, and detaches from the stage.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// BattleUI_Raid
//------------------------------------------------------------------------------------
public sealed class BattleUI_Raid : BattleUI
{
	//------------------------
	// UI component
	public BossHPBarUI bossHPBar = null;
	public ActorAbilityGroup bossAbilityGroup = null;
	public BattleBossSkillSlotGroup skillSlotGroup = null;
	
	//==================================================
	// MonoBehavior override & BattleUI_Raid override
	//==================================================
	protected override void Init()
	{
		if (null != battleStage)
		{
			battleStage.eventCreatedActor += OnCreatedActor;
		}
	}

	protected override void Release()
	{
		ClearBossHPBar();
		
		if (null != battleStage)
		{
			battleStage.eventCreatedActor -= OnCreatedActor;
		}
	}
	//==================================================

	//==================================================
	// private function
	//==================================================
	private void OnCreatedActor(Actor _actor)
	{
		// Non-boss actors are ignored. bossAbilityGroup and skillSlotGroup must be assigned, since
		// only the HP bar is null-checked.
		if (_actor.isBossActor)
		{
			InitBossHPBar(_actor);
			
			bossAbilityGroup.Init(_actor);
			skillSlotGroup.Init(_actor);
		}
	}
	
	private void InitBossHPBar(Actor _actor)
	{
		if (null != bossHPBar)
		{
			bossHPBar.Init(_actor);
		}
	}
	
	private void ClearBossHPBar()
	{
		if (null != bossHPBar)
		{
			bossHPBar.Clear();
		}
	}
	//==================================================
}
