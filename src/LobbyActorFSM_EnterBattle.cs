/*
 * State for entering battle: the actor root runs forward along the model's facing at the fixed
 * field move speed, and the run animation speed is scaled to match.
 */
using UnityEngine;

public sealed class LobbyActorFSM_EnterBattle : FSMState<LobbyActor>
{
	private static LobbyActorFSM_EnterBattle instance = null;

	private LobbyActorFSM_EnterBattle()
	{
	}

	static LobbyActorFSM_EnterBattle()
	{
		instance = new LobbyActorFSM_EnterBattle();
	}

	public static LobbyActorFSM_EnterBattle Instance
	{
		get { return instance; }
	}

	public override void Enter(LobbyActor owner)
	{
		owner.curState = LobbyActorStateType.EnterBattle;

		// Example: a fixed speed of 6 and a MoveSpeed of 3 play the run animation at 2x.
		float lAniSpeed = GameDB.FixedNextBattleFieldMoveSpeed / owner.actorScript.MoveSpeed;
		owner.PlayAnimation(ANIM_STATE.RUN, lAniSpeed);
	}

	public override void Execute(LobbyActor owner, float _delta_time)
	{
		if (null != owner.modelTransform)
		{
			// 비정상적으로 큰 델타타임값을 보정해준다.
			if (_delta_time > 0.5f)
			{
				_delta_time = 0.5f;
			}

			// With the cap, a single frame moves at most half the fixed speed.
			float lDistance = GameDB.FixedNextBattleFieldMoveSpeed * _delta_time;
			Transform lTransform = owner.actorTransform;
			Vector3 lTargetPos = (lTransform.position + (owner.modelTransform.forward * lDistance));
			lTransform.position = lTargetPos;
		}
	}

	public override void Exit(LobbyActor owner)
	{
	}
}
