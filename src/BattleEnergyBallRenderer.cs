using UnityEngine;

/// <summary>
/// 에너지 구를 렌더 텍스처에 그려 UI에 표시한다.
/// </summary>
public class BattleEnergyBallRenderer : MonoBehaviour
{
    public Camera renderTargetCamera;           // 전용 랜더원 카메라
    public UnityEngine.UI.RawImage ballRawImage;    // 에너지 구를 보여줄 RawImage
    public MeshRenderer ballMesh;           // 에너지 구
    public MeshRenderer horizonMesh;            // 에너지 지평선
    public Transform horizonTransform;          // 에너지 지평선 위치
    public float horizonMaxY = 0.5f;            // 에너지 지평선 최대 y값
    public float horizonMinY = -0.45f;          // 에너지 지평선 최소 y값

    Material _ballMaterial;                 // 에너지 구 머터리얼
    Material _horizonMaterial;                  // 에너지 지평선 머터리얼

    Vector3 _curHorizonPos;                 // 지평선 현재 위치 캐싱

    static bool _Initialized_ShaderProperty;
    static string PROPERTY_ENERGY_VALUE = "_EnergyValue";   // 해당 쉐이더 프로퍼티의 인트 heash id 값이 필요합니다.
    static string PROPERTY_ENERGY_COLOR = "_Color";     // 해당 쉐이더 프로퍼티의 인트 heash id 값이 필요합니다.
    static string PROPERTY_HORIZON_COLOR = "_TintColor";    // 해당 쉐이더 프로퍼티의 인트 heash id 값이 필요합니다.
    static int PROPERTYID_ENERGY_VALUE;
    static int PROPERTYID_ENERGY_COLOR;
    static int PROPERTYID_HORIZON_COLOR;

    /// <summary>
    /// 에너지 값 설정
    /// </summary>
    /// <param name="_value">0 ~ 1</param>
    public void SetEnergyValue(float _value)
    {
        if (null != _ballMaterial)
        {
            // The id is valid only once InitShaderProperty has run in Awake; before that it holds
            // zero.
            _ballMaterial.SetFloat(PROPERTYID_ENERGY_VALUE, _value);
        }

        if (null != horizonTransform)
        {
            // 에너지 값에 따라 수평선 이동
            _curHorizonPos.y = horizonMinY + ((horizonMaxY - horizonMinY) * _value);
            // Only y changes; x and z keep the values cached in Awake, so moving the transform
            // elsewhere at runtime is overwritten here.
            horizonTransform.localPosition = _curHorizonPos;
        }
    }

    /// <summary>
    /// 에너지 색상 설정
    /// </summary>
    /// <param name="_color">EnergyColor</param>
    public void SetEnergyColor(Color _color)
    {
        if (null != _ballMaterial)
        {
            _ballMaterial.SetColor(PROPERTYID_ENERGY_COLOR, _color);
        }

        if (null != _horizonMaterial)
        {
        }
    }

    void Awake()
    {
        // 다른 카메라가 영향을 받지않게 배치
        Transform my_transform = transform;
        // Detaching from the UI hierarchy and parking far from the origin keeps the ball mesh out
        // of other cameras' views.
        my_transform.SetParent(null);
        my_transform.localScale = Vector3.one;
        my_transform.localPosition = new Vector3(-100.0f, 100.0f, -100.0f);

        if (null != renderTargetCamera && null != ballRawImage && null != ballMesh)
        {
            renderTargetCamera.gameObject.SetActive(true);
            ballRawImage.gameObject.SetActive(true);

            // Each instance allocates its own 256x256 texture with a 16-bit depth buffer for the
            // dedicated camera to draw into.
            renderTargetCamera.targetTexture = new RenderTexture(256, 256, 16, RenderTextureFormat.ARGB32);
            ballRawImage.texture = renderTargetCamera.targetTexture;
            // Reading .material gives this renderer its own material instance, so color and value
            // changes do not touch the shared asset.
            _ballMaterial = ballMesh.material;
        }

        if (null != horizonMesh)
        {
            _horizonMaterial = horizonMesh.material;
        }

        if (null != horizonTransform)
        {
            _curHorizonPos = horizonTransform.localPosition;
        }

        InitShaderProperty();
    }

    void OnDestroy()
    {
        if (null != renderTargetCamera)
        {
            // Detaches the texture from the camera on destroy and frees it.
            RenderTexture rt = renderTargetCamera.targetTexture;
            renderTargetCamera.targetTexture = null;
            if (null != rt)
            {
                rt.Release();
                Destroy(rt);
            }
        }
    }

    static void InitShaderProperty()
    {
        // The ids are static and shared by all instances, so the lookup runs once per process.
        if (!_Initialized_ShaderProperty)
        {
            _Initialized_ShaderProperty = true;
            PROPERTYID_ENERGY_VALUE = Shader.PropertyToID(PROPERTY_ENERGY_VALUE);
            PROPERTYID_ENERGY_COLOR = Shader.PropertyToID(PROPERTY_ENERGY_COLOR);
            PROPERTYID_HORIZON_COLOR = Shader.PropertyToID(PROPERTY_HORIZON_COLOR);
        }
    }
}
