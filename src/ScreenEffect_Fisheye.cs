/*
 * Eases a fisheye post effect's horizontal and vertical strengths from their current values to
 * goals, and on Undo back to zero. Execute requests the effect from the current controller and
 * keeps it in _usingEffect. Undo reuses that object, then clears it and stops the current post
 * effect. Both loops stop early when IgnoreFisheye is set, leaving the strengths part-way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_Fisheye : PostEffectProcess {
	public float					intensityX;
	public float					intensityY;

	PostEffect_Fisheye				_usingEffect;

	public ScreenEffect_Fisheye() : base( ScreenEffectType.Fisheye ) {
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		// Starts from the live effect's strengths if one is held, otherwise from zero.
		float	_start_x;		float	_start_y;	GetCurValue( out _start_x, out _start_y );
		float	_goal_x;		GetGoalStrengthX( this.intensityX, out _goal_x );
		float	_goal_y;		GetGoalStrengthY( this.intensityY, out _goal_y );

		ScreenPostEffectController	_controller	= GetCurPostEffectController();
		this._usingEffect	= _controller != null ? _controller.ApplyPostEffect_Fisheye( _start_x, _start_y ) : null;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			if ( IsFlag( ScreenEffectFlag.IgnoreFisheye ) == true )
				break;

			// This uses scaled time, so when Time.timeScale drops, as SpecialSkillCasting makes
			// it, the distortion ramps more slowly.
			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			if ( null != this._usingEffect ) {
				this._usingEffect.strengthX	= ExtendMath.EaseOutCirc( _start_x, _goal_x, _factor );
				this._usingEffect.strengthY	= ExtendMath.EaseOutCirc( _start_y, _goal_y, _factor );
			}

			yield return null;
		}
	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {

		float	_start_x;		float	_start_y;	GetCurValue( out _start_x, out _start_y );
		float	_goal_x;		GetGoalStrengthX( 0.0f, out _goal_x );
		float	_goal_y;		GetGoalStrengthY( 0.0f, out _goal_y );

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			if ( IsFlag( ScreenEffectFlag.IgnoreFisheye ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			if ( null != this._usingEffect ) {
				this._usingEffect.strengthX	= ExtendMath.EaseOutCirc( _start_x, _goal_x, _factor );
				this._usingEffect.strengthY	= ExtendMath.EaseOutCirc( _start_y, _goal_y, _factor );
			}

			yield return null;
		}

		// Cleared before stopping, so a later GetCurValue starts from zero.
		this._usingEffect	= null;
		StopCurPostEffect();
	}

	void GetCurValue( out float _strength_x, out float _strength_y ) {

		if ( null != this._usingEffect ) {
			_strength_x	= this._usingEffect.strengthX;
			_strength_y	= this._usingEffect.strengthY;
		}
		else {
			_strength_x	= 0.0f;
			_strength_y	= 0.0f;
		}
	}
	/// <summary>
	/// Maps the 0..1 intensity onto a 0..1.5 strength range. With a standard lerp, intensityX = 0.5
	/// gives 0.75 and intensityX = 1 gives 1.5.
	/// </summary>
	void GetGoalStrengthX( float _factor, out float _strength_x ) {

		_strength_x	= ExtendMath.Lerp( 0.0f, 1.5f, _factor );
	}
	void GetGoalStrengthY( float _factor, out float _strength_y ) {

		_strength_y	= ExtendMath.Lerp( 0.0f, 1.5f, _factor );
	}

}
