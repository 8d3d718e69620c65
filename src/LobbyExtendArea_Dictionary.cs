#region Define

using System.Collections.Generic;
using UnityEngine;

#endregion // Define

/// <summary>
/// 로비에서 표시되는 확장 카메라 - 도감
/// </summary>
public class LobbyExtendArea_Dictionary : LobbyExtendAreaBase
{
	#region Inspector

	/// <summary>
	/// Holds the single character shown in the collection view; every call below is skipped when
	/// this is unassigned.
	/// </summary>
	public		LobbyActor_Normal		lobbyActor;

	#endregion // Inspector

	#region Extend UI

	/// <summary>
	/// Gets the type of the extend area.
	/// </summary>
	/// <returns>The extend area type.</returns>
	public override LobbyExtendAreaType GetExtendAreaType()
	{
		return LobbyExtendAreaType.Dictionary;
	}

	/// <summary>
	/// 이 영역은 씬에 놓인 오브젝트만 쓰고 따로 읽는 환경이 없다.
	/// </summary>
	protected override void LoadEnvironment(out GameObject _env_instance)
	{
		_env_instance = null;
	}

	/// <summary>
	/// Init instance.
	/// </summary>
	protected override void InitInstance()
	{
	}

	/// <summary>
	/// Clears the instance.
	/// </summary>
	protected override void ClearInstance()
	{
		// Clearing the area also unloads the displayed actor, so it never stays loaded after the
		// area closes.
		UnloadActor();
	}

	/// <summary>
	/// Sets the actor.
	/// </summary>
	/// <param name="_actor_script">Actor script.</param>
	public void LoadActor(GDS_ClientDefine.GDS_Actor _actor_script)
	{
		if (null != lobbyActor)
		{
			lobbyActor.Init(_actor_script);
		}
	}

	/// <summary>
	/// Unloads the actor.
	/// </summary>
	public void UnloadActor()
	{
		if (null != lobbyActor)
		{
			lobbyActor.Clear();
		}
	}

	#endregion // Extend UI
}
