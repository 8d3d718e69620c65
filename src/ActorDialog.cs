/*
 * Keeps a dialog bubble facing the camera and scaled to camera zoom. A coroutine counts down its
 * show time and then asks the owner actor to release it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ActorDialog : MonoBehaviour {
	private const float		DEFAULT_CAMERA_SIZE	= 4.5f;
	private const float		DEFAULT_CANVAS_SCALE	= 0.015f;
	private const float		ADD_CANVAS_SCALE	= 0.002f;

	public RectTransform	canvasTransform;
	public Image			dialogBG;
	public Text				dialogText;
	private Actor			_ownerActor;
	private Transform		_transform;
	private string			_dialogKey;
	private float			_showTime;
	private IEnumerator		_dialogProcess;

	private Transform       _cameraTransform;	

	/// <summary>
	/// Grows the canvas with camera zoom. Orthographic size 6.5 gives 0.015 + 2 × 0.002 = 0.019,
	/// and sizes below 4.5 shrink it.
	/// </summary>
	private float GetCanvasScale() {
		float add_size = Camera.main.orthographicSize - DEFAULT_CAMERA_SIZE;
		return DEFAULT_CANVAS_SCALE + add_size * ADD_CANVAS_SCALE;
	}

	IEnumerator OnProcess_Dialog() {
		while(0f < _showTime) {
			_showTime -= Time.deltaTime;
			yield return null;
		}
		_ownerActor.ReleaseDialog();
	}

    void Awake() {
        _transform = transform;
    }
    void OnEnable() {
        _cameraTransform = Camera.main.transform;

		float scale = GetCanvasScale();
		canvasTransform.localScale = new Vector3(scale, scale, 1f);
    }
    void OnDisable() {
        _ownerActor = null;
        _dialogProcess = null;
        _dialogKey = null;
    }
    /// <summary>
    /// Points the bubble's forward opposite the camera's forward rather than at the camera
    /// position, so it stays parallel to the view plane.
    /// </summary>
    void LateUpdate() {
		Vector3 target = _cameraTransform.forward * -1f;
	
		_transform.LookAt(_transform.position + target);
    }
}
