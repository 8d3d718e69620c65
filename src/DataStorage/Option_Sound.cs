using UnityEngine;

namespace DataStorage
{
	public static partial class Option_Sound
	{
		public const float Default_BGMVolume	= 1.0f;
		public const float Default_EffectVolume	= 1.0f;

		/// <summary>
		/// Loads both volumes. Reset writes the defaults back through the same save methods.
		/// </summary>
		public static void ApplyOption()
		{
			LoadBGMVolume();
			LoadEffectVolume();
		}

		/// <summary>
		/// Stores full volume, 1.0, for both channels.
		/// </summary>
		public static void Reset()
		{
			SaveBGMVolume(Default_BGMVolume);
			SaveEffectVolume(Default_EffectVolume);
		}
	}
}
