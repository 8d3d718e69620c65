/*
 * Eases a motion-blur post effect's blur amount up to a goal derived from intensity, and on Undo
 * back to zero. Execute gets the effect from the current controller and keeps it in _usingEffect.
 * Undo eases that same object, then clears it and stops the current post effect. Both loops end
 * early when IgnoreMotionBlur is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_MotionBlur : PostEffectProcess {
	public float					intensity;

	PostEffect_MotionBlur			_usingEffect;

	public ScreenEffect_MotionBlur() : base( ScreenEffectType.MotionBlur ) {
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		// Taken from the held effect if there is one, so a repeated Execute continues from the
		// current blur instead of jumping to zero.
		float	_start_amount;		GetCurValue( out _start_amount );
		float	_goal_amount;		GetGoalValue( intensity, out _goal_amount );

		ScreenPostEffectController	_controller	= GetCurPostEffectController();
		this._usingEffect	= _controller != null ? _controller.ApplyPostEffect_MotionBlur( _start_amount ) : null;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			if ( IsFlag( ScreenEffectFlag.IgnoreMotionBlur ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			if ( null != this._usingEffect ) {
				this._usingEffect.blurAmount	= ExtendMath.EaseOutCirc( _start_amount, _goal_amount, _factor );
			}

			yield return null;
		}

	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {

		float	_start_amount;		GetCurValue( out _start_amount );
		float	_goal_amount;		GetGoalValue( 0.0f, out _goal_amount );

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			if ( IsFlag( ScreenEffectFlag.IgnoreMotionBlur ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			if ( null != this._usingEffect ) {
				this._usingEffect.blurAmount	= ExtendMath.EaseOutCirc( _start_amount, _goal_amount, _factor );
			}

			yield return null;
		}

		this._usingEffect	= null;
		StopCurPostEffect();
	}

	void GetCurValue( out float _blur_amount ) {

		if ( null != this._usingEffect ) {
			_blur_amount	= this._usingEffect.blurAmount;
		}
		else {
			_blur_amount	= 0.0f;
		}
	}
	/// <summary>
	/// An intensity of 1 gives the top value of 0.92. With a standard lerp, intensity 0.5 gives
	/// 0.46.
	/// </summary>
	void GetGoalValue( float _factor, out float _blur_amount ) {

		_blur_amount	= ExtendMath.Lerp( 0.0f, 0.92f, _factor );
	}

}
