/*
 * Wraps a Unity Animator so callers drive states and parameters by enum index instead of by name.
 * Init stores the animator and turns the names of each given enum type into Animator name hashes,
 * kept in arrays by position. Play, SetTrigger, SetFloat and the other calls look up a hash by the
 * integer they receive and pass it to the animator. While no animator is set, every public call
 * does nothing or returns 0, 0f or false.
 */
using System;
using UnityEngine;

public class AnimatorControl
{
	Animator _animTarget;
	Type _aniStateEnumType;
	/// <summary>
	/// Position i holds the hash of the i-th name from Enum.GetNames, so an index matches its enum
	/// member only when the enum's values run 0, 1, 2 without gaps.
	/// </summary>
	int[] _aniStateHash;

	Type _paramEnumType;
	int[] _aniParamHash;

	public AnimatorControl() { }


	/// <summary>
	/// Both enum types are optional; a null one leaves its table empty, so lookups of that kind
	/// give hash 0. Calling Init again replaces earlier tables because each setter clears first.
	/// </summary>
	public void Init(Animator _anim, Type _ani_enum=null, Type _param_enum=null)
	{
		_animTarget = _anim;
		if(null != _animTarget)
		{
			SetAniStateEnum(_ani_enum);
			SetParamEnum(_param_enum);

		}
		else
		{
			if (Debug.isDebugBuild) Debug.LogError("invalid animator");
			Clear();
		}
	}


	public void Clear()
	{
		ClearAniState();
		ClearParam();

		_animTarget = null;
	}


	public void Play(int _ani_enum_value)
	{
		if (null != _animTarget)
		{
			int state_hash = GetAniStateHash(_ani_enum_value);
			_animTarget.Play(state_hash);
		}
	}


	/// <summary>
	/// CrossFade blends from the current state instead of switching at once; Unity reads this
	/// duration as a fraction of the state's length.
	/// </summary>
	public void Play(int _ani_enum_value, float _duration)
	{
		if (null != _animTarget)
		{
			int state_hash = GetAniStateHash(_ani_enum_value);
			_animTarget.CrossFade(state_hash, _duration);
		}
	}


	public void PlayInFixedTime(int _ani_enum_value)
	{
		if (null != _animTarget)
		{
			int state_hash = GetAniStateHash(_ani_enum_value);
			_animTarget.PlayInFixedTime(state_hash);
		}
	}


	public void StopPlayback()
	{
		if (null != _animTarget)
		{
			_animTarget.StopPlayback();
		}
	}


	void SetAniStateEnum(Type _ani_enum)
	{
		ClearAniState();
		if (null != _ani_enum)
		{
			_aniStateEnumType = _ani_enum;
			var state_names = Enum.GetNames(_aniStateEnumType);
			int state_length = state_names.Length;

			if (state_length > 0)
			{
				_aniStateHash = new int[state_length];
				for (int i = 0; i < state_length; ++i)
				{
					// Example: for enum { Idle, Run } the table becomes [hash("Idle"),
					// hash("Run")], and Play(1) plays the state named "Run".
					_aniStateHash[i] = Animator.StringToHash(state_names[i]);
				}
			}
		}
	}


	void ClearAniState()
	{
		_aniStateEnumType = null;
		_aniStateHash = null;
	}


	int GetAniStateHash(int _index)
	{
		if(IsValidAniState(_index))
			return _aniStateHash[_index];

		// An unset table or an index out of range falls back to 0, which callers still pass to the
		// animator rather than skipping the call.
		return 0;
	}


	bool IsValidAniState(int _index)
	{
		if (null != _aniStateHash
			&& 0 <= _index && _index < _aniStateHash.Length)
		{
			return true;
		}

		return false;
	}


	// Param Control

	public void SetTrigger(int _param_enum_value)
	{
		if (null != _animTarget)
		{
			// Parameters use their own table built from the parameter enum, so state and parameter
			// indices are independent.
			int param_hash = GetParamHash(_param_enum_value);
			_animTarget.SetTrigger(param_hash);
		}
	}


	public void ResetTrigger(int _param_enum_value)
	{
		if (null != _animTarget)
		{
			int param_hash = GetParamHash(_param_enum_value);
			_animTarget.ResetTrigger(param_hash);
		}
	}


	public void SetInteger(int _param_enum_value, int _value)
	{
		if (null != _animTarget)
		{
			int param_hash = GetParamHash(_param_enum_value);
			_animTarget.SetInteger(param_hash, _value);
		}
	}


	public int GetInteger(int _param_enum_value)
	{
		if (null != _animTarget)
		{
			int param_hash = GetParamHash(_param_enum_value);
			return _animTarget.GetInteger(param_hash);
		}

		return 0;
	}


	public void SetFloat(int _param_enum_value, float _value)
	{
		if (null != _animTarget)
		{
			int param_hash = GetParamHash(_param_enum_value);
			_animTarget.SetFloat(param_hash, _value);
		}
	}


	public float GetFloat(int _param_enum_value)
	{
		if (null != _animTarget)
		{
			int param_hash = GetParamHash(_param_enum_value);
			return _animTarget.GetFloat(param_hash);
		}

		return 0f;
	}


	public void SetBool(int _param_enum_value, bool _value)
	{
		if (null != _animTarget)
		{
			int param_hash = GetParamHash(_param_enum_value);
			_animTarget.SetBool(param_hash, _value);
		}
	}


	public bool GetBool(int _param_enum_value)
	{
		if (null != _animTarget)
		{
			int param_hash = GetParamHash(_param_enum_value);
			return _animTarget.GetBool(param_hash);
		}

		return false;
	}


	// param

	void SetParamEnum(Type _param_enum)
	{
		ClearParam();
		if (null != _param_enum)
		{
			_paramEnumType = _param_enum;
			var param_names = Enum.GetNames(_param_enum);
			int param_length = param_names.Length;

			if (param_length > 0)
			{
				_aniParamHash = new int[param_length];
				for (int i = 0; i < param_length; ++i)
				{
					_aniParamHash[i] = Animator.StringToHash(param_names[i]);
				}
			}
		}
	}


	void ClearParam()
	{
		_paramEnumType = null;
		_aniParamHash = null;
	}


	int GetParamHash(int _index)
	{
		if (IsValidParam(_index))
			return _aniParamHash[_index];

		return 0;
	}


	bool IsValidParam(int _index)
	{
		if (null != _aniParamHash 
			&& 0 <= _index && _index < _aniParamHash.Length)
		{
			return true;
		}

		return false;
	}
}
