/*
 * Scrolls the main texture of this object's renderer along V at _fSpeed units per second. It runs
 * by itself in FixedUpdate, or, after SetSelfUpdate(false), through Update_Impl called by another
 * component with its own time.
 */
using UnityEngine;

public class AnimationScrollTexture : MonoBehaviour
{
	#region Variables
    private Material _material;
    private float m_ElapsedTime = 0.0f;


    public float _fSpeed = 0.25f;

    private bool _selfUpdate = true;

	#endregion
	#region Unity (method)
    void Awake()
    {
        Renderer _1ststRenderer = GetComponent<Renderer>();
        if ( null != _1ststRenderer && null!= _1ststRenderer.material) 
        {
            _material = _1ststRenderer.material;
        }
    }

    void OnEnable()
    {
        // Restarting from zero puts the offset back at its starting position each time the object
        // is enabled.
        m_ElapsedTime = 0.0f;
        Update_Impl(0.0f);
    }

	void OnDisable()
    {

	}

    void OnDestroy()
    {
        if (null != _material)
        {
            _material = null;
        }
    }

    public void SetSelfUpdate(bool isSelf)
    {
        _selfUpdate = isSelf;
    }

    void FixedUpdate()
    {
        if (!_selfUpdate)
        {
            return;
        }

        m_ElapsedTime += Time.deltaTime;

        Update_Impl(m_ElapsedTime);
    }

    public void Update_Impl( float fTime ) 
	{
        // Does nothing when Awake found no renderer material. The offset is time times minus
        // speed: at 2 seconds and speed 0.25 the V offset is -0.5, and U stays 0.
        if (null == _material) return;

        // move the texture offset according to time.
        float fYOffset = fTime * -_fSpeed;

        // change the texture offset order to .mainTextureOffset for offest
        _material.mainTextureOffset = new Vector2(0.0f, fYOffset);
	}
	#endregion
}
