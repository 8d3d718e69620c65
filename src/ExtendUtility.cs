using System;

/// <summary>
/// 문자열 -> enum / int 변환.
/// </summary>
public static class ExtendUtility
{
	public static bool IsDefinedEnum<T>(this string _value) where T : struct
	{
		T result;
		// TryParse also accepts numeric strings, so IsDefined is what rejects a number that names
		// no member.
		return false == string.IsNullOrEmpty(_value) && Enum.TryParse<T>(_value, out result) && Enum.IsDefined(typeof(T), result);
	}

	public static T ParseEnum<T>(this string _value, T _default) where T : struct
	{
		T result;
		if (IsDefinedEnum<T>(_value) && Enum.TryParse<T>(_value, out result))
		{
			return result;
		}
		return _default;
	}

	public static int ParseInt(string _value, int _default)
	{
		int result;
		return int.TryParse(_value, out result) ? result : _default;
	}
}
