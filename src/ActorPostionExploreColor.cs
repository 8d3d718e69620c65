/*
 * Attaches a marker to a parent and shows either the suitable or the inadequate child, scaled by
 * _size on x and y. Clear hides both first, so only the chosen one stays visible.
 */
using UnityEngine;

public class ActorPostionExploreColor : MonoBehaviour
{
	public void Init(Transform _parent, float _size, bool IsSutable)
	{
		this.Clear();
		this._ownerTransform = _parent;
		this._transform.SetParent(this._ownerTransform);
		// Zeroing the local position centers the marker on its new parent.
		this._transform.localPosition = Vector3.zero;
		if (IsSutable)
		{
			UIMgr.SetActive(this.SuitableTransform.gameObject, true);
			this.SuitableTransform.localScale = new Vector3(_size, _size, 1f);
		}
		else
		{
			UIMgr.SetActive(this.InadequteTransform.gameObject, true);
			this.InadequteTransform.localScale = new Vector3(_size, _size, 1f);
		}
	}

	private void Clear()
	{
		UIMgr.SetActive(this.SuitableTransform.gameObject, false);
		UIMgr.SetActive(this.InadequteTransform.gameObject, false);
	}

	private void Awake()
	{
		this._transform = base.GetComponent<Transform>();
	}

	public Transform SuitableTransform;

	public Transform InadequteTransform;

	private Transform _transform;

	private Transform _ownerTransform;
}
