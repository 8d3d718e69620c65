/*
 * Draws a shadow that follows an actor's bone, or the actor itself when no bone is given, and
 * keeps it at a fixed terrain height every frame. Awake reads the material's starting shadow color
 * and keeps its alpha as the ceiling for SetShadowAlpha. Fades can lower the shadow's opacity but
 * never raise it above the authored value.
 */
using UnityEngine;

public class ActorShadow : MonoBehaviour
{
	public void Init(Transform _parent, Transform _bone_target, float _size, float _terrain_height)
	{
		this._ownerTransform = _parent;
		this._transform.SetParent(this._ownerTransform);
		this._boneTarget = _bone_target;
		this._terrainHeight = _terrain_height;
		// The shadow is drawn larger than the actor; for example, a size of 2 gives a scale of
		// 3.5.
		_size += 1.5f;
		this.shadowTransform.localScale = new Vector3(_size, _size, 1f);
		// Places the shadow right away instead of waiting for the next Update.
		this.UpdatePosition();
	}

	public void SetShadowAlpha(float _value)
	{
		if (null != this._shadowMaterial)
		{
			this._shadowColor.a = ExtendMath.Clamp(_value, 0f, this._maxShadowAlpha);
			this._shadowMaterial.SetColor(ActorShadow.PROPERTYID_COLOR, this._shadowColor);
		}
	}

	public float GetCurShadowAlpha()
	{
		return this._shadowColor.a;
	}

	private void Awake()
	{
		this._transform = base.GetComponent<Transform>();
		ActorShadow.InitShaderProperty();
		MeshRenderer component = this.shadowTransform.GetComponent<MeshRenderer>();
		if (null != component && 0 < component.materials.Length)
		{
			this._shadowMaterial = component.materials[0];
			this._shadowColor = this._shadowMaterial.GetColor(ActorShadow.PROPERTYID_COLOR);
			this._maxShadowAlpha = this._shadowColor.a;
		}
	}

	private void Update()
	{
		this.UpdatePosition();
	}

	private static void InitShaderProperty()
	{
		if (!ActorShadow._Initialized_ShaderProperty)
		{
			// The property ID is shared by every shadow, so it is looked up only once.
			ActorShadow._Initialized_ShaderProperty = true;
			ActorShadow.PROPERTYID_COLOR = Shader.PropertyToID(ActorShadow.PROPERTY_COLOR);
		}
	}

	private void UpdatePosition()
	{
		Vector3 position;
		if (null != this._boneTarget)
		{
			position = this._boneTarget.position;
		}
		else
		{
			position = this._ownerTransform.position;
		}
		// Only the height is replaced; x and z follow the target.
		position.y = this._terrainHeight;
		this._transform.position = position;
	}

	public Transform shadowTransform;

	private Transform _transform;

	private Transform _ownerTransform;

	private Transform _boneTarget;

	private Material _shadowMaterial;

	private Color _shadowColor;

	private float _maxShadowAlpha = 1f;

	private float _terrainHeight;

	private static string PROPERTY_COLOR = "_ShadowColor";

	private static bool _Initialized_ShaderProperty;

	private static int PROPERTYID_COLOR;
}
