/*
 * Turns camera image effects on and off for one camera at a time. Each Apply method gets or adds
 * the effect component on the camera, fills in a missing shader by name, marks the effect in use
 * and sets its parameters; each Stop method disables the effect only if this controller marked it.
 * Usage is tracked twice: a per-instance bitmask of active effects, and a static count per effect
 * shared by every controller, so GetUsingPostEffectCount reports how many controllers currently
 * hold an effect. Init switches cameras, and Clear stops everything on the old one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenPostEffectController
{
    private const string SHADER_MOTION_BLUR = "Hidden/M3_MotionBlur";
    private const string SHADER_BLUR = "Hidden/M3_FastBlur";
    private const string SHADER_BLOOM = "Hidden/M3_FastBloom";
    private const string SHADER_GRAYSCALE = "Hidden/M3_Grayscale";
    private const string SHADER_FISHEYE = "Hidden/M3_FisheyeShader";
    private const string SHADER_VORTEX = "Hidden/M3_VortexEffect";
    private const string SHADER_SUNSHAFTS_COMPOSITE = "Hidden/M3_SunShaftsComposite";
    private const string SHADER_SIMPLE_CLEAR = "Hidden/M3_SimpleClear";
    private const string SHADER_ANTIALIASING = "Hidden/M3_Antialiasing";
    private const string SHADER_FADE = "Hidden/M3_Fade";

    /// <summary>
    /// This is shared across all instances; a value rises by one when a controller first turns an
    /// effect on and falls by one when it turns it off, never below zero.
    /// </summary>
    private static readonly Dictionary<PostEffectFlag, int> _effectRefDic = new Dictionary<PostEffectFlag, int>();

    /// <summary>
    /// Returns 0 both for an effect no controller has turned on and for one whose count has dropped
    /// back.
    /// </summary>
    public static int GetUsingPostEffectCount(PostEffectFlag _flag)
    {
        int _count;
        if (_effectRefDic.TryGetValue(_flag, out _count))
        {
            return _count;
        }
        return 0;
    }

    private Camera _curCamera;
    /// <summary>
    /// Bitmask of the effects this instance turned on for _curCamera; it decides whether a Stop
    /// call does anything and whether Clear needs to stop anything.
    /// </summary>
    private PostEffectFlag _postEffectFlag;

    public Camera curCamera
    {
        get
        {
            return _curCamera;
        }
    }

    /// <summary>
    /// Does nothing when given the same camera; otherwise the old camera's effects are stopped and
    /// counted off before the new camera is stored.
    /// </summary>
    public void Init(Camera _camera)
    {
        if (!object.ReferenceEquals(_curCamera, _camera))
        {
            this.Clear();
            _curCamera = _camera;
        }
    }

    public void Clear()
    {
        // ReferenceEquals bypasses Unity's overloaded null check, so a camera that is already
        // destroyed still counts as set and its flags and shared counts are still released.
        // LoadPostEffect then returns null for it, and SetPostEffect clears the flag without
        // touching a component.
        if (!object.ReferenceEquals(_curCamera, null))
        {
            // This is skipped when nothing is marked, so an idle controller only forgets its
            // camera.
            if (this.IsUsingPostEffect_CurCamera())
            {
                this.StopPostEffect_MotionBlur();
                this.StopPostEffect_Blur();
                this.StopPostEffect_Bloom();
                this.StopPostEffect_Grayscale();
                this.StopPostEffect_Fisheye();
                this.StopPostEffect_Vortex();
                this.StopPostEffect_SunShafts();
                this.StopPostEffect_Antialiasing();
                this.StopPostEffect_Fade();
            }

            _curCamera = null;
        }
    }

    public void StopPostEffect(PostEffectFlag _type)
    {
        // Only single flags match a case; a value combining several flags, or None, falls through
        // and stops nothing.
        switch (_type)
        {
            case PostEffectFlag.MotionBlur:
                this.StopPostEffect_MotionBlur();
                break;
            case PostEffectFlag.Blur:
                this.StopPostEffect_Blur();
                break;
            case PostEffectFlag.Bloom:
                this.StopPostEffect_Bloom();
                break;
            case PostEffectFlag.Grayscale:
                this.StopPostEffect_Grayscale();
                break;
            case PostEffectFlag.Fisheye:
                this.StopPostEffect_Fisheye();
                break;
            case PostEffectFlag.Vortex:
                this.StopPostEffect_Vortex();
                break;
            case PostEffectFlag.SunShafts:
                this.StopPostEffect_SunShafts();
                break;
            case PostEffectFlag.Antialiasing:
                this.StopPostEffect_Antialiasing();
                break;
            case PostEffectFlag.Fade:
                this.StopPostEffect_Fade();
                break;
        }
    }

    public PostEffect_MotionBlur ApplyPostEffect_MotionBlur(float _amount = 0.8f)
    {
        PostEffect_MotionBlur _effect = this.LoadPostEffect<PostEffect_MotionBlur>();
        if (null != _effect)
        {
            if (null == _effect.shader)
            {
                // The shader is looked up by name only when the component has none, so a shader
                // already set on it is kept.
                _effect.shader = Shader.Find(SHADER_MOTION_BLUR);
            }

            // The effect is turned on before its parameters are set, and the parameters are
            // written on every call. Calling Apply again while the effect is on therefore only
            // updates its values, and the shared count is raised once per controller.
            this.SetPostEffect(PostEffectFlag.MotionBlur, _effect, true);
            _effect.blurAmount = _amount;
        }
        return _effect;
    }

    public void StopPostEffect_MotionBlur()
    {
        if (this.IsUsingPostEffect_CurCamera(PostEffectFlag.MotionBlur))
        {
            PostEffect_MotionBlur _effect = this.LoadPostEffect<PostEffect_MotionBlur>();
            this.SetPostEffect(PostEffectFlag.MotionBlur, _effect, false);
        }
    }

    public PostEffect_Blur ApplyPostEffect_Blur(float _size = 2.0f, int _iterations = 2)
    {
        PostEffect_Blur _effect = this.LoadPostEffect<PostEffect_Blur>();
        if (null != _effect)
        {
            if (null == _effect.blurShader)
            {
                _effect.blurShader = Shader.Find(SHADER_BLUR);
            }

            this.SetPostEffect(PostEffectFlag.Blur, _effect, true);
            // Downsample is not a parameter and is reset to 1 on every call.
            _effect.downsample = 1;
            _effect.blurSize = _size;
            _effect.blurIterations = _iterations;
        }
        return _effect;
    }

    public void StopPostEffect_Blur()
    {
        if (this.IsUsingPostEffect_CurCamera(PostEffectFlag.Blur))
        {
            PostEffect_Blur _effect = this.LoadPostEffect<PostEffect_Blur>();
            this.SetPostEffect(PostEffectFlag.Blur, _effect, false);
        }
    }

    public PostEffect_Bloom ApplyPostEffect_Bloom(float _intensity = 0.75f, float _blur_size = 1.0f)
    {
        PostEffect_Bloom _effect = this.LoadPostEffect<PostEffect_Bloom>();
        if (null != _effect)
        {
            if (null == _effect.fastBloomShader)
            {
                _effect.fastBloomShader = Shader.Find(SHADER_BLOOM);
            }

            this.SetPostEffect(PostEffectFlag.Bloom, _effect, true);
            _effect.intensity = _intensity;
            _effect.blurSize = _blur_size;
            // Bloom always uses one blur pass; only intensity and blur size come from the caller.
            _effect.blurIterations = 1;
        }
        return _effect;
    }

    public void StopPostEffect_Bloom()
    {
        if (this.IsUsingPostEffect_CurCamera(PostEffectFlag.Bloom))
        {
            PostEffect_Bloom _effect = this.LoadPostEffect<PostEffect_Bloom>();
            this.SetPostEffect(PostEffectFlag.Bloom, _effect, false);
        }
    }

    public PostEffect_Grayscale ApplyPostEffect_Grayscale(float _intensity = 1.0f)
    {
        PostEffect_Grayscale _effect = this.LoadPostEffect<PostEffect_Grayscale>();
        if (null != _effect)
        {
            if (null == _effect.shader)
            {
                _effect.shader = Shader.Find(SHADER_GRAYSCALE);
            }

            this.SetPostEffect(PostEffectFlag.Grayscale, _effect, true);
            _effect.intensity = _intensity;
        }
        return _effect;
    }

    public void StopPostEffect_Grayscale()
    {
        if (IsUsingPostEffect_CurCamera(PostEffectFlag.Grayscale))
        {
            PostEffect_Grayscale _effect = this.LoadPostEffect<PostEffect_Grayscale>();
            this.SetPostEffect(PostEffectFlag.Grayscale, _effect, false);
        }
    }

    public PostEffect_Fisheye ApplyPostEffect_Fisheye(float _strength_x = 0.05f, float _strength_y = 0.05f)
    {
        PostEffect_Fisheye _effect = this.LoadPostEffect<PostEffect_Fisheye>();
        if (null != _effect)
        {
            if (null == _effect.fishEyeShader)
            {
                _effect.fishEyeShader = Shader.Find(SHADER_FISHEYE);
            }

            this.SetPostEffect(PostEffectFlag.Fisheye, _effect, true);
            _effect.strengthX = _strength_x;
            _effect.strengthY = _strength_y;
        }
        return _effect;
    }

    public void StopPostEffect_Fisheye()
    {
        if (this.IsUsingPostEffect_CurCamera(PostEffectFlag.Fisheye))
        {
            PostEffect_Fisheye _effect = this.LoadPostEffect<PostEffect_Fisheye>();
            this.SetPostEffect(PostEffectFlag.Fisheye, _effect, false);
        }
    }

    public PostEffect_Vortex ApplyPostEffect_Vortex(float _angle = 50.0f, float _radius_x = 0.4f, float _radius_y = 0.4f, float _center_x = 0.5f, float _center_y = 0.5f)
    {
        PostEffect_Vortex _effect = this.LoadPostEffect<PostEffect_Vortex>();
        if (null != _effect)
        {
            if (null == _effect.shader)
            {
                _effect.shader = Shader.Find(SHADER_VORTEX);
            }

            this.SetPostEffect(PostEffectFlag.Vortex, _effect, true);
            _effect.angle = _angle;
            _effect.radius.x = _radius_x;
            _effect.radius.y = _radius_y;
            _effect.center.x = _center_x; 
            _effect.center.y = _center_y;
        }
        return _effect;
    }

    public void StopPostEffect_Vortex()
    {
        if (this.IsUsingPostEffect_CurCamera(PostEffectFlag.Vortex))
        {
            PostEffect_Vortex _effect = this.LoadPostEffect<PostEffect_Vortex>();
            this.SetPostEffect(PostEffectFlag.Vortex, _effect, false);
        }
    }

    public PostEffect_SunShafts ApplyPostEffect_SunShafts(Color _sun_threshold, Transform _caster = null, float _intensity = 1.15f)
    {
        PostEffect_SunShafts _effect = this.LoadPostEffect<PostEffect_SunShafts>();
        if (null != _effect)
        {
            if (null == _effect.sunShaftsShader)
            {
                _effect.sunShaftsShader = Shader.Find(SHADER_SUNSHAFTS_COMPOSITE);
            }

            // This effect needs two shaders, each filled in separately only when missing, so one
            // already set on the component is kept.
            if (null == _effect.simpleClearShader)
            {
                _effect.simpleClearShader = Shader.Find(SHADER_SIMPLE_CLEAR);
            }

            this.SetPostEffect(PostEffectFlag.SunShafts, _effect, true);
            // Resolution and blend mode are fixed on every call; the threshold color is the value
            // ScreenEffect_SunShafts animates afterwards.
            _effect.resolution = PostEffect_SunShafts.SunShaftsResolution.Low;
            _effect.screenBlendMode = PostEffect_SunShafts.ShaftsScreenBlendMode.Add;
            _effect.sunThreshold = _sun_threshold;
            _effect.sunTransform = _caster;
            _effect.sunShaftIntensity = _intensity;
        }
        return _effect;
    }

    public void StopPostEffect_SunShafts()
    {
        if (this.IsUsingPostEffect_CurCamera(PostEffectFlag.SunShafts))
        {
            PostEffect_SunShafts _effect = this.LoadPostEffect<PostEffect_SunShafts>();
            this.SetPostEffect(PostEffectFlag.SunShafts, _effect, false);
        }
    }

    public PostEffect_Antialiasing ApplyPostEffect_Antialiasing()
    {
        PostEffect_Antialiasing _postEffect = LoadPostEffect<PostEffect_Antialiasing>();
        if (null != _postEffect)
        {
            if (null == _postEffect.ssaaShader)
            {
                _postEffect.ssaaShader = Shader.Find(SHADER_ANTIALIASING);
            }

            SetPostEffect(PostEffectFlag.Antialiasing, _postEffect, true);
        }
        return _postEffect;
    }

    public void StopPostEffect_Antialiasing()
    {
        if (IsUsingPostEffect_CurCamera(PostEffectFlag.Antialiasing))
        {
            PostEffect_Antialiasing _postEffect = LoadPostEffect<PostEffect_Antialiasing>();
            SetPostEffect(PostEffectFlag.Antialiasing, _postEffect, false);
        }
    }

    /// <summary>
    /// default(Color) is (0, 0, 0, 0), so fadeColor is transparent black unless a color is passed.
    /// </summary>
    public PostEffect_Fade ApplyPostEffect_Fade(float _intensity = 1.0f, Color _color = default(Color))
    {
        PostEffect_Fade _postEffect = LoadPostEffect<PostEffect_Fade>();
        if (null != _postEffect)
        {
            if (null == _postEffect.shader)
            {
                _postEffect.shader = Shader.Find(SHADER_FADE);
            }

            SetPostEffect(PostEffectFlag.Fade, _postEffect, true);
            _postEffect.intensity = _intensity;
            _postEffect.fadeColor = _color;
        }
        return _postEffect;
    }

    public void StopPostEffect_Fade()
    {
        if (IsUsingPostEffect_CurCamera(PostEffectFlag.Fade))
        {
            PostEffect_Fade _postEffect = LoadPostEffect<PostEffect_Fade>();
            SetPostEffect(PostEffectFlag.Fade, _postEffect, false);
        }
    }

    public bool IsUsingPostEffect_CurCamera(PostEffectFlag _flag)
    {
        // Tests for overlap: with MotionBlur and Bloom on, passing Bloom gives true, and passing a
        // combination gives true when any one of its flags is on.
        return (PostEffectFlag.None != (_postEffectFlag & _flag));
    }

    public bool IsUsingPostEffect_CurCamera()
    {
        return (PostEffectFlag.None != _postEffectFlag);
    }

    /// <summary>
    /// Reuses the component already on the camera and adds one only when none exists. It returns
    /// null when no camera is set, which makes Apply return null and leaves the flags unchanged.
    /// </summary>
    private T LoadPostEffect<T>() where T : MonoBehaviour
    {
        T _effect = null;
        if (null != _curCamera)
        {
            _effect = _curCamera.GetComponent<T>();
            if (null == _effect)
            {
                _effect = _curCamera.gameObject.AddComponent<T>();
            }
        }
        return _effect;
    }

    private void SetPostEffect<T>(PostEffectFlag _type, T _effect, bool _is_on) where T : MonoBehaviour
    {
        // Enabling happens only when the flag is newly set; if it is already set, the component's
        // enabled state is left alone.
        if (_is_on)
        {
            if (!IsUsingPostEffect_CurCamera(_type))
            {
                this.AddPostEffectFlag(_type);

                if (null != _effect)
                {
                    _effect.enabled = true;
                }
            }
        }
        else if (IsUsingPostEffect_CurCamera(_type))
        {
            // The flag is removed even when the component is gone, so the shared counts stay
            // balanced.
            if (null != _effect)
            {
                _effect.enabled = false;
            }

            this.RemovePostEffectFlag(_type);
        }
    }

    private void AddPostEffectFlag(PostEffectFlag _flag)
    {
        int _count;
        if (_effectRefDic.TryGetValue(_flag, out _count))
        {
            ++_count;
            _effectRefDic[_flag] = _count;
        }
        else
        {
            // The first use of an effect by any controller creates its entry at 1.
            _effectRefDic.Add(_flag, 1);
        }

        _postEffectFlag |= _flag;
    }

    private void RemovePostEffectFlag(PostEffectFlag _flag)
    {
        int _count;
        if (_effectRefDic.TryGetValue(_flag, out _count))
        {
            --_count;
            // Floors the count at zero; a flag with no entry stays absent from the dictionary, but
            // its bit is still cleared below.
            if (0 > _count)
            {
                _count = 0;
            }
            _effectRefDic[_flag] = _count;
        }

        // Clears just the given bits; for example, with Blur and Fade set, removing Blur leaves
        // Fade.
        _postEffectFlag = _postEffectFlag & (~_flag);
    }
}
