/*
 * Keeps the camera's height within a band around its starting position and moves the assigned
 * EnvScroll's parallax layers from the camera's offset against that start. InitDefaultCameraPos
 * must run after Awake to set the origin and the band. Assigning envScrollTarget records the layer
 * origins and copies four specific layers for vertical moves. Each LateUpdate, unless the shared
 * isPause is set, it clamps any moved position, then places the layers.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class EnvScrollCamera : MonoBehaviour
{
	/// <summary>
	/// This flag is static, so it pauses every instance at once.
	/// </summary>
	public static bool isPause = false;
	private EnvScroll		_envScrollTarget		= null;
	
	private Transform		_transform				= null;
	
	private Vector3			_orgPos					= Vector3.zero;
	private Vector3			_lastViewPos			= Vector3.zero;
	
	private float			_curMaxHeight			= 0f;
	private float			_curMinHeight			= 0f;
	
	/// <summary>
	/// These copies are taken when the target is assigned; a layer not found keeps a null target
	/// and is skipped by SetLayerPosY.
	/// </summary>
	private ScrollLayerData		_scrollLayer_FrontTop		= new ScrollLayerData();
	private ScrollLayerData		_scrollLayer_FrontBottom	= new ScrollLayerData();
	private ScrollLayerData		_scrollLayer_HideGroup		= new ScrollLayerData();
	private ScrollLayerData		_scrollLayer_BG2			= new ScrollLayerData();
	
	public	float maxHeight = 3;
	public	float minHeight = -1;

	[HideInInspector]
	public EnvScroll envScrollTarget
	{
		get
		{
			return _envScrollTarget;
		}
		set
		{
			// Assigning the same target again does nothing, so its origins aren't recorded a
			// second time.
			if(_envScrollTarget != value)
			{
				_envScrollTarget = value;
				if(null != _envScrollTarget)
				{
					_envScrollTarget.InitOrgPos();
					
					_envScrollTarget.GetLayerData(EnvScrollLayer.Front_Top,		out _scrollLayer_FrontTop);
					_envScrollTarget.GetLayerData(EnvScrollLayer.Front_Bottom,	out _scrollLayer_FrontBottom);
					_envScrollTarget.GetLayerData(EnvScrollLayer.HideGroup	,	out _scrollLayer_HideGroup);
					_envScrollTarget.GetLayerData(EnvScrollLayer.BG2		,	out _scrollLayer_BG2);

				}
			}
		}
	}

	public static Vector3 GetViewPos(Vector3 _goal_pos)
	{
		Vector3 view_pos;
		
		// For an orthographic main camera, the point is moved along the camera's forward axis into
		// the plane through the camera, then turned so the camera's up matches world up. Otherwise
		// it is returned unchanged.
		if(null != Camera.main && Camera.main.orthographic)
		{
			Transform camTransform = Camera.main.transform;
			
			Vector3 view_dir = camTransform.position - _goal_pos;
			float view_mag = view_dir.magnitude;
			view_dir.Normalize();
			float look_dot = Vector3.Dot(view_dir, camTransform.forward);
			
			view_pos = _goal_pos + camTransform.forward * (view_mag * look_dot);
			view_dir = view_pos - camTransform.position;
			Quaternion invUnit = Quaternion.FromToRotation(camTransform.up, Vector3.up);
			view_pos = camTransform.position + invUnit * view_dir;		
		}
		else
		{
			view_pos = _goal_pos;
		}
		
		return view_pos;
	}
	
	public void InitDefaultCameraPos(Vector3 _pos)
	{
		_transform.position = _pos;

		_orgPos = _pos;
		_lastViewPos = _pos;

		// For example, a start y of 2 with max 3 and min -1 gives a band from 1 to 5.
		_curMaxHeight = _orgPos.y + maxHeight;
		_curMinHeight = _orgPos.y + minHeight;
	}

	private void Awake()
	{
		_transform = transform;
	}

	private void LateUpdate()
	{
		if(false == isPause)
		{
			// When the camera hasn't moved since the last frame, no work is done.
			if(_lastViewPos != _transform.position)
			{
				Vector3 view_pos = _transform.position;
				if(view_pos.y > _curMaxHeight)
				{
					view_pos.y = _curMaxHeight;
					_transform.position = view_pos;
				}
				else if(view_pos.y < _curMinHeight)
				{
					view_pos.y = _curMinHeight;
					_transform.position = view_pos;
				}

				if(null != _envScrollTarget)
				{

					// The offset is measured from the origin, not from the last frame, so layer
					// positions are set absolutely.
					Vector3 move_dist = view_pos - _orgPos;
					
					EnvScroll.MoveEnvScrollGroup(move_dist, _envScrollTarget.scrollLayerList);

					// Vertical offsets are set from each layer's origin rather than added, so repeated
					// frames don't build them up. The second background layer follows every vertical
					// move; upward moves shift the top front layer, moves at zero or below shift the
					// bottom front layer and the hide group.
					SetLayerPosY(move_dist.y, ref _scrollLayer_BG2);
					// For example, a move_dist.y of -0.8 puts BG2 at -0.8, FrontTop at 0, and
					// FrontBottom and HideGroup at -0.8.
					SetLayerPosY(Mathf.Max(move_dist.y, 0f), ref _scrollLayer_FrontTop);
					SetLayerPosY(Mathf.Min(move_dist.y, 0f), ref _scrollLayer_FrontBottom);
					SetLayerPosY(Mathf.Min(move_dist.y, 0f), ref _scrollLayer_HideGroup);
					
				}

				// The clamped position is stored, so next frame's comparison matches the camera's
				// actual position.
				_lastViewPos = view_pos;
			}
		}
	}		

	private static void SetLayerPosY(float _offset_y, ref ScrollLayerData _data)
	{
		if(null != _data.layerTarget)
		{
			Vector3 pos = _data.layerTarget.position;
			// Only y is replaced, so x and z keep what MoveEnvScrollGroup set.
			pos.y = _data.orgPos.y + _offset_y;
			_data.layerTarget.position = pos;
		}
	}
}
