/*
 * Jitters a UI RectTransform around a rest position with a random offset, then on Undo eases it
 * back to that rest position. ApplyDefault must run before Execute because it captures the rest
 * position. Otherwise the rest position stays at the zero vector.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_ObjectShake : ScreenEffectProcess {
	public RectTransform	ShakeTransform;
	public float			shakePower;

	Vector2					_shakeTransformPos;

	RectTransform			_rectTransform;

	public ScreenEffect_ObjectShake() : base( ScreenEffectType.ObjectShake ) {
	}

	protected override void ApplyDefault() {

		if ( null != this.ShakeTransform ) {
			this._shakeTransformPos	= this.ShakeTransform.anchoredPosition;
		}
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {
			// Unscaled time keeps the shake at real-time speed while Time.timeScale is slowed.
			_factor = Mathf.Clamp01( _factor + Time.unscaledDeltaTime * _trans_speed );

			float	_t				= ExtendMath.EaseOutCirc( 0.0f, 1.0f, 1.0f - _factor );
			// The offset lies within a circle of radius shakePower times _t. _t is fed 1 - factor,
			// so it moves toward the zero end as the shake finishes.
			Vector2	_rand_vector	= UnityEngine.Random.insideUnitCircle * this.shakePower * _t;
			
			this.ShakeTransform.anchoredPosition	= this._shakeTransformPos + _rand_vector;

			yield return null;
		}
	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {

		Vector2	_shake_start_piv	= this.ShakeTransform.anchoredPosition;
		Vector2	_shake_goal_piv		= this._shakeTransformPos;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {
			_factor = Mathf.Clamp01( _factor + Time.unscaledDeltaTime * _trans_speed );

			float	_t	= ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );

			this.ShakeTransform.anchoredPosition	= Vector2.Lerp( _shake_start_piv, _shake_goal_piv, _t );

			yield return null;
		}
	}

}
