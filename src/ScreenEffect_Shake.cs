/*
 * Shakes the main camera around the shared _movingCameraPos with a random x/y offset that shrinks
 * over the effect, and on Undo eases the camera back to that position. Centring on the shared
 * position lets the shake ride on top of a Move or LookAtTarget in progress.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_Shake : ScreenEffectProcess {
	public float					shakePower;

	public ScreenEffect_Shake()
		: base( ScreenEffectType.Shake ) {
	}

	protected override void ApplyDefault() {

		if ( null != Camera.main ) {
			Camera.main.transform.position	= ScreenEffectProcess._movingCameraPos;
		}
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		Transform	_camera_transform	= Camera.main.transform;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {
			_factor = Mathf.Clamp01( _factor + Time.deltaTime * _trans_speed );

			float	_t				= ExtendMath.EaseOutCirc( 0.0f, 1.0f, 1.0f - _factor );
			Vector2	_rand_vector	= UnityEngine.Random.insideUnitCircle * this.shakePower * _t;
			// Only x and y get an offset, so the camera's depth stays at the shared position's z.
			Vector3	_rand_pos		= ScreenEffectProcess._movingCameraPos + new Vector3( _rand_vector.x, _rand_vector.y, 0.0f );

			_camera_transform.position	= _rand_pos;

			yield return null;
		}
	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {
		
		Transform	_camera_transform	= Camera.main.transform;

		Vector3	_shake_start_pos	= _camera_transform.position;
		// Read once at the start, so Undo does not follow later changes to the shared position.
		Vector3	_shake_goal_pos		= ScreenEffectProcess._movingCameraPos;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {
			_factor = Mathf.Clamp01( _factor + Time.deltaTime * _trans_speed );

			float	_t	= ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );

			_camera_transform.position	= Vector3.Lerp( _shake_start_pos, _shake_goal_pos, _t );

			yield return null;
		}
	}

}
