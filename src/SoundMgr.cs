using System.Collections.Generic;
using UnityEngine;
using DefineSound.UI;

/// <summary>
/// 사운드 관리 : UI 사운드를 재생하고, 재생 중인 UI 사운드를 멈춘다
/// </summary>
public static class SoundMgr
{
	private static readonly List<SoundObj> _soundPool = new List<SoundObj>();

	/// <summary>
	/// Plays the UI clip of the sound type (from the SoundUI bundle) at the effect volume, on a sound
	/// object that is not playing; a new one is made when all are busy.
	/// </summary>
	public static void PlayUISound(UISoundType _type)
	{
		string name = UISound.GetName(_type);
		if (string.IsNullOrEmpty(name))
			return;

		SoundObj sound = _soundPool.Find(s => null != s && false == s.gameObject.activeSelf);
		if (null == sound)
		{
			GameObject go = new GameObject("SoundObj");
			Object.DontDestroyOnLoad(go);
			sound = go.AddComponent<SoundObj>();
			sound.soundTarget = go.AddComponent<AudioSource>();
			_soundPool.Add(sound);
		}

		sound.gameObject.SetActive(true);
		sound.SoundName = name;
		sound.volume = DataStorage.Option_Sound.useEffectVolume;
		sound.Play(AssetBundleManager.Load(AssetBundlePath.SOUND_UI + "/" + name, typeof(AudioClip)).asset as AudioClip);
	}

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
