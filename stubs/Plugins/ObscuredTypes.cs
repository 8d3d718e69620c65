// Stand-in for the anti-cheat toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): plain values,
// no in-memory encryption; ObscuredPrefs keeps its keys in PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}
	}

	public sealed class ObscuredString
	{
		private readonly string _value;

		private ObscuredString(string value)
		{
			_value = value;
		}

		public static implicit operator ObscuredString(string value)
		{
			return value == null ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString value)
		{
			return ReferenceEquals(value, null) ? null : value._value;
		}

		public override string ToString()
		{
			return _value;
		}
	}
}
