/*
 * Keeps an environment's parallax layers and a set of fading "hide" materials. InitOrgPos records
 * each layer's origin, and MoveEnvScrollGroup then places every moving layer at that origin plus
 * the horizontal camera offset scaled by the layer's speed. SetVisibleHideGroup fades the hide
 * materials' shader alpha toward 1 or 0.5 in a coroutine, which OnDisable stops. The shader
 * property ID is resolved once, in the first Awake, and shared by all instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[DisallowMultipleComponent]
public class EnvScroll : MonoBehaviour
{
	private	static	bool	_Initialized_ShaderProperty	= false;
	
	private	static	int		PROPERTYID_ENV_ALPHA	= 0;
	private	static	string	PROPERTY_ENV_ALPHA		= "_AlphaValue";
	
	/// <summary>
	/// A new fade starts from the last alpha written, so an interrupted fade continues from where
	/// it stopped.
	/// </summary>
	private float					_curAlpha				= 1f;
	private IEnumerator				_processHideMaterials	= null;
	
	public	Material[]				hideMaterials			= null;
	public	List<ScrollLayerData>	scrollLayerList			= null;
	
	public void InitOrgPos()
	{
		if(null != scrollLayerList)
		{
			for(int i=0, size=scrollLayerList.Count; i<size; ++i)
			{
				ScrollLayerData data = scrollLayerList[i];
				if(null != data.layerTarget)
				{
					data.orgPos = data.layerTarget.position;
					// The entry is stored back so the list keeps the recorded origin.
					scrollLayerList[i] = data;
				}
			}
		}	
	}
	
	public void SetVisibleHideGroup(bool _is_visible)
	{
		if(this.isActiveAndEnabled)
		{
			// A coroutine can't run on an inactive object, so calls made while inactive are
			// ignored.
			StartHideGroupAlphaProcess(_is_visible ? 1f : 0.5f);
		}
	}
	
	private void StartHideGroupAlphaProcess(float _goal_value)
	{
		if(IsHideMateraials())
		{
			_processHideMaterials = OnProcess_HideMaterials(_goal_value);	
			if(null != _processHideMaterials)
			{
				StartCoroutine(_processHideMaterials);
			}
		}
	}
	
	private void StopHideGroupAlphaProcess()
	{
		if(IsHideMateraials())
		{
			if(null != _processHideMaterials)
			{
				StopCoroutine(_processHideMaterials);
				_processHideMaterials = null;
			}
		}
	}
	
	private IEnumerator OnProcess_HideMaterials(float _goal_value)
	{
		if(IsHideMateraials())
		{
			float _start_value	= _curAlpha;
			
			float _delay_time	= 0f;
			float _factor		= 0f;
			
			while(_factor < 1f)
			{
				// The factor rises by 2 per unscaled second, so a fade lasts half a second
				// whatever Time.timeScale is.
				_factor += Time.unscaledDeltaTime * 2f;
				_factor = ExtendMath.Clamp01(_factor);
				
				_delay_time += Time.unscaledDeltaTime;
				// Materials are written roughly every 0.05 seconds, and always on the last step so
				// the goal is reached exactly.
				if(_delay_time > 0.05f || _factor >= 1f)
				{
					_delay_time = 0f;
					
					// For example, a start of 1, a goal of 0.5 and a factor of 0.5 give 0.75.
					_curAlpha = ExtendMath.Lerp(_start_value, _goal_value, _factor);

					int count = hideMaterials.Length;
					for(int i=0; i<count; ++i)
					{	
						if(null != hideMaterials[i])
						{
							hideMaterials[i].SetFloat(PROPERTYID_ENV_ALPHA, _curAlpha);
						}
					}					
				}
				
				yield return null;
			}
		}
		
		_processHideMaterials = null;
	}
	
	private bool IsHideMateraials()
	{
		return null != hideMaterials && 0 < hideMaterials.Length;
	}
	
	public bool GetLayerData(EnvScrollLayer _type, out ScrollLayerData _result)
	{
		if(null != scrollLayerList)
		{
			int size = scrollLayerList.Count;
			// The enum value is the list index; an index out of range or a null target returns
			// false with default data.
			if(0 <= (int)_type && size > (int)_type)
			{
				_result = scrollLayerList[(int)_type];
				if(null != _result.layerTarget) return true;
			}
		}
		
		_result = new ScrollLayerData();
		return false;
	}
	
	private void Awake()
	{
		InitShaderProperty();
	}
	
	private void OnDisable()
	{
		StopHideGroupAlphaProcess();
	}
 
	public static void MoveEnvScrollGroup(Vector3 _move_dist, List<ScrollLayerData> _list)
	{
		if(null != _list)
		{
			// Only x and z move here; EnvScrollCamera sets the vertical offsets itself. A move of
			// (4,2,0) at speed 0.5 puts the layer at its origin plus (2,0,0).
			_move_dist.y = 0f;
			
			int size = _list.Count;
			for(int i=0; i<size; ++i)
			{
				if(0f != _list[i].scrollSpeed)
				{
					ScrollLayerData data = _list[i];
					if(null != data.layerTarget)
					{
						data.layerTarget.position = data.orgPos + _move_dist * data.scrollSpeed;
					}
				}
			}			
		}		
	}

	public static void MoveEnvScroll_AddPos(Vector3 _add_pos, ref ScrollLayerData _data)
	{
		// This offset is added to the current position, not the origin, so repeated calls build
		// up.
		if(null != _data.layerTarget)
		{
			_data.layerTarget.position += _add_pos;
		}
	}

	private static void InitShaderProperty()
	{
		if(false == _Initialized_ShaderProperty)
		{
			_Initialized_ShaderProperty		= true;
			PROPERTYID_ENV_ALPHA			= Shader.PropertyToID(PROPERTY_ENV_ALPHA);
		}
	}
	
	private void SetEnvAlpha(float _value)
	{
	}
}
