/*
 * Moves this object from one world point to another over one second of unscaled time, again and
 * again, as a drag hint. ApplyDragEffect replaces any running sweep with one between the new
 * points, and StopDragEffect ends it.
 */
using UnityEngine;
using System.Collections;

public class TutorialDragEffect : MonoBehaviour {
	

	public Vector3 startPos;
	public Vector3 goalPos;


	IEnumerator _process_move = null;

    public void ApplyDragEffect( Vector3 _start, Vector3 _goal )
	{
		if ( _process_move != null ) {
			StopCoroutine( _process_move );
			_process_move = null;
		}

		startPos = _start;
		goalPos  = _goal;

		_process_move = OnProcess_DragEffect();
		StartCoroutine( _process_move );
	}

    public void StopDragEffect()
    {
		if ( _process_move != null ) {
			StopCoroutine( _process_move );
			_process_move = null;
		}
    }

	public IEnumerator OnProcess_DragEffect()
	{
		float _factor = 0.0f;

		while(_factor < 1.0f)
		{
			_factor +=  Time.unscaledDeltaTime * 1.0f;
			_factor  =  ExtendMath.Clamp01(_factor);

			gameObject.transform.position = ExtendMath.Lerp( startPos, goalPos, _factor );

			// Resetting to 0 at the end restarts the sweep from the start, so the loop never
			// finishes on its own. Only StopDragEffect, a new ApplyDragEffect or disabling the
			// object stops it.
			if(_factor >= 1.0f)
			{
				_factor = 0.0f;
			}

			yield return null;
		}

		yield return null;
	}
}
