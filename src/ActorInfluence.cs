/*
 * Shows a floating hit or skill text above an actor and animates it. Init parents it to the actor
 * and measures a height from a head or spine bone. Each LateUpdate then places it at that height,
 * pulled toward the camera, and turns it to face the camera. A StartInfluence overload sets the
 * text, then zoom, rise and fade each either jump to their goal or run as a coroutine. A shared
 * counter of running effects hides and deactivates the object when it reaches zero.
 */
using UnityEngine;
using System;

public partial class ActorInfluence : MonoBehaviour {
	public RectTransform canvasTransform;
	public LocalizeString localizeText;
	public UIAssetIcon influenceIcon;
	public CanvasGroup canvasGroup;

	/// <summary>
	/// Full width of the random horizontal start jitter: a value of 4 gives x offsets from -2 to 2.
	/// </summary>
	public float randomOffsetX;
	/// <summary>
	/// Only the upward half of this range is used: 3 or -3 gives y offsets from 0 to 1.5.
	/// </summary>
	public float randomOffsetY;

	public SInfluenceData zoomFirst;	// 확대.
	public SInfluenceData zoomSecond;	// 확대.

	public SInfluenceData move;		// 상승.
	public SInfluenceData fade;		// 페이드.

	AlignUI_IconText _alignIconText;
	Transform _transform;

	Vector3 _defaultPos = Vector3.zero;
	Vector3 _defaultScale = Vector3.one;
	Vector3 _startPos = Vector3.zero;
	/// <summary>
	/// Vertical distance from the actor root to the chosen bone, added to the parent position every
	/// frame.
	/// </summary>
	Vector3 _heightOffset;

	/// <summary>
	/// Number of effect coroutines still running; when it returns to zero the display ends.
	/// </summary>
	int _processingCount;

	/// <summary>
	/// Distance in world units that the text is moved toward the camera from the bone height.
	/// </summary>
	private static float _adjustToCameraOffset = 10.0f;
	string[] _parmaStrings;

	public HitInfluence hitInfluence;
	bool _is_LeaderSkill;
	bool _is_TransSkill;
	/// <summary>
	/// An empty argument list leaves any previously stored parameter strings in place; the two
	/// skill flags are only stored here.
	/// </summary>
	public void Init(Actor _owner, bool _isCenter = false, bool _isLeaderSkill = false, bool _isTransSkill = false, params string[] argStrings)
	{
		if(0 < argStrings.Length)
		{
			_parmaStrings = argStrings;
		}
		_is_LeaderSkill = _isLeaderSkill;
		_is_TransSkill = _isTransSkill;

		Init_Transform(_owner, _isCenter);
	}

	/// <summary>
	/// Keeps the hit data on the component; the text itself is set only when a StartInfluence
	/// overload is called.
	/// </summary>
	public void Init(Actor _owner, HitInfluence _hitInfluence, bool _isCenter = false)
	{
		hitInfluence = _hitInfluence;
		Init_Transform(_owner, _isCenter);
	}

	void Init_Transform(Actor _owner, bool _isCenter)
	{
		// SetParent keeps the world transform by default, so local scale and rotation are reset
		// afterwards; position is overwritten every LateUpdate.
		_transform.SetParent(_owner.actorTransform);
		_transform.localScale = Vector3.one;
		_transform.localEulerAngles = Vector3.zero;
		
		BONE_TYPE type = _isCenter ? BONE_TYPE.Bip001_Spine : BONE_TYPE.Bip001_Head;
		Transform _bone = _owner.actorModel.GetBone(type);
		if(null != _bone)
		{
			// For example, a bone at y 1.8 over a root at y 0.3 gives an offset of 1.5.
			float height = _bone.position.y - _owner.actorTransform.position.y;
			_heightOffset = new Vector3(0.0f, height, 0.0f);
		}
		else
		{
			// Without the bone, the model's own height value is used instead.
			_heightOffset = new Vector3(0.0f, _owner.actorModel.actorHeight, 0.0f);
		}
	}

	void Awake () {
		_transform = transform;
		// Captured once so every run starts from the prefab's layout rather than from where the
		// last run ended.
		_defaultPos = canvasTransform.localPosition;
		_defaultScale = canvasTransform.localScale;

		_alignIconText = GetComponent<AlignUI_IconText>();
	}

	void OnEnable () {
		// Kept invisible until an effect sets the alpha.
		SetAlpha(0.0f);
	}

