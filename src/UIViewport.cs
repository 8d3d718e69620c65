using UnityEngine;

/// <summary>
/// This script makes it possible for a 3D object to not only be visible from under a specific camera, but also only overlap that camera's viewport.
/// This has its uses, such as rendering a character preview, or rendering a raised platform that shows off your avatar.
/// In the second case, a 3D object can be rendered in the same screen, but appear as if it's actually on top of the UI.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	
	/// <summary>
	/// Source camera whose viewport we want to use.
	/// </summary>
	
	public Camera sourceCamera;
	
	/// <summary>
	/// Top-left corner used to define the viewport.
	/// </summary>

	public Transform topLeft;
	
	/// <summary>
	/// Bottom-right corner used to define the viewport.
	/// </summary>
	
	public Transform bottomRight;
	
	/// <summary>
	/// Size of the camera at its fullscreen state.
	/// </summary>
	
	public float fullSize = 1f;
	
	Camera mCam;
	

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}


	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 worldMin = sourceCamera.WorldToScreenPoint( topLeft.position );
			Vector3 worldMax = sourceCamera.WorldToScreenPoint( bottomRight.position );


			// Screen y grows upward, so the bottom-right corner gives the rect's y. Example: on
			// 1000x500, corners at (100,400) and (300,100) give (0.1, 0.2, 0.2, 0.6).
			Rect rect = new Rect(worldMin.x / Screen.width, worldMax.y / Screen.height, ( worldMax.x - worldMin.x ) / Screen.width, ( worldMin.y - worldMax.y ) / Screen.height );

			// Scaling by viewport height keeps content at its fullscreen scale; a height of 0.6
			// gives 0.6 × fullSize.
			float size = fullSize * rect.height;

			if ( rect != mCam.rect )
			{
				mCam.rect = rect;
			}
			

			if (mCam.orthographicSize != size) {

				mCam.orthographicSize = size;
			}
		}
	}
}
