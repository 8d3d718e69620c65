/*
 * Hosts an extra lobby area whose subclasses supply an optional environment object and their own
 * setup and teardown. Init runs only while no environment is held. It asks the subclass for one,
 * parents it under this object facing the camera's heading, calls the subclass's InitInstance, and
 * finally sets the camera's orthographic size and tags it as the main camera. Clear undoes these
 * in reverse order: it restores the saved size and untags the camera, lets the subclass tear down,
 * then destroys the environment. Start hides the area's GameObject, so it shows only once
 * something activates it.
 */
using UnityEngine;

//================================================================================
//
// Lobby extend area class - base
//
//================================================================================

public abstract partial class LobbyExtendAreaBase : MonoBehaviour
{
    private const int ENV_MAX_CACHE_COUNT = 3;

    /// <summary>
    /// Optional; when null, the environment keeps its own rotation and the orthographic size and
    /// tag steps are skipped.
    /// </summary>
    public Camera       cameraTarget;
    
    //========================================================
    // Env object
    //========================================================
    private GameObject  _envInstance        = null;
    private int         _loadedEnvCount     = 0;

    // Orthographic Projection

    protected float     _defaultOrthographicSize;

    //========================================================
    //
    // abstract method
    //
    //========================================================
    public abstract LobbyExtendAreaType GetExtendAreaType();

    //========================================================
    //
    // Propertys
    //
    //========================================================
    public GameObject    envInstance
    {
        get { return _envInstance; }
    }

    //========================================================
    //
    // Initialize / Clear
    //
    //========================================================
    public void Init()
    {
        // Subclasses that return no environment leave this null, so for them every Init call runs
        // InitInstance and the camera setup again.
        if( null == _envInstance )
        {
            LoadEnvironment( out _envInstance );
            if (null != _envInstance)
            {
                OnEnvLoadComplete(_envInstance.transform);
            }
            
            InitInstance();

            SetOrthographicSize();
        }
    }

    protected abstract void LoadEnvironment(out GameObject _env_instance);
    protected abstract void InitInstance();

    public void Clear()
    {
        ClearOrthographicSize();

        ClearInstance();

        UnloadEnvironment();
    }

    protected abstract void ClearInstance();

    void UnloadEnvironment()
    {
        if( null != _envInstance )
        {
            Destroy( _envInstance );
            _envInstance = null;
        }
    }

    //================================================================================
    //
    // Unity callback
    //
    //================================================================================
    void Start()
    {
        gameObject.SetActive(false);
    }

    //================================================================================
    //
    // env loaded
    //
    //================================================================================
    protected void OnEnvLoadComplete(Transform _instance)
    {
        if( null != _instance )
        {
            _envInstance = _instance.gameObject;
            if( null != _envInstance )
            {
                _envInstance.gameObject.SetActive( true );

                // setting instance
                Transform envTransform = _envInstance.transform;
                // Assigning parent keeps the world pose, so local position and scale are reset
                // afterwards to place the environment on this object's origin at unit scale.
                envTransform.parent = transform;
                envTransform.localPosition = Vector3.zero;
                envTransform.localScale = Vector3.one;
                if( null != cameraTarget )
                {
                    Vector3 rot;
                    rot = cameraTarget.transform.rotation.eulerAngles;
                    // Only the yaw is kept: a camera at (30, 45, 0) degrees gives the environment
                    // (0, 45, 0), so it turns with the camera without tilting.
                    rot.x = rot.z = 0.0f;

                    envTransform.rotation = Quaternion.Euler(rot);
                }
            }
        }
    }

    //================================================================================
    //
    // Orthographic Projection
    //
    //================================================================================
    void SetOrthographicSize()
    {
        // Orthographic Projection 셋팅
        if (null != cameraTarget)
        {
            cameraTarget.orthographicSize = Helper_BattleStage.GetScreenToOrthographicSize(cameraTarget, out _defaultOrthographicSize);
            // Unity's Camera.main looks up the camera tagged MainCamera; ClearOrthographicSize
            // removes the tag again.
            cameraTarget.tag = "MainCamera";
        }
    }

    void ClearOrthographicSize()
    {
        if (null != cameraTarget)
        {
            // Writes back the size saved through the out argument in SetOrthographicSize.
            cameraTarget.orthographicSize = _defaultOrthographicSize;
            cameraTarget.tag = "Untagged";
        }
    }

}
