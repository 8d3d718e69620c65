using System.Collections.Generic;

using UnityEngine;

public partial class SystemInitializeObject : MonoBehaviour
{
	/// <summary>
	/// Applies the stored options (the language loads the localize table), then loads every data
	/// sheet. A sheet that fails to load restarts the game.
	/// </summary>
	public System.Collections.IEnumerator Process()
	{
		DataStorage.Manager.Init();
		Debug.Log( "[SystemInitialize] options, language " + LocalizeMgr.languageType );
		yield return null;

		string error = null;
		try
		{
			GameDataSheetManager.LoadAll();
		}
		catch ( System.Exception ex )
		{
			error = ex.ToString();
		}

		if ( null != error )
		{
			yield return FailInitializeToRestart( "GameDataSheetManager", error );
		}

		Debug.Log( "[SystemInitialize] data sheets loaded" );
		yield return null;
	}

	/// <summary>
	/// Forces a game restart, logs the error and reports it, then yields forever so initialization
	/// never continues.
	/// </summary>
	private System.Collections.IEnumerator FailInitializeToRestart( string errSingletonName, string errorMsg )
	{
		string error = errorMsg;
		// Fills in a placeholder so the log and report always have some text.
		if ( string.IsNullOrEmpty( error ) )
		{
			error = "empty error message";
		}

		string desc = errSingletonName;
		desc = "(debug)" + error;

		GameMgr.RestartGameForce( desc );

		Debug.LogError( error );

		ExceptionHandler.Instance.SendLog( "Failed reset game. " + error );

		// Never ends, so whoever waits on this coroutine stays suspended.
		while ( true )
		{
			yield return null;
		}
	}
}
