/*
 * Lobby actor that faces 180 degrees and starts idle. Besides reacting to clicks, it triggers the
 * click action itself after a random idle wait.
 */
using UnityEngine;

public sealed class LobbyActor_Auto_Idle : LobbyActor
{
	private const float MIN_ACTION_TIME = 10.0f;
	private const float MAX_ACTION_TIME = 30.0f;

	private float _elapsedTime = 0f;
	private float _autoActionDelayTime = MIN_ACTION_TIME;

	protected override void InitLobbyActor()
	{
		ReflashActionDelayTime();
	}

	protected override void ClearLobbyActor() { }

	protected override Vector3 GetDefaultAngle()
	{
		return new Vector3(0, 180, 0);
	}

	protected override FSMState<LobbyActor> GetDefaultState() { return LobbyActorFSM_Idle.Instance; }
	protected override void OnClickAction()
	{
		// A real click also restarts the idle timer, so the automatic action waits a full delay
		// afterwards.
		_elapsedTime = 0;

		if (LobbyActorStateType.Click != curState)
			ChangeState(LobbyActorFSM_Click.Instance);
	}

	/// <summary>
	/// Adds up idle time. Once it reaches the delay, it picks a new delay and acts as if clicked.
	/// </summary>
	public override void OnProcessing_Idle(float _delta_time)
	{
		_elapsedTime += _delta_time;
		if (_elapsedTime >= _autoActionDelayTime)
		{
			_elapsedTime = 0f;
			ReflashActionDelayTime();
			OnClickAction();
		}
	}

	private void ReflashActionDelayTime()
	{
		// The new wait is a random float between 10 and 30.
		_autoActionDelayTime = Random.Range(MIN_ACTION_TIME, MAX_ACTION_TIME);
	}
}
