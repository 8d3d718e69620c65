/*
 * Keeps the background-music and effect volumes in static fields backed by PlayerPrefs floats.
 * ApplyOption loads both with 1.0 as the fallback, Reset saves 1.0 for both, and each Save updates
 * its field together with the stored value.
 */
using UnityEngine;

namespace DataStorage
{
	public static partial class Option_Sound
	{
		public const float Default_BGMVolume	= 1.0f;
		public const float Default_EffectVolume	= 1.0f;

		/// <summary>
		/// These start at the defaults and are overwritten by ApplyOption or by any Save.
		/// </summary>
		public static float useBGMVolume		= Default_BGMVolume;
		public static float useEffectVolume		= Default_EffectVolume;

		public static void ApplyOption()
		{
			LoadBGMVolume();
			LoadEffectVolume();
		}

		public static void Reset()
		{
			SaveBGMVolume(Default_BGMVolume);
			SaveEffectVolume(Default_EffectVolume);
		}

		/// <summary>
		/// Volumes run from 0 (mute) to 1 (full), as the option sliders give them.
		/// </summary>
		public static void SaveBGMVolume(float _volume)
		{
			PlayerPrefs.SetFloat("option_bgmVolume", _volume);
			useBGMVolume = _volume;
		}
		public static float LoadBGMVolume()
		{
			useBGMVolume = PlayerPrefs.GetFloat("option_bgmVolume", Default_BGMVolume);
			return useBGMVolume;
		}

		public static void SaveEffectVolume(float _volume)
		{
			PlayerPrefs.SetFloat("option_effectVolume", _volume);
			useEffectVolume = _volume;
		}
		public static float LoadEffectVolume()
		{
			useEffectVolume = PlayerPrefs.GetFloat("option_effectVolume", Default_EffectVolume);
			return useEffectVolume;
		}
	}
}
