/*
 * Drives a fade-to-colour post effect from the current post-effect controller, easing its
 * intensity up to a goal and on Undo back to zero. Execute creates the effect and keeps it in
 * _usingEffect. Undo eases that same object down, clears it and stops the controller's current
 * effect, so Undo relies on Execute having run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_Fade : PostEffectProcess {
	public Color					fadeColor;
	public float					intensity;

	PostEffect_Fade					_usingEffect;

	public ScreenEffect_Fade() : base( ScreenEffectType.Fade ) {
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		// Read before a new effect is applied, so a repeated Execute starts from the previous
		// effect's intensity instead of zero.
		float	_start_intensity;		GetCurValue( out _start_intensity );
		float	_goal_intensity;		GetGoalValue( this.intensity, out _goal_intensity );

		ScreenPostEffectController	_controller	= GetCurPostEffectController();
		this._usingEffect	= _controller != null ? _controller.ApplyPostEffect_Fade( _start_intensity, new Color() ) : null;
		if ( null != this._usingEffect ) {
			this._usingEffect.fadeColor	= this.fadeColor;
		}

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {
			// Unscaled time keeps the fade at real-time speed even while Time.timeScale is slowed.
			// The loop lasts about 1 / _trans_speed seconds, for example 0.5 s at speed 2.
			_factor += Time.unscaledDeltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			if ( null != this._usingEffect ) {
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
			_factor += Time.unscaledDeltaTime * _trans_speed;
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