	void OnDisable () {
		SetAlpha(0.0f);
	}

	void LateUpdate () {
		UpdatePosition();
		UpdateLookAtCamera();
	}

	void UpdatePosition()
	{
		// Does nothing until Init has given the text a parent.
		if(null != _transform && null != _transform.parent)
		{
			Vector3 _cameraOffset = Vector3.zero;
			if (null != Camera.main)
			{
				// The reverse of the camera's view direction, that is, toward the camera.
				Vector3 _offset = Camera.main.transform.forward * -1;
				_cameraOffset = _offset * _adjustToCameraOffset;
			}
			
			_transform.position = _transform.parent.position + _heightOffset + _cameraOffset;
		}
	}

	void UpdateLookAtCamera()
	{
		if(null != _transform && null != Camera.main)
		{
			Vector3 _offset = Camera.main.transform.forward * -1;
			// Points the forward axis back toward the camera, opposite its view direction.
			_transform.LookAt(_transform.position + _offset);
		}
	}

	/// <summary>
	/// Shows a localized text, such as a skill name, instead of a hit value.
	/// </summary>
	public void StartInfluence(string _locale_key)
	{
		localizeText.SetLocaleKey(_locale_key);
		StartInfluence();
	}

	public void StartInfluence(string _locale_key, string _param)
	{
		localizeText.SetLocaleKey(_locale_key, _param);
		StartInfluence();
	}

