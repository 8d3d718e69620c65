/*
 * Base for camera effects in a sequence. It requires a Camera and caches that camera and its
 * transform in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public abstract class SequenceEffect : MonoBehaviour
{
	protected Camera sequenceCamera { get; private set; }
	protected Transform cameraTransform { get; private set; }

	void Awake()
	{
		sequenceCamera = GetComponent<Camera>();
		cameraTransform = sequenceCamera.GetComponent<Transform>();
	}
}
