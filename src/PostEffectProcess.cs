/*
 * Base for screen effects that are drawn by a per-camera ScreenPostEffectController rather than by
 * changing scene settings. Each instance is linked to one camera, set through
 * InitPostEffectCamera. Until a camera is linked, GetCurPostEffectController returns null, so
 * subclasses cannot reach a controller. The controller for a camera is created on first request
 * and then cached in a shared dictionary. Relinking to another camera, or ApplyDefault, first
 * stops this effect's post effect on the old controller.
 */
using UnityEngine;

public abstract class PostEffectProcess : ScreenEffectProcess
{
    #region Variables
    private Camera _curPostEffectCamera = null;
    #endregion // Variables

    #region Constructors
    protected PostEffectProcess(ScreenEffectType _type)
        : base(_type)
    { }
    #endregion // Constructors

    #region Functions
    public void InitPostEffectCamera(Camera _camera)
    {
        // Passing the camera that is already linked does nothing, so repeated calls leave a
        // running effect untouched.
        if(_curPostEffectCamera != _camera)
        {
            this.StopCurPostEffect();
            _curPostEffectCamera = _camera;
        }
    }
    
    protected void StopCurPostEffect()
    {
        ScreenPostEffectController _controller = this.GetCurPostEffectController();
        if(null != _controller)
        {
            // The controller is addressed by post-effect flag, so this class's effect type is
            // translated before stopping.
            PostEffectFlag _type = GetScreenEffectTypeToPostEffectType(base.effectType);
            _controller.StopPostEffect(_type);
        }
    }

    protected ScreenPostEffectController GetCurPostEffectController()
    {
        return GetPostEffectController(_curPostEffectCamera);
    }

    protected static PostEffectFlag GetScreenEffectTypeToPostEffectType(ScreenEffectType _type)
    {
        switch (_type)
        {
            case ScreenEffectType.MotionBlur: return PostEffectFlag.MotionBlur;
            case ScreenEffectType.Blur: return PostEffectFlag.Blur;
            case ScreenEffectType.Bloom: return PostEffectFlag.Bloom;
            case ScreenEffectType.Grayscale: return PostEffectFlag.Grayscale;
            case ScreenEffectType.Fisheye: return PostEffectFlag.Fisheye;
            case ScreenEffectType.Vortex: return PostEffectFlag.Vortex;
            case ScreenEffectType.SunShafts: return PostEffectFlag.SunShafts;
            case ScreenEffectType.Antialiasing: return PostEffectFlag.Antialiasing;
            case ScreenEffectType.Fade: return PostEffectFlag.Fade;
        }
        // Effect types with no post-effect counterpart fall through to None.
        return PostEffectFlag.None;
    }

    protected override void ApplyDefault()
    {
        // 포스트 이펙트 링크가 되어 있을 경우
        if(null != _curPostEffectCamera)
        {
            StopCurPostEffect();

            // The camera is unlinked after stopping, so a later Execute finds no controller until
            // InitPostEffectCamera is called again.
            _curPostEffectCamera = null;
        }
    }
    #endregion // Functions
}
