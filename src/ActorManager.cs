using UnityEngine;

/// <summary>
/// 전투 캐릭터 생성, 해제.
/// </summary>
public static class ActorManager
{
	/// <summary>
	/// 캐릭터 오브젝트를 만들어 전투 스테이지에 배치합니다.
	/// 아군은 진영 뒤에서 걸어 들어오고, 적군은 제자리에서 등장합니다. 이어하기로 생성되면 바로 대기 상태입니다.
	/// </summary>
	public static Actor CreateActor(ActorType _actor_type, BattleActorData _data, int _unique_id, Transform _parent, BattleStage _battle_stage, bool _is_continue)
	{
		GameObject actorObject = new GameObject("actor_" + _unique_id + "_" + _data.actorID);
		actorObject.transform.SetParent(_parent);

		FSMState<Actor> defaultState;
		if (_is_continue)
			defaultState = ActorFSM_Idle.Instance;
		else if (ActorType.Player == _actor_type)
			defaultState = ActorFSM_Spawn_EnterBattle.Instance;
		else
			defaultState = ActorFSM_Spawn.Instance;

		Actor actor = actorObject.AddComponent<Actor>();
		actor.Init(_battle_stage, _actor_type, _data, defaultState);
		return actor;
	}

	/// <summary>
	/// 캐릭터 정보를 해제하고 오브젝트를 제거합니다.
	/// </summary>
	public static void ReleaseActor(Actor _actor)
	{
		_actor.Release();
		Object.Destroy(_actor.gameObject);
	}
}
