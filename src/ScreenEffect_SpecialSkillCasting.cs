/*
 * Dims the ambient light and slows global time together, and on Undo restores the stored ambient
 * default and a time scale of 1. Time.deltaTime shrinks with Time.timeScale, so this effect's own
 * ramp slows as the time scale drops. Every other effect here that uses scaled time slows too;
 * Fade and ObjectShake use unscaled time and do not.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_SpecialSkillCasting : ScreenEffectProcess {
	public float					ambientIntensity;

	float							_timeScale	= 0.1f;

	public ScreenEffect_SpecialSkillCasting()
		: base( ScreenEffectType.SpecialSkillCasting ) {
	}

	public float timeScale {
		get			{ return this._timeScale; }
		// Clamped to the range 0.1..10, so setting 0.05 stores 0.1 and setting 0 can never freeze
		// time.
		set			{ this._timeScale = ExtendMath.Clamp( value, 0.1f, 10.0f ); }
	}

	public override ScreenEffectFlag GetCurIgnoreFlag() {

		return ScreenEffectFlag.IgnoreCameraMove |
			   ScreenEffectFlag.IgnoreCameraZoom |
			   ScreenEffectFlag.IgnoreCameraShake |
			   ScreenEffectFlag.IgnoreDarkChange |
			   ScreenEffectFlag.IgnoreSpeedChange;
	}

	protected override void ApplyDefault() {

		RenderSettings.ambientIntensity	= ScreenEffectProcess._defaultAmbientValue.ambientIntensity;
		Time.timeScale					= 1.0f;
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		float	_original_intensity		= RenderSettings.ambientIntensity;
		float	_original_timescale		= Time.timeScale;
		float	_factor					= 0.0f;
		while ( _factor < 1.0f ) {

			if ( IsFlag( ScreenEffectFlag.IgnoreDarkChange ) == true ) {
				RenderSettings.ambientIntensity	= 0.0f;
			}

			RenderSettings.ambientIntensity	= ExtendMath.Lerp( _original_intensity, this.ambientIntensity, _factor );
			Time.timeScale					= ExtendMath.Lerp( _original_timescale, this.timeScale, _factor );

			// Incremented after the lerp and never clamped, so the first frame writes the starting
			// values unchanged.
			_factor += Time.deltaTime * _trans_speed;
			yield return null;
		}
	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {

		float	_original_intensity		= RenderSettings.ambientIntensity;
		float	_original_timescale		= Time.timeScale;
		float	_factor					= 0.0f;

		while ( _factor < 1.0f ) {

			RenderSettings.ambientIntensity	= ExtendMath.Lerp( _original_intensity, ScreenEffectProcess._defaultAmbientValue.ambientIntensity, _factor );
			Time.timeScale					= ExtendMath.Lerp( _original_timescale, 1.0f, _factor );

			_factor += Time.deltaTime * _trans_speed;
			yield return null;
		}

		// The loop's last lerp uses a factor below 1, so these lines put both values exactly on
		// their defaults.
		RenderSettings.ambientIntensity	= ScreenEffectProcess._defaultAmbientValue.ambientIntensity;
		Time.timeScale					= 1.0f;
	}

}