	/// <summary>
	/// Stops every running effect and hides the text.
	/// </summary>
	public void StopInfluence()
	{
		// The counter is reset because stopped coroutines never reach their own decrement.
		StopAllCoroutines();
		_processingCount = 0;
		SetAlpha(0.0f);
		// Deactivating also triggers OnDisable, which clears the alpha again.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Critical and normal hits show their value with the element bonus or penalty, a heal shows
	/// the healed value, and every other hit type shows its own word.
	/// </summary>
	void SetInfluenceText(HitType _hit_type, ActorType _actor_type, InfluenceType _influence_type, int _value)
	{
		switch (_hit_type)
		{
		case HitType.Critical:
			SetCriticalText(_influence_type, _value);
			break;
		case HitType.Normal:
			SetNormalText(_actor_type, _influence_type, _value);
			break;
		case HitType.Heal:
			// A heal shows its value with no element bonus or penalty variant.
			localizeText.SetLocaleKey("hit_heal", new string[]{ _value.ToString() });
			break;
		default:
			// Other types build their key from the lower-cased enum name after "hit_".
			localizeText.SetLocaleKey("hit_" + _hit_type.ToString().ToLower());
			break;
		}
	}

	public void StartInfluence(HitInfluence hitInfluences)
	{
		SetInfluenceText(hitInfluences._HitType, hitInfluences._actorType, hitInfluences._InfluenceType, hitInfluences._HitValue);
		StartInfluence();
	}

	void StartInfluence()
	{
		// Each run starts from the default position plus a fresh random offset.
		_startPos = _defaultPos;
		if (randomOffsetX != 0)
		{
			float offset = Mathf.Abs(randomOffsetX / 2);
			_startPos.x += UnityEngine.Random.Range(-offset, offset);
		}
		
		if (randomOffsetY != 0)
		{
			float offset = Mathf.Abs(randomOffsetY / 2);
			_startPos.y += UnityEngine.Random.Range(0, offset);
		}

		// Each non-forced effect raises the counter before its first yield, so the check below
		// sees zero only when all three were forced to their goals.
		StartEffect_Zoom();
		StartEffect_Move();
		StartEffect_Fade();

		if (IsComplete())
			StopInfluence();
	}

	/// <summary>
	/// Each of the three element pairs that picks the bonus key has its reversed pair picking the
	/// penalty key; any other influence type uses the plain critical key.
	/// </summary>
	void SetCriticalText(InfluenceType _influence_type, int _value)
	{
		switch(_influence_type)
		{
		case InfluenceType.Fire_Earth:
		case InfluenceType.Water_Fire:
		case InfluenceType.Earth_Water:
			localizeText.SetLocaleKey("hit_critical_bonus", new string[]{ _value.ToString() });
			break;
		case InfluenceType.Fire_Water:
		case InfluenceType.Water_Earth:
		case InfluenceType.Earth_Fire:
			localizeText.SetLocaleKey("hit_critical_penalty", new string[]{ _value.ToString() });
			break;
		default:
			localizeText.SetLocaleKey("hit_critical", new string[]{ _value.ToString() });
			break;
		}
	}

	void SetNormalText(ActorType actorType, InfluenceType _influence_type, int _value)
	{
		string _locale_key = string.Empty;

		switch(_influence_type)
		{
		case InfluenceType.Fire_Earth:
		case InfluenceType.Water_Fire:
		case InfluenceType.Earth_Water:
			_locale_key = "hit_normal_bonus";
			break;
		case InfluenceType.Fire_Water:
		case InfluenceType.Water_Earth:
		case InfluenceType.Earth_Fire:
			_locale_key = "hit_normal_penalty";
			break;
		default:
			_locale_key = "hit_normal";
			break;
		}

		if (string.IsNullOrEmpty(_locale_key)) {
			localizeText.localizeTarget.text = _value.ToString();
			return;
		}

		// For a Player actor type the key gets the _enemy suffix, so hit_normal_bonus becomes
		// hit_normal_bonus_enemy.
		if( ActorType.Player == actorType )
			_locale_key += "_enemy";
		localizeText.SetLocaleKey(_locale_key, new string[]{ _value.ToString() });

	}

	#region EFFECT
	void StartEffect_Zoom()
	{
		// A forced effect sets its goal at once and starts no coroutine, so it never counts toward
		// the running total.
		if(zoomFirst.IsForceType ())
		{
			canvasTransform.localScale = _defaultScale * zoomFirst.goalValue;
		}
		else
		{
			StartCoroutine(OnProcess_ZoomFirst());
		}
	}

	void StartEffect_Move()
	{
		if(move.IsForceType())
		{
			// The rise is measured from the jittered start position, in canvas local units.
			canvasTransform.localPosition = _startPos + Vector3.up * move.goalValue;
		}
		else
		{
			StartCoroutine(OnProcess_Move());
		}
	}

	void StartEffect_Fade()
	{
		if(fade.IsForceType())
		{
			SetAlpha(fade.goalValue);
		}
		else
		{
			StartCoroutine(OnProcess_Fade());
		}
	}

	/// <summary>
	/// Each effect waits its start delay, then moves from its start value to its goal over its
	/// transition time. The text stops once the last running effect ends.
	/// </summary>
	System.Collections.IEnumerator OnProcess_Effect(SInfluenceData _data, Action<float> _apply)
	{
		// Incremented before any yield, so StartInfluence already sees it when StartCoroutine
		// returns.
		++_processingCount;

		if (0f < _data.startDelayTime)
			yield return new WaitForSeconds(_data.startDelayTime);

		float elapse = 0f;
		while (elapse < _data.transTime)
		{
			// For example, start 0, goal 1, transTime 0.5 and elapse 0.25 apply 0.5.
			_apply(ExtendMath.Lerp(_data.startValue, _data.goalValue, elapse / _data.transTime));
			elapse += Time.deltaTime;
			yield return null;
		}
		// The goal is applied exactly after the loop; a transTime of zero or less skips the loop
		// and applies only the goal.
		_apply(_data.goalValue);

		--_processingCount;
		// The last effect to finish hides and deactivates the text.
		if (IsComplete())
			StopInfluence();
	}

	System.Collections.IEnumerator OnProcess_ZoomFirst()
	{
		// The value multiplies the prefab's default scale, so a value of 1 restores it.
		return OnProcess_Effect(zoomFirst, value => canvasTransform.localScale = _defaultScale * value);
	}

	System.Collections.IEnumerator OnProcess_Move()
	{
		return OnProcess_Effect(move, value => canvasTransform.localPosition = _startPos + Vector3.up * value);
	}

	System.Collections.IEnumerator OnProcess_Fade()
	{
		return OnProcess_Effect(fade, SetAlpha);
	}

	bool IsComplete()
	{
		return (0 == _processingCount);
	}
	#endregion

	void SetAlpha(float value) {
		// The value is clamped to 0..1; without a CanvasGroup nothing changes.
		float _alpha = ExtendMath.Clamp01(value);
		if (null != canvasGroup)
			canvasGroup.alpha = _alpha;
	}

	public string[] ParamStrings()
	{
		// Returns null when Init was never given any parameter strings.
		if(_parmaStrings != null)
			return _parmaStrings;
		else
			return null;
	}
}
