/*
 * Drives one property of the renderer's shared material, in edit mode as well. OnEnable grabs the
 * material and applies the value. Update reapplies it when the property name or the subclass's
 * value changes, and nothing is written while the name is empty.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class MaterialController : MonoBehaviour
{
	public string propertyName;
	private string _curPropertyName;
	protected Material _targetMaterial;

	void OnEnable()
	{
		Renderer renderer = GetComponent<Renderer>();
		if (null != renderer)
		{
			_targetMaterial = renderer.sharedMaterial;
		}

		UpdatePropertyName();
		Refresh();
	}

	void Update()
	{
		UpdatePropertyName();
		if (OnChangedValue())
		{
			Refresh();
		}
	}

	void UpdatePropertyName()
	{
		if (_curPropertyName != propertyName)
		{
			_curPropertyName = propertyName;
			Refresh();
		}
	}

	void Refresh()
	{
		if (!string.IsNullOrEmpty(_curPropertyName))
		{
			UpdateValue();
		}
	}

	protected abstract bool OnChangedValue();
	protected abstract void UpdateValue();
}
