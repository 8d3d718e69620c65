using UnityEngine;

public static class Util
{
	/// <summary>
	/// This logs at Debug.Log's info level, not as a warning or error.
	/// </summary>
	public static void Log(string _msg)
	{
		Debug.Log(_msg);
	}
}
