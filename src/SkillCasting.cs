/*
 * Tracks a skill's casting delay and reports progress through three UI callbacks supplied at
 * construction. ActiveCastingBar starts the timer, UpdateCastingBar accumulates frame time and
 * pushes a 0..1 fill ratio, IsFillCastingTime tells when the delay is over, and DeactiveCastingBar
 * or Init stop it.
 */
using System;
using UnityEngine;

/// <summary> 스킬 캐스팅(지연) 시간에 대한 처리자 </summary>
public class SkillCasting
{
	private ActorHPBar _hpBarUI;
	private float _castinigTime = 0.0f;
	private float _elapseCastinigTime = 0.0f;

	private bool _isActiveCastingBar = false;

	private System.Action<float> _funcActiveUI = null;
	private System.Action _funcDeactiveUI = null;
	private System.Action<float> _funcUpdateUI = null;

	public SkillCasting(ActorHPBar hpBarUI, System.Action<float> funcActiveUI, System.Action funcDeactiveUI, System.Action<float> funcUpdateUI)
	{
		_hpBarUI = hpBarUI;
		_funcActiveUI = funcActiveUI;
		_funcDeactiveUI = funcDeactiveUI;
		_funcUpdateUI = funcUpdateUI;
	}

	public bool isActiveCastingBar
	{
		get { return _isActiveCastingBar;}
	}

	public void Init()
	{
		_isActiveCastingBar = false;
		_castinigTime = 0.0f;
		_elapseCastinigTime = 0.0f;
		// Unlike DeactiveCastingBar, this hides the UI even when no bar was active.
		_funcDeactiveUI();
	}

	public void ActiveCastingBar(float fDelayTime)
	{
		// A second activation while casting is ignored and does not restart the timer.
		if (_isActiveCastingBar) { return; }

		_isActiveCastingBar = true;
		_castinigTime = fDelayTime;
		_elapseCastinigTime = 0.0f;
		_funcActiveUI(fDelayTime);
	}

	public void DeactiveCastingBar()
	{
		if (false == _isActiveCastingBar) { return; }

		_isActiveCastingBar = false;
		_castinigTime = 0.0f;
		_elapseCastinigTime = 0.0f;
		_funcDeactiveUI();
	}

	public void UpdateCastingBar(float fDeltaTime)
	{
		_elapseCastinigTime += fDeltaTime;

		// Progress is elapsed time over total delay: 0.5 s into a 2 s cast gives 0.25. This method
		// does not check whether the bar is active.
		float fRatio = ExtendMath.Clamp(ExtendMath.Clamp01(_elapseCastinigTime / _castinigTime), 0.0f, 1.0f);
		_funcUpdateUI(fRatio);
	}

	public bool IsFillCastingTime()
	{
		return (_elapseCastinigTime >= _castinigTime) ? true : false;
	}
}
