/*
 * Plays a sprite sheet of _uvX columns by _uvY rows at _fps frames per second by scaling the main
 * texture to one cell and moving its offset. It runs by itself in Update unless
 * SetSelfUpdate(false) hands the timing to a caller of Update_Impl.
 */
using UnityEngine;

public class AnimationSpriteSheet : MonoBehaviour
{
	#region Variables
    private Material _material;
    private float m_ElapsedTime = 0.0f;


    public float _uvX = 4.0f;
    public float _uvY = 2.0f;
    public float _fps = 24.0f;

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

    void Update()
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
        if (null == _material) return;

        float index = fTime * _fps;

        Vector2 uvScale = new Vector2(1.0f / _uvX, 1.0f / _uvY);

        // Frames run left to right, then row by row from the top, and V is flipped because texture
        // V grows upward. At 0.25 s with the defaults the index is 6, the scale is (0.25, 0.5),
        // the column is 2 and the row is 1, giving offset (0.5, 0). The row index is not reduced
        // modulo _uvY.
        float uStartPosition = (int)(index % _uvX) * uvScale.x;
        float vStartPosition = (int)(index / _uvX) * uvScale.y;

        Vector2 uvOffset = new Vector2(uStartPosition, 1.0f - uvScale.y - vStartPosition);
		
        _material.SetTextureOffset("_MainTex", uvOffset);
        _material.SetTextureScale("_MainTex", uvScale);
	}
	#endregion
}
