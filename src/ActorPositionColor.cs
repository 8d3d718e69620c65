/*
 * Puts a ground marker under an actor and shows one of two child markers, melee or ranged, chosen
 * by actor class. The whole marker is hidden unless its alpha is exactly 1. Awake must run before
 * the parent-taking Init or SetPositionColorAlpha, since both use the cached transform.
 */
using UnityEngine;

public class ActorPositionColor : MonoBehaviour
{
	public void Init(Transform _parent, float _size, GDE_ActorClass _class_type)
	{
		this.Clear();
		this._ownerTransform = _parent;
		this._transform.SetParent(this._ownerTransform);
		this._transform.localPosition = Vector3.zero;
		// None is treated as melee, and every other class gets the ranged marker.
		if (_class_type == GDE_ActorClass.Melee || _class_type == GDE_ActorClass.None)
		{
			UIMgr.SetActive(this.meleeTransform.gameObject, true);
			this.meleeTransform.localScale = new Vector3(_size, _size, 1f);
		}
		else
		{
			UIMgr.SetActive(this.rangeTransform.gameObject, true);
			this.rangeTransform.localScale = new Vector3(_size, _size, 1f);
		}
	}

	/// <summary>
	/// This variant only switches markers and keeps the current parent, position and scale.
	/// </summary>
	public void Init(GDE_ActorClass _class_type)
	{
		this.Clear();
		if (_class_type == GDE_ActorClass.Melee || _class_type == GDE_ActorClass.None)
		{
			UIMgr.SetActive(this.meleeTransform.gameObject, true);
		}
		else
		{
			UIMgr.SetActive(this.rangeTransform.gameObject, true);
		}
	}

	public void SetPositionColorAlpha(float _value)
	{
		// The comparison is exact, so 0.99 hides the marker just as 0 does.
		bool value = _value == 1f;
		UIMgr.SetActive(this._transform.gameObject, value);
	}

	private void Clear()
	{
		UIMgr.SetActive(this.meleeTransform.gameObject, false);
		UIMgr.SetActive(this.rangeTransform.gameObject, false);
	}

	private void Awake()
	{
		this._transform = base.GetComponent<Transform>();
	}

	public Transform meleeTransform;

	public Transform rangeTransform;

	private Transform _transform;

	private Transform _ownerTransform;
}
