/*
 * Eases a grayscale post effect's intensity from its current value to a goal set by the intensity
 * field, and on Undo back to zero. Execute gets the effect object from the current post-effect
 * controller and keeps it in _usingEffect. Undo finishes easing, then clears it and stops the
 * current post effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_Grayscale : PostEffectProcess {
	public float					intensity;

	PostEffect_Grayscale			_usingEffect;

	public ScreenEffect_Grayscale() : base( ScreenEffectType.Grayscale ) {
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		float	_start_intensity;		GetCurValue( out _start_intensity );
		float	_goal_intensity;		GetGoalValue( this.intensity, out _goal_intensity );

		ScreenPostEffectController	_controller	= GetCurPostEffectController();
		this._usingEffect	= (_controller != null) ? _controller.ApplyPostEffect_Grayscale( _start_intensity ) : null;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			// With IgnoreGrayscale set, the loop ends at once and the intensity stays wherever the
			// last frame put it.
			if ( IsFlag( ScreenEffectFlag.IgnoreGrayscale ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			if ( null != this._usingEffect ) {
				// Skipped when no controller was available, but the loop still runs its frames, so
				// the coroutine takes the same time.
				this._usingEffect.intensity	= ExtendMath.EaseOutCirc( _start_intensity, _goal_intensity, _factor );
			}

			yield return null;
		}

	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {

		float	_start_intensity;	GetCurValue( out _start_intensity );
		float	_goal_intensity;	GetGoalValue( 0.0f, out _goal_intensity );

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			if ( IsFlag( ScreenEffectFlag.IgnoreGrayscale ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			if ( null != this._usingEffect ) {
				this._usingEffect.intensity	= ExtendMath.EaseOutCirc( _start_intensity, _goal_intensity, _factor );
			}

			yield return null;
		}

		this._usingEffect	= null;
		StopCurPostEffect();
	}

	void GetCurValue( out float _intensity ) {

		if ( null != this._usingEffect ) {
			_intensity	= this._usingEffect.intensity;
		}
		else {
			_intensity	= 0.0f;
		}
	}
	void GetGoalValue( float _factor, out float _intensity ) {

		_intensity	= ExtendMath.Lerp( 0.0f, 1.0f, _factor );
	}

}
