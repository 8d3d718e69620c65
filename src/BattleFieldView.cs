/*
 * Moves the main camera from wherever it stands to the pose of this field's own camera. Awake
 * stores that camera's position, rotation and orthographic size as the goal and disables it.
 * OnMoveCamera captures the main camera's current pose as the start and activates the object, so
 * Update advances a 0-to-1 factor each frame. When the factor reaches 1, OnStopCamera deactivates
 * the object again.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public partial class BattleFieldView : MonoBehaviour
{
    /// <summary>
    /// Factor units per second; a speed of 2 finishes the move in half a second.
    /// </summary>
    float _transSpeed = 1f;

    float _factor;
    bool _moving;

    Vector3 _startPos;
    Quaternion _startRot;
    float _startOrthographicSize;

    Vector3 _goalPos;
    Quaternion _goalRot;
    float _goalOrthographicSize;

    Transform _mainCameraTransform;
    
    Camera _fieldCamera;

    public Camera fieldCamera
    {
        get { return _fieldCamera; }
    }

    public bool isMovingCamera
    {
        get { return _moving; }
    }
    
    #region unity life function
    void Awake()
    {
        _fieldCamera = GetComponent<Camera>();

        // for input for hide-and-seek
        if (null != _fieldCamera)
        {
            _fieldCamera.enabled = false;
        }

        _goalPos = _fieldCamera.transform.position;
        _goalRot = _fieldCamera.transform.rotation;

        float conversionRatio;
        _goalOrthographicSize = Helper_BattleStage.GetScreenToOrthographicSize(_fieldCamera, out conversionRatio);
        _fieldCamera.orthographicSize = _goalOrthographicSize;

        // 기준 카메라 transform (본카메라 기준 상대 스크린 유닛을 결정)
        _mainCameraTransform = Camera.main.transform;
    }

    void Start()
    {
        OnStopCamera();
    }

    void Update()
    {
        if (_moving)
        {
            // For example, speed 2 at 60 frames per second adds about 0.033 to the factor each
            // frame.
            _factor += Time.deltaTime * _transSpeed;
            _factor = ExtendMath.Clamp01(_factor);

            UpdateCamera(_factor);

            if (_factor >= 1f)
            {
                OnStopCamera();
            }
        }
    }

    #endregion

    #region core function
    /// <summary>
    /// forece camera
    /// </summary>
    public void OnForceCamera()
    {
        // A factor of 1 puts the main camera exactly on the goal pose and size, whatever the start
        // values.
        UpdateCamera(1f);
    }


    /// <summary>
    /// stop camera
    /// </summary>
    public void OnStopCamera()
    {
        _moving = false;
        gameObject.SetActive(false);
    }


    #endregion

    /// <summary>
    /// 본 카메라를 지금 자리에서 이 전장 카메라 자리로 옮긴다. _trans_speed 1 이면 1초.
    /// </summary>
    public void OnMoveCamera(float _trans_speed)
    {
        // Update does not run on an inactive object, so this must come before the move starts.
        gameObject.SetActive(true);

        // Falls back to Camera.main when nothing is cached; if neither exists, no move starts.
        Transform mainTransform = (null != _mainCameraTransform) ? _mainCameraTransform : (null != Camera.main ? Camera.main.transform : null);
        if (null == mainTransform)
            return;
        _mainCameraTransform = mainTransform;

        _startPos = mainTransform.position;
        _startRot = mainTransform.rotation;
        Camera mainCamera = mainTransform.GetComponent<Camera>();
        _startOrthographicSize = (null != mainCamera) ? mainCamera.orthographicSize : _goalOrthographicSize;

        // Zero or negative speeds become 1, so the factor always advances.
        _transSpeed = (0f < _trans_speed) ? _trans_speed : 1f;
        _factor = 0f;
        _moving = true;
    }

    /// <summary>
    /// 본 카메라를 시작 자리와 이 전장 카메라 자리 사이 _factor(0~1) 지점에 둔다.
    /// </summary>
    void UpdateCamera(float _factor)
    {
        if (null == _mainCameraTransform)
            return;

        _mainCameraTransform.position = Vector3.Lerp(_startPos, _goalPos, _factor);
        // Rotation is not interpolated; it snaps to the goal only at factor 1.
        _mainCameraTransform.rotation = (_factor < 1f) ? _startRot : _goalRot;

        Camera mainCamera = _mainCameraTransform.GetComponent<Camera>();
        if (null != mainCamera)
            mainCamera.orthographicSize = Mathf.Lerp(_startOrthographicSize, _goalOrthographicSize, _factor);
    }
}
