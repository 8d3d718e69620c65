/*
 * Jitters the camera every LateUpdate by up to shakePower. Fixed mode shakes around a held base
 * position; otherwise each offset is added to wherever the camera already is.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Sequence_Shake : SequenceEffect
{
	[Range(0.0f, 3.0f)]
	public float shakePower = 0.2f;
	public bool isFixedCameraPos;
	private Vector3 _movingCameraPos = new Vector3();

	void OnEnable()
	{
		_movingCameraPos = cameraTransform.position;
	}

	void LateUpdate()
	{
		if (isFixedCameraPos)
		{
			cameraTransform.position = _movingCameraPos + Random.insideUnitSphere * shakePower;
		} 
		else
		{
			_movingCameraPos = cameraTransform.position;
			cameraTransform.position += Random.insideUnitSphere * shakePower;
		}
	}
}
