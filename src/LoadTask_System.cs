/*
 * Runs system initialization as a load task. It creates a game object, attaches
 * SystemInitializeObject, waits on its Process coroutine, then marks the task done.
 */
using UnityEngine;

public sealed class LoadTask_System : LoadTask
{
	public LoadTask_System() : base( LoadTaskType.System )
	{
	}

	public override System.Collections.IEnumerator OnProcess()
	{
		GameObject initGO = new GameObject( "initialize_game_object" );

		SystemInitializeObject initObject = initGO.AddComponent<SystemInitializeObject>();

		yield return initObject.Process();

		OnTaskDone();
	}

	public override void Destory()
	{			
	}
}
