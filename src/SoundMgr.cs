using UnityEngine;

/// <summary>
/// 사운드 관리 : 재생 중인 UI 사운드를 멈춘다
/// </summary>
public static class SoundMgr
{
	/// <summary>
	/// Every sound object playing is switched off; its OnDisable drops the clip and the playing
	/// state.
	/// </summary>
	public static void StopUISound()
	{
		foreach (SoundObj sound in Object.FindObjectsOfType<SoundObj>())
		{
			sound.gameObject.SetActive(false);
		}
	}
}
