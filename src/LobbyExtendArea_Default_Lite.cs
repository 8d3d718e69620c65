#region Define

using UnityEngine;

#endregion // Define

/// <summary>
/// 로비에서 표시되는 확장 카메라 - 기본
/// </summary>
public class LobbyExtendArea_Default_Lite : LobbyExtendAreaBase
{
	#region Extend UI

	/// <summary>
	/// Gets the type of the extend area.
	/// </summary>
	/// <returns>The extend area type.</returns>
	public override LobbyExtendAreaType GetExtendAreaType()
	{
		// This area needs no setup or teardown and only reports its type.
		return LobbyExtendAreaType.Default_Lite;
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
	}

	#endregion // Extend UI
}
