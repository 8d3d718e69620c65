using UnityEngine;

/// <summary>
/// Each member is a single bit, so several effects can be ignored at once by OR-ing them; a new
/// member needs the next unused power of two.
/// </summary>
[System.Flags]
public enum ScreenEffectFlag
{
    None = 0,
    IgnoreCameraMove = 1 << 0,	// 카메라 이동
    IgnoreCameraZoom = 1 << 1,
    IgnoreCameraShake = 1 << 2,
    IgnoreDarkChange = 1 << 3,	// 밝기 조절
    IgnoreColorChange = 1 << 4,
    IgnoreSpeedChange = 1 << 5,
    IgnoreBackgroundEffect = 1 << 6,
    IgnoreLookAtTarget = 1 << 7,	// 카메라 Foucs
    IgnoreMotionBlur = 1 << 8,	// 잔상 효과
    IgnoreBlur = 1 << 9,			// 포스트 프로세싱(물에 비친듯한 흐림 효과)
    IgnoreBloom = 1 << 10,			// Z_Bloom
    IgnoreGrayscale = 1 << 11,		// Z_HUEContrastFilter
    IgnoreFisheye = 1 << 12,		// Z_FisheyeEffect
    IgnoreVortex = 1 << 13,		// Z_VortexEffect
    IgnoreSunShafts = 1 << 14,		// Z_SunShafts
}

/// <summary>
/// Values count up from zero in declaration order, so inserting a member shifts every later value;
/// End stays last so it can serve as the member count.
/// </summary>
public enum ScreenEffectType
{
    Move = 0,
    Zoom,
    Shake,
    DarkChange,
    ColorChange,
    SpeedChange,
    BackgroundEffect,
    LookAtTarget,
    SpecialSkillCasting,
    BossAttack,
    ObjectShake,
    MotionBlur,
    Blur,
    Bloom,
    Grayscale,
    Fisheye,
    Vortex,
    SunShafts,
    Antialiasing,
    Fade,
    End,
}

/// <summary>
/// Zoom effect settings; the two transition times cover entering and leaving the zoom.
/// </summary>
[System.Serializable]
public struct ScreenEffectData_Zoom
{
    /// <summary>
    /// 줌 사이즈 0~1
    /// </summary>
    public float zoomSize;
    /// <summary>
    /// 기본 카메라 poz에서 카메라 속성 값으로 변경 하는 시간
    /// </summary>
    public float transTimeExecute;
    /// <summary>
    /// 카메라 속성 값에서 기본 카메라 poz로 변경 하는 시간 
    /// </summary>
    public float transTimeUndo;

    /// <summary>
    /// Time the zoom is held between the execute and undo transitions.
    /// </summary>
    public float fixedTime;
}

[System.Serializable]
public struct ScreenEffectData_Move
{
    /// <summary>
    /// 화면의 중앙 좌표
    /// </summary>
    public Vector3 goalPos;
    /// <summary>
    /// 기본 카메라 poz에서 카메라 속성 값으로 변경 하는 시간
    /// </summary>
    public float transTimeExecute;
    /// <summary>
    /// 카메라 속성 값에서 기본 카메라 poz로 변경 하는 시간 
    /// </summary>
    public float transTimeUndo;

    /// <summary>
    /// Time the camera is held at goalPos between the execute and undo transitions.
    /// </summary>
    public float fixedTime;
}

[System.Serializable]
public struct ScreenEffectData_Shake
{
    public float shakePower;
    public float transTimeExecute;
    public float transTimeUndo;
}

/// <summary>
/// The ambient intensity is applied over transTimeExecute and restored over transTimeUndo.
/// </summary>
[System.Serializable]
public struct ScreenEffectData_DarkChange
{
    /// <summary>
    /// 주변 조명 구도 ColorChange로 변경
    /// </summary>
    public float ambientIntensity;
    /// <summary>
    /// 기본 카메라 poz에서 카메라 속성 값으로 변경 하는 시간
    /// </summary>
    public float transTimeExecute;
    /// <summary>
    /// 카메라 속성 값에서 기본 카메라 poz로 변경 하는 시간 
    /// </summary>
    public float transTimeUndo;

    public float fixedTime;
}

[System.Serializable]
public struct ScreenEffectData_SpeedChange
{
    /// <summary>
    /// Unity-style time scale, where 1 is normal speed and 0.5 is half speed.
    /// </summary>
    public float timeScale;
    public float transTimeExecute;
    public float transTimeUndo;

    public float fixedTime;
}

[System.Serializable]
public struct ScreenEffectData_LookAtTarget
{
    /// <summary>
    /// 카메라 좌표 
    /// </summary>
    public Vector3 cameraPos;
    /// <summary>
    /// 카메라가 바라볼 target 트랜스폼
    /// </summary>
    public Transform trTarget;
    /// <summary>
    /// 기본 카메라 poz에서 카메라 속성 값으로 변경 하는 시간
    /// </summary>
    public float transTimeExecute;
    /// <summary>
    /// 카메라 속성 값에서 기본 카메라 poz로 변경 하는 시간 
    /// </summary>
    public float transTimeUndo;
    /// <summary>
    /// Time the camera is held looking at trTarget before the undo transition.
    /// </summary>
    public float fixedTime;
}

[System.Serializable]
public struct ScrollLayerData
{
    public Transform layerTarget;
    public float scrollSpeed;

    /// <summary>
    /// Hidden from the Inspector so the starting position is not set by hand; orgPos keeps the
    /// layer's original position.
    /// </summary>
    [HideInInspector]
    public Vector3 orgPos;
}
