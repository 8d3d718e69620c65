/*
 * Moves the main camera to cameraPos while turning its gaze from a point straight ahead to
 * trTarget, and Undo reverses both. It pauses EnvScrollCamera for the duration. Each step writes
 * the shared static _movingCameraPos, so effects such as Shake centre on the moving position. Undo
 * needs Execute to have run first, since it turns the gaze back to the look-at point that Execute
 * recorded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class ScreenEffect_LookAtTarget : ScreenEffectProcess {
	public Vector3					cameraPos;
	public Transform				trTarget;

	Vector3							_defaultCameraLookAtPos;


	public ScreenEffect_LookAtTarget()
		: base( ScreenEffectType.LookAtTarget ) {
	}

	/// <summary>
	/// Reports IgnoreCameraMove as this effect's ignore flag.
	/// </summary>
	public override ScreenEffectFlag GetCurIgnoreFlag() {

		return ScreenEffectFlag.IgnoreCameraMove;
	}

	protected override void ApplyDefault() {

		ScreenEffectProcess._movingCameraPos	= ScreenEffectProcess._defaultCameraValue.pos;

		if ( null != Camera.main ) {
			Camera.main.transform.position	= ScreenEffectProcess._movingCameraPos;
			Camera.main.transform.rotation	= ScreenEffectProcess._defaultCameraValue.rotation;

		}

		EnvScrollCamera.isPause	= false;
	}

	protected override IEnumerator OnProcess_Execute( float _trans_speed ) {

		EnvScrollCamera.isPause	= true;


		Transform	_camera_transform	= Camera.main.transform;
		
		Vector3		_start_pos	= _camera_transform.position;

		// Records a point 50 units ahead along the starting view direction as the original gaze
		// target, so Undo can turn the camera back to it.
		this._defaultCameraLookAtPos	= _start_pos + _camera_transform.forward * 50.0f;
		Vector3		_look_start_pos	= this._defaultCameraLookAtPos;
		Vector3		_look_goal_pos	= this.trTarget.position;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			// Waiting for the end of the frame applies the position and rotation after that
			// frame's Update and LateUpdate code, so other camera scripts do not overwrite them.
			yield return new WaitForEndOfFrame();

			if ( IsFlag( ScreenEffectFlag.IgnoreLookAtTarget ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			float	_t	= ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );

			ScreenEffectProcess._movingCameraPos	= Vector3.Lerp( _start_pos, this.cameraPos, _t );
			_camera_transform.position	= ScreenEffectProcess._movingCameraPos;

			// Look At
			Vector3	_look_pos	= Vector3.Lerp( _look_start_pos, _look_goal_pos, _t );
			_camera_transform.LookAt( _look_pos );
		}

		yield return null;

	}
	protected override IEnumerator OnProcess_Undo( float _trans_speed ) {

		Transform	_camera_transform	= Camera.main.transform;
		
		Vector3		_start_pos	= _camera_transform.position;
		Vector3		_look_start_pos	= this.trTarget.position;
		Vector3		_look_goal_pos	= this._defaultCameraLookAtPos;

		float	_factor	= 0.0f;
		while ( _factor < 1.0f ) {

			yield return new WaitForEndOfFrame();

			if ( IsFlag( ScreenEffectFlag.IgnoreLookAtTarget ) == true )
				break;

			_factor += Time.deltaTime * _trans_speed;
			_factor = ExtendMath.Clamp01( _factor );

			float	_t	= ExtendMath.EaseOutCirc( 0.0f, 1.0f, _factor );

			ScreenEffectProcess._movingCameraPos	= Vector3.Lerp( _start_pos, ScreenEffectProcess._defaultCameraValue.pos, _t );
			_camera_transform.position	= ScreenEffectProcess._movingCameraPos;

			// Look At
			Vector3	_look_pos	= Vector3.Lerp( _look_start_pos, _look_goal_pos, _t );
			_camera_transform.LookAt( _look_pos );
		}

		// Unpauses scrolling even when the loop broke early on IgnoreLookAtTarget.
		EnvScrollCamera.isPause	= false;

	}

}
