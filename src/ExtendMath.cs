using System;
using UnityEngine;

/// <summary>
/// 수치 보간, 범위 제한, 이징 곡선 모음 (Clamp01, GetRatio 는 값에 바로 붙여 쓸 수도 있다)
/// </summary>
public static class ExtendMath
{
	/// <summary>
	/// With _min above _max, values below _min give _min and all others give _max. Clamp(5, 10, 0)
	/// is 10, and Clamp(15, 10, 0) is 0.
	/// </summary>
	public static float Clamp(float _value, float _min, float _max)
	{
		return _value < _min ? _min : (_value > _max ? _max : _value);
	}

	public static int Clamp(int _value, int _min, int _max)
	{
		return _value < _min ? _min : (_value > _max ? _max : _value);
	}

	public static float Clamp01(this float _value)
	{
		return Clamp(_value, 0.0f, 1.0f);
	}

	public static int Max(int _a, int _b)
	{
		return _a > _b ? _a : _b;
	}

	// 보간값은 제한하지 않는다 : 이징 곡선이 0 ~ 1 을 넘을 때 그대로 넘어간다
	public static float Lerp(float _start, float _end, float _factor)
	{
		return _start + (_end - _start) * _factor;
	}

	public static int Lerp(int _start, int _end, float _factor)
	{
		// The cast truncates toward zero. Lerp(0, 3, 0.5f) is 1 and Lerp(0, -3, 0.5f) is -1.
		return (int)(_start + (_end - _start) * _factor);
	}

	public static Vector2 Lerp(Vector2 _start, Vector2 _end, float _factor)
	{
		return new Vector2(Lerp(_start.x, _end.x, _factor), Lerp(_start.y, _end.y, _factor));
	}

	public static Vector3 Lerp(Vector3 _start, Vector3 _end, float _factor)
	{
		return new Vector3(Lerp(_start.x, _end.x, _factor), Lerp(_start.y, _end.y, _factor), Lerp(_start.z, _end.z, _factor));
	}

	// _min ~ _max 사이에서 _value 의 비율 (0 ~ 1). 범위가 없으면 가득 찬 것으로 본다
	public static float GetRatio(this float _value, float _min, float _max)
	{
		if (_max <= _min)
		{
			return 1.0f;
		}
		return Clamp01((_value - _min) / (_max - _min));
	}

	public static float GetRatio(this int _value, int _min, int _max)
	{
		return GetRatio((float)_value, _min, _max);
	}

	// _value 가 _a 와 _b 사이(양 끝 포함)에 있는지. _a, _b 의 순서는 상관없다
	public static bool IsBetween(float _value, float _a, float _b)
	{
		return Math.Min(_a, _b) <= _value && _value <= Math.Max(_a, _b);
	}

	// (_value - _minus) 를 _min ~ _max 로 제한
	public static int MinusClamp(int _value, int _minus, int _min, int _max)
	{
		// MinusClamp(3, 5, 0, 10) is 0, since 3 - 5 is below the floor.
		return Clamp(_value - _minus, _min, _max);
	}

	// _max 에 대한 _value 의 비율 (0 ~ 1)
	public static float PercentClamp(float _max, float _value)
	{
		// A non-positive _max gives 0 instead of dividing. PercentClamp(200, 50) is 0.25.
		if (_max <= 0.0f)
		{
			return 0.0f;
		}
		return Clamp01(_value / _max);
	}

	#region Easing
	/// <summary>
	/// _value is expected in 0 to 1. Past magnitude 1 the square root is of a negative number and
	/// the result is NaN.
	/// </summary>
	public static float EaseInCirc(float _start, float _end, float _value)
	{
		_end -= _start;
		return -_end * ((float)Math.Sqrt(1.0f - _value * _value) - 1.0f) + _start;
	}

	public static float EaseOutCirc(float _start, float _end, float _value)
	{
		_value--;
		_end -= _start;
		return _end * (float)Math.Sqrt(1.0f - _value * _value) + _start;
	}

	public static float EaseOutQuart(float _start, float _end, float _value)
	{
		_value--;
		_end -= _start;
		return -_end * (_value * _value * _value * _value - 1.0f) + _start;
	}

	public static float EaseInBack(float _start, float _end, float _value)
	{
		const float s = 1.70158f;
		_end -= _start;
		return _end * _value * _value * ((s + 1.0f) * _value - s) + _start;
	}

	public static float EaseOutBack(float _start, float _end, float _value)
	{
		const float s = 1.70158f;
		_end -= _start;
		_value = _value - 1.0f;
		return _end * (_value * _value * ((s + 1.0f) * _value + s) + 1.0f) + _start;
	}

	public static float EaseOutBounce(float _start, float _end, float _value)
	{
		_end -= _start;
		// 2.75 squared is 7.5625, so each piece reaches _end at its breakpoint. The first, at
		// 1/2.75, gives exactly 1.
		if (_value < (1.0f / 2.75f))
		{
			return _end * (7.5625f * _value * _value) + _start;
		}
		else if (_value < (2.0f / 2.75f))
		{
			_value -= (1.5f / 2.75f);
			return _end * (7.5625f * _value * _value + 0.75f) + _start;
		}
		else if (_value < (2.5f / 2.75f))
		{
			_value -= (2.25f / 2.75f);
			return _end * (7.5625f * _value * _value + 0.9375f) + _start;
		}
		_value -= (2.625f / 2.75f);
		return _end * (7.5625f * _value * _value + 0.984375f) + _start;
	}

	public static float EaseInBounce(float _start, float _end, float _value)
	{
		_end -= _start;
		return _end - EaseOutBounce(0.0f, _end, 1.0f - _value) + _start;
	}

	// 각도 보간 : 0 ~ 360 을 넘어가는 쪽이 가까우면 그쪽으로 돈다
	public static float clerp(float _start, float _end, float _value)
	{
		const float min = 0.0f;
		const float max = 360.0f;
		const float half = (max - min) * 0.5f;
		float diff;
		// From 350 to 10 it goes forward through 360. At _value 0.5 it gives 360, which is not
		// wrapped back to 0.
		if ((_end - _start) < -half)
		{
			diff = ((max - _start) + _end) * _value;
			return _start + diff;
		}
		else if ((_end - _start) > half)
		{
			diff = -((max - _end) + _start) * _value;
			return _start + diff;
		}
		return _start + (_end - _start) * _value;
	}

	// 목표를 지나쳤다가 흔들리며 멈추는 곡선
	public static float spring(float _start, float _end, float _value)
	{
		// Unlike the other curves, _value is clamped here. At 1 the formula gives exactly _end.
		_value = Clamp01(_value);
		_value = ((float)Math.Sin(_value * Math.PI * (0.2f + 2.5f * _value * _value * _value)) * (float)Math.Pow(1.0f - _value, 2.2f) + _value) * (1.0f + (1.2f * (1.0f - _value)));
		return _start + (_end - _start) * _value;
	}
	#endregion
}
