using System.Collections;

/// <summary>
/// 서브 윈도우 전환 : 열린 동안 이어지는 과정
/// </summary>
public static class SubWindowTransition
{
	/// <summary>
	/// Runs while the window stays open and ends once it is closed (inactive).
	/// </summary>
	public static IEnumerator IE_WaitingForWindowClosed(SubWindow _window)
	{
		while (null != _window && _window.gameObject.activeSelf)
		{
			yield return null;
		}
	}
}
