/*
 * Fades the scene's global ambient light intensity toward the configured value, and on Undo back
 * to the stored default, one step per frame. Execute and Undo each read the current intensity as
 * their start, so reversing mid-fade continues smoothly from wherever the light is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_DarkChange : ScreenEffectProcess {
	public float			ambientIntensity;

	public ScreenEffect_DarkChange()
		: base( ScreenEffectType.DarkChange ) {
	}

	protected override void ApplyDefault() {

		RenderSettings.ambientIntensity	= ScreenEffectProcess._defaultAmbientValue.ambientIntensity;
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		float	_start_intensity	= RenderSettings.ambientIntensity;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			// Ends early when IgnoreDarkChange is set, leaving the ambient at its partial value.
			// SpecialSkillCasting lists that flag among its ignore flags.
			if ( IsFlag( ScreenEffectFlag.IgnoreDarkChange ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			RenderSettings.ambientIntensity = ExtendMath.Lerp( _start_intensity, this.ambientIntensity, _factor );

			yield return null;
		}
	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {

		float	_start_intensity	= RenderSettings.ambientIntensity;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			if ( IsFlag( ScreenEffectFlag.IgnoreDarkChange ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			RenderSettings.ambientIntensity = ExtendMath.Lerp( _start_intensity, ScreenEffectProcess._defaultAmbientValue.ambientIntensity, _factor );

			yield return null;
		}

	}

}
