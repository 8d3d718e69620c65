/*
 * Slides the main camera from its current position to goalPos, and on Undo back to the stored
 * default position. Each step also writes the shared static _movingCameraPos, which Shake uses as
 * its centre, so a shake during a move follows the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_Move : ScreenEffectProcess {
	public Vector3					goalPos;

	public ScreenEffect_Move()
		: base( ScreenEffectType.Move ) {
	}

	protected override void ApplyDefault() {

		// Resets the shared position as well as the camera, so a later Shake centres on the
		// default.
		ScreenEffectProcess._movingCameraPos	= ScreenEffectProcess._defaultCameraValue.pos;
		if ( null != Camera.main ) {
			Camera.main.transform.position	= ScreenEffectProcess._movingCameraPos;
		}
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		Transform	_camera_transform	= Camera.main.transform;
		
		Vector3		_start_pos	= _camera_transform.position;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			// Resuming at the end of the frame lets the new position win over camera changes made
			// by other scripts earlier in that frame.
			yield return new WaitForEndOfFrame();

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			float	_t	= ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );

			ScreenEffectProcess._movingCameraPos	= Vector3.Lerp( _start_pos, this.goalPos, _t );
			_camera_transform.position	= ScreenEffectProcess._movingCameraPos;
		}
	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {

		Transform	_camera_transform	= Camera.main.transform;
		
		Vector3		_start_pos	= _camera_transform.position;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			yield return new WaitForEndOfFrame();

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			float	_t	= ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );

			ScreenEffectProcess._movingCameraPos	= Vector3.Lerp( _start_pos, ScreenEffectProcess._defaultCameraValue.pos, _t );
			_camera_transform.position	= ScreenEffectProcess._movingCameraPos;
		}
	}

}
